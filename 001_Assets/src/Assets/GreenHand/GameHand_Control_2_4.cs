
/*
 * Shows one congratulation hint when its trigger is hit, then runs a three-step countdown and
 * resumes the race. HitTrigger pauses play, and each step names the next, either by a
 * SetNextFunction delay or as the callback of a timed hint. The chain ends in GreenHandNext_20,
 * which hides the overlay, continues the race, deactivates this object and notifies the parent.
 */
using System.Xml.Serialization;

using System.Timers;
using UnityEngine;
using static GameEvent;

public class GameHand_Control_2_4 : GameHand_Base
{
    public GameHand_Control_2_4()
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
        m_Hint.SetGrilSaid("非常棒！你已经掌握了全部的喷射技巧。接下来请尽情的喷射吧！", m_CommonDuration, GreenHandNext_17, true);
        PlaySound(mAudioList[0]);
    }


    protected override void Update()
    {
        if (!mIsActive) return;
        base.Update();
    }

    void GreenHandNext_17()
    {
        // Each countdown hint gets a duration of 1f and passes the next step as its callback, so
        // the chain moves from 17 to 18 to 19 and then to 20.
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
