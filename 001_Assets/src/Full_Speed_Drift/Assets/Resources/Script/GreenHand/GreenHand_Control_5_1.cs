/*
 * Teaches left steering. Once HitTrigger gets past GetIsActive, it stops the game, and after two
 * short steps a left-turn hint appears. The step ends through GreenHandNext_20 either when the
 * wheel has been held left long enough or on the m_ControlDuration timer set in GreenHandNext_2.
 * GreenHandNext_20 resumes the game, hides the hint, asks the parent to activate the next step and
 * clears the career guide flag. Update does nothing until HitTrigger sets mIsActive.
 */
using UnityEngine;

public class GreenHand_Control_5_1 : GreenHand_Control_Base
{
    #region Init

    public void HitTrigger(GamePropsTrigger Target)
    {
        if (!GetIsActive())
        {
            return;
        }

        mIsActive = true;

        m_GreenHandID = 3;

        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP, 2);
        SetNextFunction(GreenHandNext_0, 0.03f);
    }

    #region Next

    private void GreenHandNext_0()
    {
        SetNextFunction(GreenHandNext_2, 0.05f);
    }

    private void GreenHandNext_1()
    {
        SetNextFunction(GreenHandNext_2, m_CommonDuration);
    }

    private void GreenHandNext_2()
    {
        string[] Temp = new string[] { "向左倾斜左转弯！", "方向杆向左滑动左转弯！" };
        m_Hint.ShowGreenHandHint("左转弯", Temp , 1);

        // Also schedules GreenHandNext_20, so the step can end on this timer as well as on the
        // steering check.
        SetNextFunction(GreenHandNext_20, m_ControlDuration);

        StartLeftGravityCheck();
    }
    #endregion
    #endregion

    #region Update

    protected override void Update()
    {
        if (!mIsActive)
        {
            return;
        }

        base.Update();

        UpdateLeftGravity();
        UpdateRightGravity();
    }

    #endregion

    #region OverFunction   
    private void GreenHandNext_20()
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, 0);
        m_Hint.HideGreenHandHint();

        // The parent's ActiveGreenHand, as in GreenHandManager, deactivates this step and
        // activates the following one.
        transform.parent.SendMessage("ActiveGreenHand", gameObject, SendMessageOptions.DontRequireReceiver);
        GreenHandOver();
    }        

    #endregion

    #region Listen    

    private void StartLeftGravityCheck()
    {
        mIsRefreshLeftGravity = true;
    }

    private void StartRightGravityCheck()
    {
        mIsRefreshRightGravity = true;
    }

    private float mRefreshTimer = 0;
    private bool mIsRefreshLeftGravity = false;
    private bool mIsRefreshRightGravity = false;

    private void UpdateLeftGravity()
    {
        if (!mIsRefreshLeftGravity)
        {
            return;
        }

        // The wheel must be past -2 and the accumulated time must exceed 0.6. mRefreshTimer is not
        // reset when the wheel straightens, so separate stretches add up: 0.4 then 0.3 gives 0.7
        // and completes.
        if (m_Car.mWheelAngle < -2f)
        {
            mRefreshTimer += RealTime.deltaTime;

            if (mRefreshTimer > 0.6f)
            {
                // Cleared first so the check completes only once.
                mIsRefreshLeftGravity = false;
                OverLeftGravity();
            }
        }
    }

    private void UpdateRightGravity()
    {
        if (!mIsRefreshRightGravity)
        {
            return;
        }
        
        if (m_Car.mWheelAngle > 3.0f)
        {
            mIsRefreshRightGravity = false;
            OverRightGravity();
        }
    }

    private void OverLeftGravity()
    {
        GreenHandNext_20();
    }

    private void OverRightGravity()
    {
        GreenHandNext_20();
    }


    private void StartBreakButtonCheck()
    {
        m_GreenHandUI.SetClickBreakCallBack(ClickBreakCallBack);
    }

    private void StartNo2ButtonCheck()
    {
        m_Car.mNo2Value = (CodeStage.ObscuredFloat)m_Car.mParameter.GetNo2();

        m_GreenHandUI.SetClickNo2CallBack(ClickNo2CallBack);
    }

    private void ClickNo2CallBack()
    {
        GreenHandNext_20();
    }
    private void ClickBreakCallBack()
    {
        if (Mathf.Abs(m_Car.mWheelAngle) > 3)
        {
            GreenHandNext_20();
        }
    }


    #endregion
}
