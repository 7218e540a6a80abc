/*
 * A tutorial pointing finger driven by show and hide events. Each show request carries a
 * ShowFingerInfo that chooses the side, the parent to attach to, click or swipe mode, and
 * auto-hide. Auto-hide shows start a real-time timer that Update checks against m_ShowDuration
 * (0.5 s for click, 1.4 s for swipe). Non-auto-hide shows record m_MarkTime, which makes a hide
 * arriving within one second defer instead of hiding at once. Real time is used, so timing does
 * not depend on Time.timeScale.
 */
using UnityEngine;
using static GameEvent;

public class ShowFingerInfo
{
    /// <summary>
    /// 手指放在左侧还是右侧
    /// </summary>
    public FingerSide m_Side;
    /// <summary>
    /// 手指要依附的父级
    /// </summary>
    public GameObject m_Parent;

    /// <summary>
    /// 点击还是左右滑动
    /// </summary>
    public bool IsClick = true;

    /// <summary>
    /// 是否自动隐藏
    /// </summary>
    public bool m_AutoHide = true;
}

/// <summary>
/// 指引手指
/// </summary>
[ExecuteInEditMode]
public class UIMainGame_GreenHand_Finger : Controller
{

    public FingerSide m_Side;

    /// <summary>
    /// 手指父级对象，方便控制
    /// </summary>
    public GameObject FingerRoot;

    /// <summary>
    /// 手指显示状态.true显示手指，false隐藏手指
    /// </summary>
    public bool m_Trigger;

    /// <summary>
    /// Seconds an auto-hidden finger stays visible; set to 0.5 for clicks and 1.4 for swipes.
    /// </summary>
    float m_ShowDuration = 0.5f;

    #region  方法
    /// <summary>
    /// 设置手指方向
    /// </summary>
    /// <param name="vSide"></param>
    void SetSide(FingerSide vSide)
    {
        m_Side = vSide;
        // An m_Side value of 0 mirrors the finger horizontally; any other value keeps normal
        // scale.
        FingerRoot.transform.localScale = new Vector3((int)m_Side == 0 ? -1 : 1, 1, 1);
    }

    void OnEnable()
    {
        RegistEvent(GreenHandEvent.EVENT_GREENHAND_SHOW_FINGER, OnHandleShowFinger);
        RegistEvent(GreenHandEvent.EVENT_GREENHAND_HIDE_FINGER, OnHandleHideFinger);
    }

    void OnDisable()
    {
        UnRegistEvent(GreenHandEvent.EVENT_GREENHAND_SHOW_FINGER, OnHandleShowFinger);
        UnRegistEvent(GreenHandEvent.EVENT_GREENHAND_HIDE_FINGER, OnHandleHideFinger);
    }

    #region 事件处理
    /// <summary>
    /// Start time of the auto-hide countdown, or -1 when no countdown runs.
    /// </summary>
    float m_MarkTimeAotoHide = -1;
    /// <summary>
    /// Time of the last non-auto-hide show, used by OnHandleHideFinger.
    /// </summary>
    float m_MarkTime = -1;

    object OnHandleShowFinger(object arg)
    {
        ShowFingerInfo info = arg as ShowFingerInfo;


        // In this file only the auto-hide branch sets m_Trigger, so a non-auto-hide show displays
        // the finger only if m_Trigger is already true.
        if (info.m_AutoHide)
        {
            m_MarkTimeAotoHide = Time.realtimeSinceStartup;
            m_Trigger = true;
        }
        else
        {
            m_MarkTimeAotoHide = -1;
            m_MarkTime = Time.realtimeSinceStartup;
        }

        if (info.IsClick)
        {
            m_ShowDuration = 0.5f;
            // The child named "shouzhi" must exist and carry a TweenEnable, or this throws.
            OtherTool.GetChildWithName("shouzhi", transform).GetComponent<TweenEnable>().mIsPlayClick = true;
        }
        else
        {
            m_ShowDuration = 1.4f;
            OtherTool.GetChildWithName("shouzhi", transform).GetComponent<TweenEnable>().mIsPlayClick = false;
        }
                

        if (m_Trigger)
        {
            FingerRoot.SetActive(true);

            SetSide(info.m_Side);

            // Re-parents the whole finger under the requested parent so it follows that object.
            GameObjectTool.AttachToFatherWithRestore(gameObject, info.m_Parent);
        }

        return null;
    }

    object OnHandleHideFinger(object arg)
    {
        // A hide within one second of a non-auto-hide show is deferred.
        if (Time.realtimeSinceStartup - m_MarkTime < 1)
        {
            if (FingerRoot.activeSelf)
            {
                // Backdating the mark by one second lets Update hide the finger once elapsed
                // exceeds m_ShowDuration minus 1. A click (0.5) hides on the next frame, and a
                // swipe (1.4) about 0.4 s later.
                m_MarkTimeAotoHide = Time.realtimeSinceStartup - 1;
            }

            return null;
        }
        FingerRoot.SetActive(false);
        return null;
    }

    void Update()
    {
        // -1 is the idle marker, compared with Approximately because the value is a float.
        if (!Mathf.Approximately(m_MarkTimeAotoHide, -1) && Time.realtimeSinceStartup - m_MarkTimeAotoHide > m_ShowDuration)
        {
            FingerRoot.SetActive(false);
            m_MarkTimeAotoHide = -1;
        }


    }
    #endregion

    #endregion
}
