/*
 * Runs the car-host second right panel. It starts hidden and, while enabled, waits for the
 * right-slide-out event that UIResultCarHostRightMgr fires with its UIResultCarHostItemInfo. It
 * then slides in, plays a sound and shows the reset time. When the slide finishes, its alpha
 * panels fade in one after another. The last fade sends OnHandlePhaseButtonShow upward.
 */
using UnityEngine;

public class UIResultCarHostRightMgr_2nd : UIResultRightMgrBase
{
    UIResultCarHostItemInfo m_Info;
    public TweenAlpha_Extern[] m_TweenAlphaList;
    public UIResultRight2ndItem m_ItemRight;
    protected override void Start()
    {
        base.Start();
        for (int i = 0; i < m_TweenAlphaList.Length; i++)
        {
            // Panels start fully transparent so that the fades in OnSlideInFinish reveal them.
            m_TweenAlphaList[i].GetComponent<UIPanel>().alpha = 0;
        }
    }
    void OnEnable()
    {
        // Registration is paired with OnDisable, so the handler only runs while this object is
        // enabled.
        RegistEvent((int)GameEvent.FightingEvent.EVENT_FIGHT_UIRESULT_RIGHT_SLIDE_OUTED, OnHandleUIResultRightSlideOuted);
    }
    void OnDisable()
    {
        UnRegistEvent((int)GameEvent.FightingEvent.EVENT_FIGHT_UIRESULT_RIGHT_SLIDE_OUTED, OnHandleUIResultRightSlideOuted);
    }
    object OnHandleUIResultRightSlideOuted(object arg)
    {
        // The cast yields null if the event carries any other type.
        m_Info = arg as UIResultCarHostItemInfo;
        TweenPosition_Extern comp = SlideIn(m_Info.m_DurationPerPhase);

        SoundManager.Singleton().m_SoundEffect.Play("UIResult_Bar_Insert",-1);
        if (m_ItemRight != null)
        {
            m_ItemRight.SetDescriptionWithTime(DataUserManager.Singleton().GetUserInstance().carMasterResetTime);
        }
        EventDelegate.Set(comp.onFinished, OnSlideInFinish);
        return null;
    }
	
    void OnSlideInFinish()
    {
        for (int i = 0; i < m_TweenAlphaList.Length; i++)
        {
            // Staggered start times. With m_PhaseSpeed 0.3, the panels start at 0, 0.3 and 0.6
            // seconds.
            m_TweenAlphaList[i].delay = i * m_Info.m_PhaseSpeed;
            m_TweenAlphaList[i].duration = m_Info.m_DurationPerPhase;
            m_TweenAlphaList[i].enabled = true;
            // All panels share one duration, so the last one, with the largest delay, ends last.
            // Only it needs the finish callback.
            if (i == m_TweenAlphaList.Length - 1)
            {
                EventDelegate.Set(m_TweenAlphaList[i].onFinished, OnTheLastTweenAlphaFinish);
            }

        }
    }
    public void OnTheLastTweenAlphaFinish()
    {
        SendMessageUpwards("OnHandlePhaseButtonShow", SendMessageOptions.DontRequireReceiver);
    }
}
