
/*
 * Teaches nitrogen boost: HitTrigger takes the car out of AI control and pauses the race. A chain
 * of steps then shows two hints, points a finger at the nitrogen button with the No2 panel
 * highlighted and enabled, and runs a countdown. The last step resumes the race, turns on
 * SetIsAutoNo2, dims the panel, shows an in-game title and activates m_OverTrigger_2 with this
 * tutorial's ID before notifying the parent. Steps hand off through SetNextFunction delays or as
 * hint callbacks.
 */
using System.Xml.Serialization;

using System.Timers;
using UnityEngine;
using static GameEvent;

public class GameHand_Control_3 : GameHand_Base
{
    public GameHand_Control_3()
    {

    }
    /// <summary>
    /// Must be assigned before GreenHandNext_20 runs, because that step calls it without a null
    /// check.
    /// </summary>
    public GameHand_Control_Over_2 m_OverTrigger_2;

    public void HitTrigger(GamePropsTrigger Target)
    {
        mIsActive = true;
        m_GreenHandID = 3;
        m_Hint.SetSaid(true);
        m_Car.SetIsControlByAI(false);
        m_Hint.SetIsShowTitle(0);
        SendEvent(FightingEvent.EVENT_FIGHT_GAME_STOP);
        SetNextFunction(GreenHandNext_0, 0.03f);
    }

    void GreenHandNext_0()
    {
        SendEvent(GreenHandEvent.EVENT_GREENHAND_SHOW_GREENHAND);
        //send ui is greenhand
        SetNextFunction(GreenHandNext_1, 0.05f);
    }

    void GreenHandNext_1()
    {
        m_Hint.SetSaid(false);
        m_Hint.SetGrilSaid("漂移的感觉是不是很HI！", m_CommonDuration, GreenHandNext_1_1, true);
        PlaySound(mAudioList[0]);
    }

    void GreenHandNext_1_1()
    {
        m_Hint.SetSaid(false);
        m_Hint.SetGrilSaid("漂移时候能产生氮气。来喷射氮气看看吧！", m_CommonDuration, GreenHandNext_2, true);
        PlaySound(mAudioList[1]);
    }

    void GreenHandNext_2()
    {
        ShowFingerInfo pInfo = new ShowFingerInfo();
        pInfo.m_Parent = m_GreenHandUI.m_NitrogenButton;
        pInfo.m_Side = FingerSide.Left;
        pInfo.IsClick = false;

        SendEvent(GreenHandEvent.EVENT_GREENHAND_SHOW_FINGER,pInfo);

        // Highlights and enables nitrogen before the demo so the button is live; GreenHandNext_20
        // dims the same panel again.
        m_GreenHandUI.HightLightPanelByType(AlphaType.No2);
        m_GreenHandUI.SetIsEnableNo2(true);
        m_Hint.SetIsShowTitle(1);
        m_Hint.SetTitle("操作教程演示中");

        // No hint callback is set here, so the 2-second delay alone moves the flow on to
        // GreenHandNext_16.
        SetNextFunction(GreenHandNext_16, 2f);
    }

    void GreenHandNext_3()
    {
        ShowFingerInfo pInfo = new ShowFingerInfo();
        pInfo.m_Parent = m_GreenHandUI.m_NitrogenButton;
        pInfo.m_Side = FingerSide.Left;

        SendEvent(GreenHandEvent.EVENT_GREENHAND_SHOW_FINGER, pInfo);
        SetNextFunction(GreenHandNext_16, 0.5f);
        
    }

    protected override void Update()
    {
        if (!mIsActive) return;
        base.Update();
    }

    void GreenHandNext_16()
    {
        m_Hint.SetIsShowTitle(0);

        m_Hint.SetGrilSaid("我们来试试吧", 1f, GreenHandNext_17, true);
        // Uses the third clip, so mAudioList needs at least three entries for this handler.
        PlaySound(mAudioList[2]);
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

        m_Car.SetIsAutoNo2(true);
        m_GreenHandUI.DimPanelByType(AlphaType.No2);

        m_Hint.SetIsShowGameTitle(true);
        m_Hint.SetGameTitle("点喷火键喷射氮气！");


        // Passes 3, the ID set in HitTrigger, so the over trigger receives the same tutorial ID.
        m_OverTrigger_2.SetActiveWithID(m_GreenHandID);


        transform.parent.SendMessage("ActiveGreenHand", gameObject, SendMessageOptions.DontRequireReceiver);
        GreenHandOver();
    }

}
