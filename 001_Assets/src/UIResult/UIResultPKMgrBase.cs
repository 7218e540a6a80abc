/*
 * Holds shared result-panel pieces. UIResultRight2ndMgrBase hides its alpha panels at start and
 * listens for the right-slide-out event while enabled, through a virtual handler that subclasses
 * must override. Its PanelSlideInAndVisibleItem_Button slides the panel in, plays a sound, and
 * after the slide fades the panels in with staggered delays. Just before each fade ends, the item
 * at m_ScrollIndex counts up m_RewardValue if that value is nonzero. UIResultPahseInfo is a
 * serializable phase timing entry with a lookup and helpers that advance a running time.
 */
using System;
using UnityEngine;
using zenvodor.app.scene;
using System.Collections;
using System.Collections.Generic;

public class UIResultRight2ndMgrBase : UIResultRightMgrBase
{
    public TweenAlpha_Extern[] m_TweenAlphaList;
    public UIResultRight2ndItem[] ItemCompList;
    public string m_RewardType = "金币";
    /// <summary>
    /// A value of 0 means no reward count-up is played.
    /// </summary>
    protected uint m_RewardValue;
    /// <summary>
    /// Indexes both m_TweenAlphaList and ItemCompList, so both arrays must reach it.
    /// </summary>
    public int m_ScrollIndex;
    
    protected override void Start()
    {
        base.Start();
        foreach (TweenAlpha_Extern comp in m_TweenAlphaList)
        {
            comp.GetComponent<UIPanel>().alpha = 0;
        }
    }

    void OnEnable()
    {
        RegistEvent((int)GameEvent.FightingEvent.EVENT_FIGHT_UIRESULT_RIGHT_SLIDE_OUTED, OnHandleUIResultRightSlideOuted);
    }
    void OnDisable()
    {
        UnRegistEvent((int)GameEvent.FightingEvent.EVENT_FIGHT_UIRESULT_RIGHT_SLIDE_OUTED, OnHandleUIResultRightSlideOuted);
    }
    /// <summary>
    /// The base version only logs an error, so every subclass needs its own handler.
    /// </summary>
    protected virtual object OnHandleUIResultRightSlideOuted(object arg)
    {
        UnityEngine.Debug.LogError("u should inherit this method");
        return null; 
    }

    protected object PanelSlideInAndVisibleItem_Button(float vPhaseSpeed,float vDurationPerPhase)
    {
        TweenPosition_Extern comp = SlideIn(vDurationPerPhase);
       
        SoundManager.Singleton().m_SoundEffect.Play("UIResult_Bar_Insert",-1);
        StartCoroutine(WaitTimeVisibleItem(comp.delay + comp.duration,vPhaseSpeed,vDurationPerPhase));
        // Always returns null, so a subclass handler can return this call directly.
        return null;
    }
    IEnumerator WaitTimeVisibleItem(float vTime,float vPhaseSpeed, float vDurationPerPhase)
    {
        yield return new WaitForSeconds(vTime);
        for (int i=0;i < m_TweenAlphaList.Length;i++)
        {
            // Both the delay and the duration grow with the index, so item 0 gets duration 0. With
            // speed 0.3 and duration 0.5, item 2 starts at 0.6 seconds and fades for 1.0 second.
            m_TweenAlphaList[i].delay = vPhaseSpeed * i;
            m_TweenAlphaList[i].duration = vDurationPerPhase * i;
            m_TweenAlphaList[i].enabled = true;
            // The check runs 0.1 seconds before the fade ends, which is 1.5 seconds for item 2 in
            // that example.
            StartCoroutine(OnTweenAlphaVisible(m_TweenAlphaList[i].delay + m_TweenAlphaList[i].duration - 0.1f,i));  
        }
    }
    IEnumerator OnTweenAlphaVisible(float vTime,int vIndex)
    {
        yield return new WaitForSeconds(vTime);
        if (vIndex == m_ScrollIndex && m_RewardValue != 0)
        {
            ItemCompList[m_ScrollIndex].ScrollValueTo(0, m_RewardValue, m_RewardType);
        }
    }
    public void OnTheLastTweenAlphaFinish()
    {
        SendMessageUpwards("OnHandlePhaseButtonShow",SendMessageOptions.DontRequireReceiver);
    }
}
[Serializable]
public class UIResultPahseInfo
{
    public PhaseType m_Type;
    public float m_AheadSpace;
    public float m_Duration;
    public float m_TailSpace;
    /// <summary>
    /// Linear search that returns the first entry of that type, or logs and returns null when none
    /// matches.
    /// </summary>
    public static UIResultPahseInfo FindeByPhaseType(PhaseType vType,List<UIResultPahseInfo> vContainer)
    {
        foreach (UIResultPahseInfo info in vContainer)
        {
            if (info.m_Type == vType)
            {
                return info;
            }
        }
        LogManager.Log(("Can not find Type:" + vType));
        return null;
    }
    /// <summary>
    /// Called in order with AppendWithDurationAndTail to build a timeline. Starting from 0 with
    /// ahead 0.2, duration 1 and tail 0.3 gives 0.2 and then 1.5.
    /// </summary>
    public void AppendWithAhead(ref float vValue)
    {
        vValue += m_AheadSpace;
    }
    public void AppendWithDurationAndTail(ref float vVlaue)
    {
        vVlaue += (m_Duration + m_TailSpace);
    }
}
