
/*
 * Teaches drifting: after pausing the race and showing a hint, it plays a steering demonstration
 * in Update that turns the wheel until it is near its maximum. It then highlights the brake with a
 * finger, explains the drift, runs a countdown and resumes the race. The two flags drive Update:
 * while IsPlaySteerAction is false the wheel eases back toward zero, and while it is true with
 * IsMoveRight false the wheel is turned. Once the sweep ends, IsMoveRight holds the wheel still
 * until GreenHandNext_5 clears the demo.
 */
using System.Xml.Serialization;

using System.Timers;
using UnityEngine;
using static GameEvent;

public class GameHand_Control_3_0 : GameHand_Base
{
    public GameHand_Control_3_0()
    {

    }

    bool IsPlaySteerAction;          //是否是演示
    /// <summary>
    /// Starts true so no sweep runs before GreenHandNext_3 sets it false.
    /// </summary>
    bool IsMoveRight = true;

    public void HitTrigger(GamePropsTrigger Target)
    {
        mIsActive = true;
        m_GreenHandID = 2;
        m_Hint.SetSaid(true);
        m_Car.SetIsControlByAI(false);
        SendEvent(FightingEvent.EVENT_FIGHT_GAME_STOP);
        SetNextFunction(GreenHandNext_0, 0.03f);
    }

    void GreenHandNext_0()
    {
        m_Hint.SetIsShowTitle(0);
        SendEvent(GreenHandEvent.EVENT_GREENHAND_SHOW_GREENHAND);
        //send ui is greenhand
        SetNextFunction(GreenHandNext_1, 0.05f);
    }

    void GreenHandNext_1()
    {
        m_Hint.SetGrilSaid("接下来我们需要开始漂移了！转弯时候，[33FF00]点一下刹车[-]开始漂移！", m_CommonDuration, GreenHandNext_3, true);
        PlaySound(mAudioList[0]);
    }

    void GreenHandNext_3()
    {
        IsPlaySteerAction = true;
        IsMoveRight = false;
        m_GreenHandUI.HightLightPanelByType(AlphaType.Steer);
        m_Hint.SetIsShowTitle(1);
        m_Hint.SetTitle("操作教程演示中");
        SendEvent(GreenHandEvent.EVENT_GREENHAND_START_STEER, true);
    }

    void GreenHandNext_4()
    {
        SetNextFunction(GreenHandNext_5, 2f);
        m_GreenHandUI.HightLightPanelByType(AlphaType.Break);

        ShowFingerInfo pInfo = new ShowFingerInfo();
        pInfo.m_Parent = m_GreenHandUI.m_BrakeButton;
        pInfo.m_Side = FingerSide.Left;

        SendEvent(GreenHandEvent.EVENT_GREENHAND_SHOW_FINGER, pInfo);
    }

    void GreenHandNext_5()
    {
        m_Hint.SetIsShowTitle(0);
        m_Hint.SetGrilSaid("接下来试一下漂移的感觉，享受轮胎的尖叫吧！", m_CommonDuration, GreenHandNext_17, true);
        PlaySound(mAudioList[2]);
        IsPlaySteerAction = false;
        m_GreenHandUI.DimPanelByType(AlphaType.Steer);
        m_GreenHandUI.DimPanelByType(AlphaType.Break);
        // Sent with false to close the steering demo that GreenHandNext_3 opened with true.
        SendEvent(GreenHandEvent.EVENT_GREENHAND_START_STEER, false);
    }

    void GreenHandNext_6()
    {

        
    }

    void UpdateSteerRightAction()
    {
        if (!IsPlaySteerAction || !IsMoveRight) return;
        m_Car.SetWheelAngle(m_Car.mWheelAngle - 0.7f);
        if (m_Car.mWheelAngle < -m_Car.mMaxWheelAngle + 1f)
        {
           
        }
    }

    void UpdateSteerLeftAction()
    {
        if (!IsPlaySteerAction || IsMoveRight) return;
        // Adds 0.7 per frame; with mMaxWheelAngle at 30, the test passes at 29.4, after 42 frames
        // starting from zero.
        m_Car.SetWheelAngle(m_Car.mWheelAngle + 0.7f);
        if (m_Car.mWheelAngle > m_Car.mMaxWheelAngle - 1f)
        {
            // Flipping this stops Update from calling here, so GreenHandNext_4 is scheduled only
            // once; the wheel then stays at its angle until GreenHandNext_5 clears
            // IsPlaySteerAction.
            IsMoveRight = true;
            SetNextFunction(GreenHandNext_4, 0.5f);
        }
        
    }

    protected override void Update()
    {
        if (!mIsActive) return;
        base.Update();

        if (IsPlaySteerAction && !IsMoveRight)
        {
            UpdateSteerLeftAction();
        }
        else if(!IsPlaySteerAction && m_Car != null)
        {
            // Eases the wheel 8% of the way to zero each frame, so 30 becomes 27.6 and then about
            // 25.4. This also runs from HitTrigger until the demo starts.
            m_Car.SetWheelAngle(Mathf.Lerp(m_Car.mWheelAngle, 0f, 0.08f));
            
        }
    }

    void GreenHandNext_17()
    {
        m_Hint.SetGrilSaid("               还剩2秒开始", 1f, GreenHandNext_18);
    }

    void GreenHandNext_18()
    {
        m_Hint.SetGrilSaid("               还剩1秒开始", 1f, GreenHandNext_19);
    }

    void GreenHandNext_19()
    {
        m_Hint.SetGrilSaid("               还剩0秒开始", 1f, GreenHandNext_20);
    }

    void GreenHandNext_20()
    {
        SendEvent(GreenHandEvent.EVENT_GREENHAND_HIDE_GREENHAND);
        SendEvent(FightingEvent.EVENT_FIGHT_GAME_CONTINUE);
        gameObject.SetActive(false);
        m_Hint.SetIsShowTitle(2);
        transform.parent.SendMessage("ActiveGreenHand", gameObject, SendMessageOptions.DontRequireReceiver);
        GreenHandOver();
    }

}
