
/*
 * Ends the tutorial by awarding a car: HitTrigger pauses play, one hint plays, and its callback
 * GreenHandNext_20 opens the new-car UI. Unlike the other handlers, this final step sends no hide
 * or continue event and leaves this object active. It passes the car config to the UI and stops
 * the background music before notifying the parent.
 */
using System.Xml.Serialization;

using System.Timers;
using UnityEngine;
using static GameEvent;

public class GameHand_Control_4 : GameHand_Base
{
    public GameHand_Control_4()
    {

    }

    public void HitTrigger(GamePropsTrigger Target)
    {
        mIsActive = true;
        m_GreenHandID = 3;
        m_Hint.SetSaid(true);
        m_Hint.SetIsShowTitle(0);
        SendEvent(FightingEvent.EVENT_FIGHT_GAME_STOP);
        SetNextFunction(GreenHandNext_0, 0.03f);
    }

    void GreenHandNext_0()
    {
        SendEvent(GreenHandEvent.EVENT_GREENHAND_SHOW_GREENHAND);
        SetNextFunction(GreenHandNext_1, 0.05f);
    }

    void GreenHandNext_1()
    {
        m_Hint.SetSaid(true);
        m_Hint.SetGrilSaid("真棒！这台车作为您的奖励，相信它可以为您赢下第一座奖杯！", m_CommonDuration, GreenHandNext_20, true);
        PlaySound(mAudioList[0]);
    }

    void GreenHandNext_2()
    {
        m_Hint.SetGrilSaid("是不是跃跃欲试啦,赶紧去参加比赛吧!", 2.5f, GreenHandNext_17, true);
    }


    protected override void Update()
    {
        if (!mIsActive) return;
        base.Update();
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

        // 新车
        ShowUIInfo uiInfo = new ShowUIInfo();
        uiInfo.UIName = "UIGetNewCarInterface";
        // pSender carries the car config looked up by ID 1001, which the new-car UI receives with
        // the show event.
        uiInfo.pSender = DataConfigCar.Singleton().getCarConfigInfo(1001);
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, uiInfo);
        // Stops the background track while the reward UI is shown.
        SoundManager.Singleton().m_SoundBackground.Stop();

        transform.parent.SendMessage("ActiveGreenHand", gameObject, SendMessageOptions.DontRequireReceiver);
        GreenHandOver();
    }

}
