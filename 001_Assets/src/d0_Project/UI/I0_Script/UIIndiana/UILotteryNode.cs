/*
 * Represents one prize cell on the lottery path, linked to its neighbours through m_parent and
 * m_next. ShowInfo fills the cell from a config entry or hides it when there is none. ShowEff
 * switches the highlight animation and a flying particle effect, which is created on first use and
 * then reused.
 */
using UnityEngine;

public class UILotteryNode : MonoBehaviour 
{
	public int m_index = 0;
	public UILotteryNode m_parent = null;
	public UILotteryNode m_next = null;
	public UISprite m_pointBG;
	public UITexture m_awardIcon;
	public UILabel m_txtName;

	public UISpriteAnimation m_eff;

	public LotteryConfigInfo m_info;

	private GameObject m_flyEff;
	private string m_flyName="daoju_lizi";//飞行道具特效

	private void Awake()
	{
		if(m_eff)
		{
		m_eff.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// 设置下一个entry
	/// </summary>
	/// <param name="node">Node.</param>
	public void SetNext(UILotteryNode node)
	{
		if (m_next != null) {
			m_next.m_parent = null;
		}
		m_next = node;
		node.m_parent = this;
	}

	public void ShowInfo(LotteryConfigInfo info)
	{
		m_info = info;
		if(m_info != null)
		{
			m_pointBG.gameObject.SetActive(m_info.Background != 0);

			if (m_info.HaveItem) 
			{
				BaseItemConfigInfo itemInfo = DataConfigLottery.Singleton().getBaseItemConfig(m_info);

				m_txtName.text = itemInfo.Name;
				m_awardIcon.mainTexture = itemInfo.texture;

				m_awardIcon.MakePixelPerfect();
				// Coin icons are reduced to 75% after MakePixelPerfect; an 80x80 texture ends up
				// 60x60.
				if (m_info.isCoin) {

					m_awardIcon.width=(int)(m_awardIcon.width*0.75f);
					m_awardIcon.height=(int)(m_awardIcon.height*0.75f);
				}

			}
			else
			{
				m_txtName.text = "";
				m_awardIcon.mainTexture = null;
			}

			if(m_eff!=null)
			{
				m_eff.namePrefix = "da_";
				m_eff.framesPerSecond = 12;
				m_eff.loop = true;
				//四倍大小
				m_eff.GetComponent<UISprite>().width = m_pointBG.width * 4;
				m_eff.GetComponent<UISprite>().height = m_pointBG.height * 4;
			}
		}
		else
		{
			// A missing config hides the children and the whole node, so unused path slots do not
			// show.
			m_pointBG.gameObject.SetActive(false);
			if(m_eff!=null)
			{
				m_eff.gameObject.SetActive(false);
			}
			m_txtName.gameObject.SetActive(false);
			m_awardIcon.gameObject.SetActive(false);
			this.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 移动的时候关心位置
	/// </summary>
	public bool GetIsCloseTarget(Vector3 Pos)
	{
		// Squared distance avoids a square root; 0.05 equals a radius of about 0.22 world units.
		if ((Pos - transform.position).sqrMagnitude < 0.05f) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 控制光效展示或隐藏
	/// </summary>
	public void ShowEff(bool bo)
	{
		if(m_eff)
		{
			m_eff.gameObject.SetActive(bo);
		}
		if (bo) {
			ShowFlyLightEff();
		} else {
			StopEff ();
		}
	}

	private void PlayFinished()
	{
		m_eff.gameObject.SetActive(false);
	}
	//显示格子上飞行效果
	public void ShowFlyLightEff()
	{
		// Instantiated once on first use and parented to this node; later calls only reactivate
		// it, and StopEff only deactivates it.
		if(m_flyEff==null){
			m_flyEff= Instantiate(ResourcesManager.Singleton().LoadGameEffectObj(m_flyName)) as GameObject;
			GameObjectTool.AttachToFatherWithRestore(m_flyEff,gameObject);
			NGUITools.SetLayer(m_flyEff,gameObject.layer);

			m_flyEff.transform.position=transform.position;
		}else{
			m_flyEff.SetActive(true);
		}
	}
	//关闭飞行道具特效
	public void StopEff(){
		if(m_flyEff!=null)
		{
			m_flyEff.SetActive(false);
		}
	}
}
