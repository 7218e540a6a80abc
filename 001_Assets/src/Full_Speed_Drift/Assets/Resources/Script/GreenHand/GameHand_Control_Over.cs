/*
 * Runs one tutorial goal for the car. A trigger hit counts as success and a collision event counts
 * as failure. SetActiveWithID arms the goal and stores the title that is put back after a failure.
 * HitTrigger shows a success title, then GreenHandNext_2 hides the guide, deactivates this object
 * and hands the car to AI. A collision shows a red failure title and stops the game, then runs
 * GreenHandNext_10 and GreenHandNext_12 into WaitHide, whose 0.8 countdown in Update ends in
 * WaitShow resuming the game and the goal. mIsEnable acts as a busy flag that blocks both entry
 * points while either outcome is in progress.
 */
using UnityEngine;


public class GameHand_Control_Over : GameHand_Base
{

    #region UnityCall

    private void OnEnable()
    {
        RegistEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_CAR_COLLIDE, OnHandleCarCollide);
    }

    /// <summary>
    /// Collision events are only heard while this object is enabled, so once GreenHandNext_2
    /// deactivates it, no further failure can be handled.
    /// </summary>
    private void OnDisable()
    {
        UnRegistEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_CAR_COLLIDE, OnHandleCarCollide);
    }

    #endregion

    private string TitleStr;


    public void SetActiveWithID(int ID , string TargetStr)
    {
        mIsActive = true;
        m_GreenHandID = ID;
        // Kept so WaitShow can restore the goal title after a failure sequence.
        TitleStr = TargetStr;
    }

    public void HitTrigger(GamePropsTrigger Target)
    {
        // The || short-circuits, so GetIsActive is not consulted at all while a sequence holds
        // mIsEnable.
        if (mIsEnable || !GetIsActive())
        {
            return;
        }

        // Clearing mIsActive makes OnHandleCarCollide ignore collisions from here on, so a success
        // cannot be followed by a failure.
        mIsActive = false;

        SetIsEnable(true);

        m_Hint.SetIsShowGameTitle(true);
        m_Hint.SetIsShowTitleScaleAction();
        m_Hint.SetGameTitle("目标成功");
        SetNextFunction(GreenHandNext_2, 00.03f);
    }

    private void GreenHandNext_0()
    {
        SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_SHOW_GREENHAND);
        SetNextFunction(GreenHandNext_1, 0.05f);
    }

    private void GreenHandNext_1()
    {
        m_Hint.SetSaid(true);
        m_Hint.SetGrilSaid("目标成功！", 1.5f, GreenHandNext_2, true);
    }

    private void GreenHandNext_2()
    {
        SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_HIDE_GREENHAND);
        
        gameObject.SetActive(false);
        m_Car.SetIsControlByAI(true);

        m_Hint.SetIsShowGameTitle(true);
    }

    protected void WaitHide()
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP);
        SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_SHOW_GREENHAND_MASK);
        // With Application.targetFrameRate at 30, UpdateNextShowTimer removes about 0.033 per
        // frame, so 0.8 lasts 24 frames.
        mWaitShowTimer = 0.8f;
        IsWaitShow = true;
    }

    /// <summary>
    /// IsWaitShow marks a running countdown; mWaitShowTimer holds what is left of it.
    /// </summary>
    private bool IsWaitShow;
    private float mWaitShowTimer;

    private void WaitShow()
    {
        SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_RESUME_GREENHAND_POS, m_GreenHandID);
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE);
        SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_HIDE_GREENHAND_MASK);

        // Clearing the busy flag lets the next collision or trigger hit be handled again.
        SetIsEnable(false);
        m_Hint.SetIsShowGameTitle(true);
        m_Hint.SetGameTitle(TitleStr);
    }

    protected object OnHandleCarCollide(object pSender)
    {
        if (!mIsActive)
        {
            return null;
        }

        if (mIsEnable)
        {
            return null;
        }
        
        // Set first so further collisions during the failure sequence return early instead of
        // stacking.
        SetIsEnable(true);

        m_Hint.SetIsShowGameTitle(true);
        m_Hint.SetGameTitle("目标失败！", new Color32(255, 98, 98, 255), new Color32(255, 42, 42, 255));

        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP);

        SetNextFunction(GreenHandNext_10, 00.03f);

        return null;
    }

    private void GreenHandNext_10()
    {
        SetNextFunction(GreenHandNext_12, 0.05f);
    }

    private void GreenHandNext_11()
    {

    }

    private void GreenHandNext_12()
    {
        // A countdown already in progress is not restarted by a second pass.
        if (IsWaitShow)
        {
            return;
        }

        SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_HIDE_GREENHAND);

        // The CONTINUE sent here is followed at once by WaitHide's STOP, so the game stays stopped
        // behind the mask until WaitShow.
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

        // Counts down by one frame's nominal length rather than measured time, so the wait
        // stretches when frames run slow.
        mWaitShowTimer -= 1f / Application.targetFrameRate;
        if (mWaitShowTimer <= 0)
        {
            IsWaitShow = false;
            WaitShow();
        }
    }
}
