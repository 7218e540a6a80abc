/*
 * Tutorial step for the level-two nitro. After a 0.5-second delay from enabling, it polls the
 * player car each frame. When the car allows the next nitro at level 2, it pauses the fight, shows
 * a hint, fills nitro and hooks the nitro button. A click resumes play, hides the hint, disables
 * this object, sends ActiveGreenHand to the parent and clears the guide flag. Leaving level 2
 * before the click rolls the step back so it can fire again.
 */
using UnityEngine;

public class GreenHand_Control_5_6 : GreenHand_Control_Base
{
    private bool  IsActiveGreenHand = false;
    private float CheckTiemr;
    void OnEnable()
    {
        CheckTiemr = 0;
    }
    /// <summary>
    /// Overrides the base Update without calling it, so SetNextFunction timers never advance in
    /// this step.
    /// </summary>
    protected override void Update()
    {
        CheckTiemr += Time.deltaTime;
        if (m_Car == null || CheckTiemr < 0.5f) { return; }
        if (!IsActiveGreenHand && m_Car.GetIsEnableNextNo2() && m_Car.GetNo2Level() == 2)
        {
            IsActiveGreenHand = true;
            //创建界面
            mIsActive = true;
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP, 0.2f);
            GreenHandNext_2();
        }
        else if (IsActiveGreenHand)
        {
            if (!m_Car.GetIsEnableNextNo2() || m_Car.GetNo2Level() != 2)
            {
                mIsActive         = false;
                IsActiveGreenHand = false;
                m_GreenHandUI.SetClickNo2CallBack(null);
                SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, 0);
                m_Hint.HideGreenHandHint();
            }
        }
    }

    private void GreenHandNext_2()
    {
        string[] Text = { "在二喷过程中达到急速可以触发三级级氮气！", "在二喷过程中达到急速可以触发三级级氮气！" };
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
