
/*
 * Runs one tutorial stop in which HitTrigger pauses the race and each step then hands control to
 * the next, either by a delay through SetNextFunction or as the callback of a timed hint or of the
 * circle prompt. The chain goes from the trigger to showing the overlay, then two spoken hints,
 * then a circle prompt. When the prompt completes, it leads straight to the shutdown step, which
 * resumes the race, hides this object and tells the parent.
 */
using System.Xml.Serialization;

using System.Timers;
using UnityEngine;
using static GameEvent;

public class GameHand_Control_2_2 : GameHand_Base
{
    public GameHand_Control_2_2()
    {

    }

    public void HitTrigger(GamePropsTrigger Target)
    {
        // Set first, since Update skips base.Update until this flag is true.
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
        m_Hint.SetGrilSaid("赛车喷火时，再次释放氮气，可以触发2级喷射（紫色）。", m_CommonDuration, GreenHandNext_2, true);
        PlaySound(mAudioList[0]);
    }

    void GreenHandNext_2()
    {
        m_Hint.SetGrilSaid("氮气槽变紫色时候就可以释放2级喷射。试试看吧。", m_CommonDuration, GreenHandNext_3, true);
        PlaySound(mAudioList[1]);
    }

    void GreenHandNext_3()
    {
        m_Hint.SetIsShowTitle(1);
        m_Hint.SetTitle("点击氮气按钮继续");
        // The circle prompt calls GreenHandNext_4 when it finishes; no timer is set here, so the
        // flow waits on that prompt.
        m_GreenHandUI.SetShowCricle(GreenHandNext_4);
    }

    void GreenHandNext_4()
    {
        m_Hint.SetIsShowTitle(2);
        m_GreenHandUI.SetHideCricle();
        GreenHandNext_20();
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
        transform.parent.SendMessage("ActiveGreenHand", gameObject, SendMessageOptions.DontRequireReceiver);
        GreenHandOver();
    }

}
