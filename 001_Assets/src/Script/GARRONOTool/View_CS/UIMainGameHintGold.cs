/*
 * Shows short-lived gold hint labels for fight hint events whose state is 2. OnHandleShowGameHint
 * turns a Gold_0 event into text through GetEventInfo and puts it on a label that ShowLabel takes
 * from a pool of UIMainGameHintGoldControl instances; a new one is created under m_InitHintPos
 * when none is free. Each label counts down on its own and hands itself back through HideLabel,
 * which deactivates it and moves it from m_HintLabelList to m_FreeLabelList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 用于显示金钱提示
/// </summary>
public class UIMainGameHintGold : Controller
{
    public GameObject m_HintLabelPrefab;
    public Transform m_InitHintPos;

    #region HintLabel

    /// <summary>
    /// Labels on screen. ShowLabel and HideLabel move each label between this list and
    /// m_FreeLabelList, so together the two lists hold every label this component has created.
    /// </summary>
    private List<UIMainGameHintGoldControl> m_HintLabelList = new List<UIMainGameHintGoldControl>();
    private List<UIMainGameHintGoldControl> m_FreeLabelList = new List<UIMainGameHintGoldControl>();

    #endregion

    void Awake()
    {
    }

    void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, OnHandleShowGameHint);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, OnHandleShowGameHint);
    }

    string GetEventInfo(EGameHintType TargetType, object TargetValue)
    {
        switch (TargetType)
        {
            case EGameHintType.Gold_0:
                // The value must be a boxed string, or this cast throws. Any other hint type
                // yields an empty string, which the caller treats as nothing to show.
                return (string)TargetValue;
        }

        return string.Empty;
    }

    object OnHandleShowGameHint(object pSender)
    {
        StructShowGameHint Target = (StructShowGameHint)pSender;

        // Only state 2 is handled here; UIMainGameHint takes state 0.
        if (Target.m_HintState != 2)
        {
            return null;
        }

        string Content = GetEventInfo(Target.m_HintType, Target.m_Value);

        if (Content != string.Empty)
        {
            UIMainGameHintGoldControl Label = ShowLabel();
            Label.m_Target.text = Content;
        }

        return null;
    }

    /// <summary>
    /// 获取缺省的Label
    /// </summary>
    /// <returns></returns>
    UIMainGameHintGoldControl ShowLabel()
    {
        // GetLabelWithType returns the first free label without removing it, so it is moved to the
        // visible list here. The Contains checks keep a label from appearing twice in either list.
        UIMainGameHintGoldControl CacheLabel = GetLabelWithType();
        if (m_FreeLabelList.Contains(CacheLabel))
        {
            m_FreeLabelList.Remove(CacheLabel);
        }
        if (m_HintLabelList.Contains(CacheLabel) == false)
        {
            m_HintLabelList.Add(CacheLabel);
        }
        CacheLabel.InitWithHintType(this);
        CacheLabel.gameObject.SetActive(true);
        m_HintLabelList[m_HintLabelList.Count - 1].transform.localPosition = Vector3.zero;

        return CacheLabel;
    }

    /// <summary>
    /// 隐藏字条
    /// </summary>
    /// <param name="Target"></param>
    public void HideLabel(UIMainGameHintGoldControl Target)
    {
        Target.gameObject.SetActive(false);

        if (m_FreeLabelList.Contains(Target) == false)
        {
            m_FreeLabelList.Add(Target);
        }
        if (m_HintLabelList.Contains(Target) == true)
        {
            m_HintLabelList.Remove(Target);
        }
    }

    /// <summary>
    /// 由类型获取提示
    /// </summary>
    /// <returns></returns>
    UIMainGameHintGoldControl GetLabelWithType()
    {
        return GetFreeLabel();
    }

    /// <summary>
    /// 创建一个空余的Label
    /// </summary>
    /// <returns></returns>
    UIMainGameHintGoldControl GetFreeLabel()
    {
        if (m_FreeLabelList.Count > 0)
        {
            return m_FreeLabelList[0];
        }
        // With no free label, the prefab is instantiated and parented under m_InitHintPos. It
        // becomes the only free entry, so index 0 returns it.
        GameObject CurrentHintLabel = Instantiate(m_HintLabelPrefab) as GameObject;
        UIMainGameHintGoldControl CurrentControl = CurrentHintLabel.GetComponent<UIMainGameHintGoldControl>();
        OtherTool.FixTransformParent(m_InitHintPos, CurrentControl.transform);
        m_FreeLabelList.Add(CurrentControl);

        return m_FreeLabelList[0];
    }
}
