/*
 * Teaches drifting. HitTrigger stops the game, and after two short steps GreenHandNext_2 shows the
 * drift hint, schedules GreenHandNext_20 after m_ControlDuration and registers ClickBreakCallBack
 * with the tutorial UI. A brake click arms mIsStartCheck. From then on, Update ends the step as
 * soon as the car reports mIsDrift.
 */
using UnityEngine;

public class GreenHand_Control_5_2 : GreenHand_Control_Base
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
        string[] Temp = new string[] { "当在转向时按刹车进行漂移！", "当在转向时按刹车进行漂移！" };
        m_Hint.ShowGreenHandHint("漂移", Temp , 2);

        SetNextFunction(GreenHandNext_20, m_ControlDuration);

        StartBreakButtonCheck();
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
        UpdateCheckBreak();
    }

    #endregion

    #region OverFunction   
    private void GreenHandNext_20()
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, 0);
        // Deactivated before notifying the parent, so Update stops ticking this step.
        gameObject.SetActive(false);

        m_Hint.HideGreenHandHint();

        transform.parent.SendMessage("ActiveGreenHand", gameObject, SendMessageOptions.DontRequireReceiver);
        GreenHandOver();
    }

    #endregion

    #region Listen    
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

    private bool mIsStartCheck = false;

    private void ClickBreakCallBack()
    {
        // Stays set once clicked, so a drift that starts later still completes the step.
        mIsStartCheck = true;
    }

    private void UpdateCheckBreak()
    {
        // Both are needed: a drift without a prior brake click through the UI callback does not
        // count.
        if (m_Car.mIsDrift && mIsStartCheck)
        {
            GreenHandNext_20();
        }
    }

    #endregion
}
