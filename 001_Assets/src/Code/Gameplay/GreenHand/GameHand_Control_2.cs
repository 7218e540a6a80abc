/*
 * Runs the drift tutorial step when the car hits its trigger: it pauses the race, takes the car
 * off AI, plays two spoken hints, then demonstrates steering left until near full lock. After that
 * it highlights the brake button with a finger pointer, invites the player to try, counts down
 * with three one-second hints and resumes the race with the over trigger armed. Unlike the
 * right-turn step, every hit restarts the sequence, and mAudioList needs at least three clips.
 */
using UnityEngine;

public class GameHand_Control_2 : GameHand_Base 
{
	/// <summary>
	/// 是否左右移动
	/// </summary>
	private bool				IsMoveRight				= true;

	/// <summary>
	/// 是否播放左右动画
	/// </summary>
	private bool				IsPlaySteerAction		= false;

	#region Public_Interface
	/// <summary>
	/// Hits the trigger.
	/// </summary>
	/// <param name="Target">Target.</param>
	public void HitTrigger(GamePropsTrigger Target)
	{
		// No enabled check guards this, so a repeated hit reschedules the first step.
		mIsActive			= true;
		m_GreenHandID		= 2;
		m_Hint.SetSaid(true);
		m_Car.SetIsControlByAI(false);
		SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP);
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
		m_Hint.SetGrilSaid("很棒，你已经掌握了基本的操控技术。接下来让我们试试漂移吧！", m_CommonDuration, GreenHandNext_2, true);
		PlaySound(mAudioList[0]);
	}
	
	/// <summary>
	/// 展示漂移教学1
	/// </summary>
	private void GreenHandNext_2()
	{
		m_Hint.SetGrilSaid("在转弯的时候,点一下漂移键，赛车就可以漂移过弯！", m_CommonDuration, GreenHandNext_3, true);
		PlaySound(mAudioList[1]);
	}

	/// <summary>
	/// 漂移教学2
	/// </summary>
	private void GreenHandNext_3() 
	{
		IsPlaySteerAction			= true;
		IsMoveRight					= false;
		
		m_GreenHandUI.HightLightPanelByType(AlphaType.Steer);
		
		m_Hint.SetIsShowTitle(1);
		m_Hint.SetTitle("操作教程演示中");
		
		SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_START_STEER, true);
	}

	private void GreenHandNext_4() 
	{
		// 2.0 expires after 61 frames of 0.0333, while the finger stays on the brake button's left
		// side.
		SetNextFunction(GreenHandNext_5, 2.0f);
		
		m_GreenHandUI.HightLightPanelByType(AlphaType.Break);
		ShowFingerInfo		Info			= new ShowFingerInfo();
		Info.m_Parent						= m_GreenHandUI.m_BrakeButton;
		Info.m_Side							= FingerSide.Left;
		SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_SHOW_FINGER, Info);
	}

	/// <summary>
	/// 左右移动教学结束 
	/// </summary>
	private void GreenHandNext_5() 
	{
		m_Hint.SetIsShowTitle(0);
		
		m_Hint.SetGrilSaid("赛车在漂移的时候可以获得更大转向角度，试试看吧。", m_CommonDuration, GreenHandNext_17, true);
		PlaySound(mAudioList[2]);
		
		IsPlaySteerAction				= false;
		
		m_GreenHandUI.DimPanelByType(AlphaType.Steer);
		m_GreenHandUI.DimPanelByType(AlphaType.Break);
		
		SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_START_STEER, false);
	}

	private void GreenHandNext_6() 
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
		m_Car.SetWheelAngle(m_Car.mWheelAngle - 0.7f);
		
		if (m_Car.mWheelAngle < -m_Car.mMaxWheelAngle + 1.0f) 
		{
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
		
		// With a lock of 30 the wheel passes 29 after 42 frames of 0.7; IsMoveRight then holds the
		// wheel still, since neither Update branch matches, until step 5 clears IsPlaySteerAction.
		if (m_Car.mWheelAngle > m_Car.mMaxWheelAngle - 1.0f) 
		{
			IsMoveRight	= true;

			// Fires on the sixteenth frame of the base timer.
			SetNextFunction(GreenHandNext_4, 0.5f);
		}
	}
	
	protected override void Update() 
	{
		// Returning before base.Update freezes the step timer while inactive.
		if (!mIsActive) 
		{
			return;
		}
		base.Update();
		if (IsPlaySteerAction && !IsMoveRight) 
		{
			UpdateSteerLeftAction();
		}
		else if (!IsPlaySteerAction && m_Car != null)
		{
			// Eases the wheel 8% of the way to center each frame, for example 20 to 18.4.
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
		
		// Deactivating the object stops further updates; the remaining calls in this method still
		// run.
		gameObject.SetActive(false);
		m_Hint.SetIsShowGameTitle(true);
		m_Hint.SetGameTitle("过弯时点漂移键，漂移过弯");
		m_OverTrigger.SetActiveWithID(m_GreenHandID, "过弯时点漂移键，漂移过弯");
		
		transform.parent.SendMessage("ActiveGreenHand", gameObject, SendMessageOptions.DontRequireReceiver);
		
		// Passes false for this step's m_GreenHandUniID to the guide manager's career flag.
		GreenHandOver();
	}
	#endregion
}
