using UnityEngine;


/// <summary>
/// 排名显示
/// </summary>
public class UIMainGame_Rank : MonoBehaviour
{
	/// <summary>
	/// 排名数字
	/// </summary>
	public UILabel m_RankLabel;

	/// <summary>
	/// 网络停止icon
	/// </summary>
	public UISprite m_StopIcon;
	
	/// <summary>
	/// 头像组件
	/// </summary>
	public  UITexture m_HeadTexture;

    /// <summary>
    /// 血量组件
    /// </summary>
    public UIMainGame_Rank_Component_HP mHP;


    /// <summary>
    /// 缓存值(当没变化时，不刷新)
    /// </summary>
    private int mCurrentNumber = -1;

    private float mCacheHP = -1f;





	void Awake()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }


	/// <summary>
	/// 设置是否使用网络
	/// </summary>
	/// <param name="IsEnable"></param>
	public void SetIsEnableNetWork(bool IsEnable)
	{
		if (m_RankLabel != null)
		{
			m_RankLabel.gameObject.SetActive(!IsEnable);
		}

		if (m_StopIcon != null)
		{
			m_StopIcon.gameObject.SetActive(false);
		}

		if (m_HeadTexture != null)
		{
			m_HeadTexture.gameObject.SetActive(IsEnable);
		}
	}


	/// <summary>
	/// 使用头像初始化
	/// </summary>
	/// <param name="ID"></param>
	public void InitWithUserID(uint ID)
	{
        if (m_HeadTexture != null)
        {
            m_HeadTexture.mainTextureUnconvertedMaterial = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(ID);
        }
	}

    /// <summary>
    /// 显示血量
    /// </summary>
    /// <param name="AddValue"></param>
    /// <param name="CurrentHP"></param>
    /// <param name="MaxHP"></param>
    public void SetHP(float AddValue, float CurrentHP, float MaxHP)
    {
        if (CurrentHP != mCacheHP)
        {
            mCacheHP = CurrentHP;

            mHP.SetHP(AddValue, CurrentHP, MaxHP);
        }
    }

	/// <summary>
	/// 立刻显示
	/// </summary>
	public void SetShow()
	{
		transform.GetChild(0).gameObject.SetActive(true);
	}


	/// <summary>
	/// 设置排名
	/// </summary>
	/// <param name="Number"></param>
	public void SetRankNumber(int Number)
	{
        if (mCurrentNumber == Number)
        {
            return;
        }

		m_RankLabel.text = Number.ToString();
        mCurrentNumber = Number;
	}

	



	/// <summary>
	/// 设置排名
	/// </summary>
	/// <param name="Number"></param>
	public void SetRankNumber(string Number)
	{
		m_RankLabel.text = Number;
	}
    


	/// <summary>
	/// 设置网络连接状态
	/// </summary>
	/// <param name="IsBreak"></param>
	public  void SetNetIsBreak(bool IsBreak)
	{
		if (m_StopIcon != null)
		{
			m_StopIcon.gameObject.SetActive(IsBreak);
		}

		if (m_HeadTexture != null)
		{
			m_HeadTexture.gameObject.SetActive(!IsBreak);
		}
	}

}
