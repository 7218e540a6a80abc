/*
 * Runs a one-off tutorial step for the level-one nitro. Half a second after the object is enabled,
 * it polls the player car every frame. Once the car allows the next nitro at level 1, it pauses
 * the fight, shows a hint, fills nitro to its maximum and hooks the nitro button. A click resumes
 * play, disables this object, notifies the parent and clears the guide flag. If the car leaves
 * that state before the click, the step is rolled back and can trigger again.
 */
using UnityEngine;

public class GreenHand_Control_5_5 : GreenHand_Control_Base
{
    private bool  IsActiveGreenHand  = false;
    private float mActiveTimer;
    /// <summary>
    /// Seconds since OnEnable; polling waits until this reaches 0.5, and re-enabling the object
    /// restarts the delay.
    /// </summary>
    private float CheckTiemr;
    void OnEnable()
    {
        CheckTiemr = 0;
    }
    protected override void Update()
    {
        CheckTiemr += Time.deltaTime;
        if (m_Car == null || CheckTiemr < 0.5f) { return; }
        if (!IsActiveGreenHand && m_Car.GetIsEnableNextNo2()&&m_Car.GetNo2Level() == 1)
        {
            IsActiveGreenHand = true;
            //创建界面
            mIsActive = true;
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP, 2);
            GreenHandNext_2();
        }
        else if (IsActiveGreenHand)
        {
            if (!m_Car.GetIsEnableNextNo2() || m_Car.GetNo2Level() != 1)
            {
                mIsActive        = false;
                IsActiveGreenHand = false;
                // Unhooking the button means a click while the step is dormant no longer finishes
                // it.
                m_GreenHandUI.SetClickNo2CallBack(null);
                SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, 0);
                m_Hint.HideGreenHandHint();
            }
        }
    }

    

    private void GreenHandNext_2()
    {
        string[] Text = { "在漂移过程中达到急速可以触发二级氮气！", "在漂移过程中达到急速可以触发二级氮气！" };
        m_Hint.ShowGreenHandHint("喷火", Text, 3);
        StartNo2ButtonCheck();
    }

    private void GreenHandNext_20()
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, 0);
        gameObject.SetActive(false);
        m_Hint.HideGreenHandHint();
        transform.parent.SendMessage("ActiveGreenHand", gameObject, SendMessageOptions.DontRequireReceiver);
        GreenHandOver();
    }

    private void StartNo2ButtonCheck()
    {
        m_Car.SetNo2(m_Car.mParameter.GetNo2MaxValue());
        m_GreenHandUI.SetClickNo2CallBack(ClickNo2CallBack);
    }

    private void ClickNo2CallBack()
    {
        GreenHandNext_20();
    }
}
