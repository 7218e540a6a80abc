/*
 * Teaches using nitro. HitTrigger stops the game, and two short steps later GreenHandNext_2 shows
 * the nitro hint, schedules GreenHandNext_20 after m_ControlDuration and calls
 * StartNo2ButtonCheck. That call fills the car's nitro to its maximum and registers
 * ClickNo2CallBack, so pressing the nitro button ends the step. GreenHandNext_20 resumes the game,
 * deactivates this object, hides the hint, asks the parent to activate the next step and clears
 * the career guide flag.
 */
using UnityEngine;

public class GreenHand_Control_5_3 : GreenHand_Control_Base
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
        // Two short hops, 0.03 then 0.05, pass before the hint appears.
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
        string[] Temp = new string[] { "点击喷火按钮使用氮气", "点击喷火按钮使用氮气" };
        m_Hint.ShowGreenHandHint("喷火", Temp , 3);

        SetNextFunction(GreenHandNext_20, m_ControlDuration);

        StartNo2ButtonCheck();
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
        // Deactivated before notifying the parent, so Update stops ticking this step.
        gameObject.SetActive(false);

        m_Hint.HideGreenHandHint();

        transform.parent.SendMessage("ActiveGreenHand", gameObject , SendMessageOptions.DontRequireReceiver);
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
    private bool mIsRefreshLeftGravity = false;
    private bool mIsRefreshRightGravity = false;

    private void UpdateLeftGravity()
    {
        if (!mIsRefreshLeftGravity)
        {
            return;
        }

        if (Input.acceleration.x > 0.1f)
        {
            mIsRefreshLeftGravity = false;                
            OverLeftGravity();
        }
    }

    private void UpdateRightGravity()
    {
        if (!mIsRefreshRightGravity)
        {
            return;
        }

        if (Input.acceleration.x < 0.1f)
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
        // Filling to the maximum gives a full charge to spend on the button press this step waits
        // for.
        m_Car.SetNo2(m_Car.mParameter.GetNo2MaxValue());

        m_GreenHandUI.SetClickNo2CallBack(ClickNo2CallBack);
    }

    private void ClickNo2CallBack()
    {
        // Either this press or the timer ends the step; both go through GreenHandNext_20.
        GreenHandNext_20();
    }

    private void ClickBreakCallBack()
    {
        if (Mathf.Abs(Input.acceleration.x) > 0.1f)
        {
            GreenHandNext_20();
        }
    }


    #endregion
}
