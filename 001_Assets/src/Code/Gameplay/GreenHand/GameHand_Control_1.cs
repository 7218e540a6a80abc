/*
 * Runs the right-turn tutorial step when the car hits its trigger: it pauses the race, takes the
 * car off AI, and walks a chain of steps, each scheduled either by SetNextFunction's frame timer
 * or handed to the hint as its follow-up. A demo steers the wheel right until near full lock, then
 * the player is told to try, a three-step countdown runs, and the race resumes with the over
 * trigger armed. Once the step is enabled, any later hit is ignored.
 */
using UnityEngine;

public class GameHand_Control_1 : GameHand_Base 
{
	/// <summary>
	/// 是否左右移动
	/// </summary>
	private bool				IsMoveRight				= true;

	/// <summary>
	/// 是否播放左右动画
	/// </summary>
	private bool				IsPlaySteerAction		= false;

	/// <summary>
	/// 右转弯等待
	/// </summary>
	float						mWaitTimer_1			= 2.2f;

	#region Public_Interface
	/// <summary>
	/// Hits the trigger.
	/// </summary>
	/// <param name="Target">Target.</param>
	public void HitTrigger(GamePropsTrigger Target)
	{
		if (mIsEnable) 
		{
			return;
		}
		mIsActive			= true;
		SetIsEnable(true);
		m_Hint.SetSaid(true);
		m_GreenHandID		= 1;
		m_Car.SetIsControlByAI(false);
		SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP);
		// The base timer drops 0.0333 per frame, so 0.03 fires on the very next frame.
		SetNextFunction(GreenHandNext_0, 0.03f);
	}
	#endregion

	#region Tutorial_Function
	/// <summary>
	/// 0.03秒之后，展示新手引导
	/// </summary>
	private void GreenHandNext_0() 
	{
		//绿手展示
		m_Hint.SetIsShowTitle(0);
		SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_SHOW_GREENHAND);
		SetNextFunction(GreenHandNext_1, 0.05f);
	}

	/// <summary>
	/// 展示引导语-1
	/// </summary>
	private void GreenHandNext_1()
	{
		m_Hint.SetGrilSaid("不错哦，再试一下右转弯吧！", m_CommonDuration, GreenHandNext_2, true);
		PlaySound(mAudioList[0]);
	}

	/// <summary>
	/// 左右移动教学
	/// </summary>
	private void GreenHandNext_2() 
	{
		m_Hint.SetIsShowTitle(1);
		m_Hint.SetTitle("操作教程演示中");
		
		m_GreenHandUI.HightLightPanelByType(AlphaType.Steer);

		IsPlaySteerAction		= true;
		IsMoveRight				= true;
		
		SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_START_STEER, true);
	}

	/// <summary>
	/// 左右移动教学结束 
	/// </summary>
	private void GreenHandNext_3() 
	{
		m_Hint.SetIsShowTitle(0);
		m_GreenHandUI.DimPanelByType(AlphaType.Steer);
		m_Hint.SetGrilSaid("我们来试试吧！", m_CommonDuration, GreenHandNext_17, true);
		PlaySound(mAudioList[1]);
	}

	private void GreenHandNext_4() 
	{
	}

	private void GreenHandNext_5() 
	{
	}
	#endregion

	#region Update_Function
	/// <summary>
	/// 更新赛车左右移动
	/// </summary>
	private void UpdateSteerRightAction() 
	{
		if (!IsPlaySteerAction || !IsMoveRight) 
		{
			return;
		}
		// The demo ends only when the wheel is within 1 of full right lock and 2.2 real seconds
		// have passed; with a lock of 30, steps of 0.7 per frame reach -29.4 after 42 frames.
		mWaitTimer_1				-= RealTime.deltaTime;
		m_Car.SetWheelAngle(m_Car.mWheelAngle - 0.7f);
		
		if (m_Car.mWheelAngle < -m_Car.mMaxWheelAngle + 1.0f && mWaitTimer_1 < 0) 
		{
			IsMoveRight		= true;
			IsPlaySteerAction			= false;

			// 0.5 runs out on the sixteenth frame, since 15 steps of 0.0333 still leave 0.0005.
			SetNextFunction(GreenHandNext_3, 0.5f);
			SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_START_STEER, false);
		}
	}

	/// <summary>
	/// 更新赛车左右移动
	/// </summary>
	private void UpdateSteerLeftAction() 
	{
		if (!IsPlaySteerAction || IsMoveRight) 
		{
			return;
		}
		m_Car.SetWheelAngle(m_Car.mWheelAngle + 0.7f);
		
		if (m_Car.mWheelAngle > m_Car.mMaxWheelAngle - 1.0f) 
		{
			IsMoveRight			= false;
			IsPlaySteerAction			= false;

			SetNextFunction(GreenHandNext_5, 0.5f);
			SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_START_STEER, false);
		}
	}
	
	protected override void Update() 
	{
		// The base timer ticks before the active check, so scheduled steps still fire while
		// inactive.
		base.Update();
		if (!mIsActive) 
		{
			return;
		}
		if (IsPlaySteerAction && IsMoveRight) 
		{
			UpdateSteerRightAction();
		}
		else if (m_Car != null)
		{
			// Outside the demo the wheel eases back toward center by 8% per frame, so -29 becomes
			// -26.68.
			m_Car.SetWheelAngle(Mathf.Lerp(m_Car.mWheelAngle, 0, 0.08f));
		}
	}
	#endregion

	#region End_Action
	
	/// <summary>
	/// Greens the hand next_17.
	/// </summary>
	private void GreenHandNext_17() 
	{
		m_Hint.SetGrilSaid("               还剩2秒开始", 1.0f, 
						   GreenHandNext_18, false);
	}
	
	/// <summary>
	/// Greens the hand next_18.
	/// </summary>
	private void GreenHandNext_18() 
	{
		m_Hint.SetGrilSaid("               还剩1秒开始", 1.0f, 
						   GreenHandNext_19, false);
	}
	
	/// <summary>
	/// Greens the hand next_19.
	/// </summary>
	private void GreenHandNext_19() 
	{
		m_Hint.SetGrilSaid("               还剩0秒开始", 1.0f, 
						   GreenHandNext_20, false);
	}
	
	/// <summary>
	/// Greens the hand next_20.
	/// </summary>
	private void GreenHandNext_20() 
	{
		SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_HIDE_GREENHAND);
		SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE);
		
		// Deactivating the object stops Update, but the rest of this method still runs.
		gameObject.SetActive(false);
		m_Hint.SetIsShowGameTitle(true);
		m_Hint.SetGameTitle("按住方向键不放，向右滑动过弯");
		m_OverTrigger.SetActiveWithID(m_GreenHandID, "按住方向键不放，向右滑动过弯");
		
		// The parent may lack an ActiveGreenHand receiver without raising an error.
		transform.parent.SendMessage("ActiveGreenHand", gameObject, SendMessageOptions.DontRequireReceiver);
		
		GreenHandOver();
	}
	#endregion
}
