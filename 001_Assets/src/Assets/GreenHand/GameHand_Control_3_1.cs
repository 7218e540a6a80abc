
/*
 * Praises the drift and explains nitrogen over two timed hints, then resumes the race. HitTrigger
 * pauses play and starts the chain; each hint passes the next step as its callback, and the second
 * hint goes straight to the shutdown step.
 */
using System.Xml.Serialization;

using System.Timers;
using UnityEngine;
using static GameEvent;

public class GameHand_Control_3_1 : GameHand_Base
{
    public GameHand_Control_3_1()
    {

    }

    public void HitTrigger(GamePropsTrigger Target)
    {
        // Returns early unless GetIsActive() reports true, so a hit while that check fails starts
        // nothing.
        if (!GetIsActive()) return;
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
        m_Hint.SetGrilSaid("非常赞的漂移，漂移时也能产生氮气，喷火按钮变亮的时候即可喷火。", m_CommonDuration, GreenHandNext_2, true);
        PlaySound(mAudioList[0]);
    }

    void GreenHandNext_2()
    {
        // Uses a fixed 2.5 duration rather than m_CommonDuration; its callback is the shutdown
        // step, which resumes the race directly.
        m_Hint.SetGrilSaid("通过练习，您可以持续的漂移收集氮气，然后一直喷火！尽情享受吧！", 2.5f, GreenHandNext_20, true);
        PlaySound(mAudioList[1]);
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
        SendEvent(GreenHandEvent.EVENT_GREENHAND_HIDE_GREENHAND);
        SendEvent(FightingEvent.EVENT_FIGHT_GAME_CONTINUE);
        gameObject.SetActive(false);
        m_Hint.SetIsShowTitle(2);
        // DontRequireReceiver keeps Unity from raising an error when no component on the parent
        // has an ActiveGreenHand method.
        transform.parent.SendMessage("ActiveGreenHand", gameObject, SendMessageOptions.DontRequireReceiver);
        GreenHandOver();
    }

}
