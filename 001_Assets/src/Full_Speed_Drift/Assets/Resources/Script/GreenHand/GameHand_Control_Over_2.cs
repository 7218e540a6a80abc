/*
 * Decides a tutorial goal's outcome when its trigger is hit, using the m_CachePressNo2 flag held
 * by the tutorial UI. If the flag is set, it stops the game and shows a success title. The guide
 * then speaks with a clip, and the game resumes, this object deactivates and the run-the-course
 * title appears. If the flag is not set, it shows a red failure title and, through
 * GreenHandNext_12 and WaitHide, keeps the game stopped behind a mask for a 0.8 countdown.
 * WaitShow then resumes play at position m_GreenHandID and re-shows the prompt. mIsEnable blocks
 * new hits until one of these sequences ends.
 */
using UnityEngine;


public class GameHand_Control_Over_2 : GameHand_Base
{
    public void SetActiveWithID(int ID)
    {
        mIsActive = true;
        // The ID goes out with the resume-position event in WaitShow.
        m_GreenHandID = ID;
    }

    public void HitTrigger(GamePropsTrigger Target)
    {
        LogManager.Log( Target + " " + mIsEnable);

        // Hits during either sequence are ignored; only WaitShow on the failure path clears the
        // flag, and the success path ends by deactivating the object.
        if (mIsEnable)
        {
            return;
        }

        if (!m_GreenHandUI.m_CachePressNo2)
        {
            mIsActive = false;

            SetIsEnable(true);

            SetNextFunction(GreenHandNext_10, 00.03f);

            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP);
        }
        else
        {
            SetIsEnable(true);
            mIsActive = true;

            m_Hint.SetIsShowTitle(0);                        

            // GreenHandNext_0 schedules GreenHandNext_2 after 1, which speaks for m_CommonDuration
            // before GreenHandNext_3 resumes the game.
            SetNextFunction(GreenHandNext_0, 00.03f);
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP);
        }
    }

    protected void WaitHide()
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP);
        SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_SHOW_GREENHAND_MASK);
        // At 30 frames per target rate this lasts 24 frames of UpdateNextShowTimer.
        mWaitShowTimer = 0.8f;
        IsWaitShow = true;
    }

    private bool IsWaitShow;
    private float mWaitShowTimer;

    private void WaitShow()
    {
        SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_RESUME_GREENHAND_POS, m_GreenHandID);
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE);
        SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_HIDE_GREENHAND_MASK);

        // Re-arms HitTrigger so the goal can be attempted again.
        SetIsEnable(false);
        m_Hint.SetIsShowGameTitle(true);
        m_Hint.SetGameTitle("点喷火键喷射氮气！");
    }

    private void GreenHandNext_0()
    {
        SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_SHOW_GREENHAND);
        SetNextFunction(GreenHandNext_2, 1f);
        m_Hint.SetIsShowGameTitle(true);
        m_Hint.SetIsShowTitleScaleAction();
        m_Hint.SetGameTitle("目标成功");
    }

    private void GreenHandNext_1()
    {
        
    }

    private void GreenHandNext_2()
    {
        m_Hint.SetIsShowTitle(0);
        m_Hint.SetGrilSaid("用自己的实力跑完赛道吧!", m_CommonDuration, GreenHandNext_3, true);
        // mAudioList needs at least one clip here.
        PlaySound(mAudioList[0]);
    }

    private void GreenHandNext_3()
    {
        SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_HIDE_GREENHAND);        
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE);  

        gameObject.SetActive(false);

        m_Hint.SetIsShowGameTitle(true);
        m_Hint.SetIsShowGameTitleAction(true);
        m_Hint.SetGameTitle("跑完全程");
    }

    private void GreenHandNext_10()
    {
        m_Hint.SetIsShowGameTitle(true);
        m_Hint.SetGameTitle("目标失败！" , new Color32(255 , 98 , 98 , 255) , new Color32(255 , 42 , 42 , 255));
        SetNextFunction(GreenHandNext_12, 0.05f);
    }

    private void GreenHandNext_11()
    {
        m_Hint.SetGrilSaid("挑战失败，我们重新挑战吧,可别忘了喷射氮气", m_CommonDuration, GreenHandNext_12, true);
    }

    private void GreenHandNext_12()
    {
        // A countdown already in progress is not restarted.
        if (IsWaitShow)
        {
            return;
        }

        SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_HIDE_GREENHAND);
        // Followed at once by WaitHide's STOP, so the game remains stopped until the countdown
        // ends.
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE);

        WaitHide();
    }

    protected override void Update()
    {
        base.Update();

        UpdateNextShowTimer();
    }

    private void UpdateNextShowTimer()
    {
        if (!IsWaitShow)
        {
            return;
        }

        // Uses the nominal frame length, not measured time.
        mWaitShowTimer -= 1f / Application.targetFrameRate;
        if (mWaitShowTimer <= 0)
        {
            IsWaitShow = false;
            WaitShow();
        }
    }
}
