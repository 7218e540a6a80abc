using UnityEngine;

/// <summary>
/// Game hand_ base.
/// </summary>
public class GameHand_Base : Controller
{
	/// <summary>
	/// 新手引导prefab的唯一名字
	/// </summary>
	public int					m_GreenHandUniID;

	/// <summary>
	/// 新手指导的序号
	/// </summary>
	public	int					m_GreenHandID					= 0;

	/// <summary>
	/// 手提示
	/// </summary>
	protected	UIMainGame_GreenHand_Hint	m_Hint;

	/// <summary>
	/// 手提示
	/// </summary>
	protected UIMainGame_GreenHand	m_GreenHandUI;

	/// <summary>
	/// The m_ over trigger.
	/// </summary>
	public GameHand_Control_Over 	m_OverTrigger;

	/// <summary>
	/// 赛车
	/// </summary>
	protected GameCarPlayer			m_Car
	{
		get 
		{
			if (m_car == null) 
			{
				m_car								= ((GameSceneGreenHand_0)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer;
			}
			return m_car;
		}
	}

	/// <summary>
	/// 展示时间
	/// </summary>
	public float				m_CommonDuration 		= 2.5f;

	/// <summary>
	/// 激活次数
	/// </summary>
	public int					m_ActiveCount			= 1;

	/// <summary>
	/// 赛车
	/// </summary>
	protected GameCarPlayer		m_car;

	/// <summary>
	/// The m_ is active.
	/// </summary>
	protected bool				mIsActive				= false;

	/// <summary>
	/// The m_ is enable.
	/// </summary>
	protected bool				mIsEnable				= false;

	/// <summary>
	/// 声音列表
	/// </summary>
	public AudioClip[]			mAudioList;

	/// <summary>
	/// The m_ audio.
	/// </summary>
	public AudioSource			mAudio;

	/// <summary>
	/// 下一个函数结构
	/// </summary>
	protected delegate void 	NextFunction();

	/// <summary>
	/// 下一个函数
	/// </summary>
	protected NextFunction		mNextFunction						= null;

	/// <summary>
	/// 计时
	/// </summary>
	protected float				mWaitTimer							= -1;
	
	/// <summary>
	/// 设置是否可进行
	/// </summary>
	/// <param name="IsEnable">Is enable.</param>
	public void SetIsEnable(bool IsEnable) 
	{
		mIsEnable					= IsEnable;
	}

	/// <summary>
	/// Plaies the sound.
	/// </summary>
	protected void PlaySound(AudioClip TargetAudio) 
	{
		mAudio.clip					= TargetAudio;
		mAudio.Play();
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void	Start()
	{
		mAudio						= audio;
		m_GreenHandUI				= UIManager.Singleton().GetCurrentUIWithName("UIMainGame_GreenHand") as UIMainGame_GreenHand;
		m_Hint						= UIManager.Singleton().GetCurrentUIWithName("UIMainGame_GreenHand_Hint") as UIMainGame_GreenHand_Hint;
	}

	/// <summary>
	/// Actives the green hand.
	/// </summary>
	protected virtual void ActiveGreenHand() 
	{
		SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP);
	}

	/// <summary>
	/// Uns the active green hand.
	/// </summary>
	protected virtual void UnActiveGreenHand() 
	{
		SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE);
	}

	/// <summary>
	/// Shows the green hand UI.
	/// </summary>
	protected void ShowGreenHandUI() 
	{
	}

	/// <summary>
	/// Sets the next function.
	/// </summary>
	/// <param name="Target">Target.</param>
	/// <param name="WaitTime">Wait time.</param>
	protected void SetNextFunction(NextFunction Target, float WaitTime) 
	{
		mNextFunction				= Target;
		mWaitTimer					= WaitTime;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	protected virtual void Update() 
	{
		UpdateNextFunctionTimer();
	}

	/// <summary>
	/// Updates the next function timer.
	/// </summary>
	private void UpdateNextFunctionTimer() 
	{
		if (mWaitTimer <= 0) 
		{
			return;
		}

		mWaitTimer					-= 0.0333f;

		if (mWaitTimer <= 0) 
		{
			mWaitTimer				= -1;
			mNextFunction();
		}
	}

	/// <summary>
	/// 是否开启函数被激活
	/// </summary>
	/// <returns><c>true</c> if this instance get is active; otherwise, <c>false</c>.</returns>
	protected bool GetIsActive() 
	{
		m_ActiveCount--;
		return m_ActiveCount <= 0;
	}

	/// <summary>
	/// Greens the hand over.
	/// </summary>
	protected void GreenHandOver() 
	{
		UIGuideManager.Singleton().setGuideInCareerFlag(m_GreenHandUniID, false);
	}
}
