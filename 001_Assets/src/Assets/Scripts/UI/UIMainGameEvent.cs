/*
 * Queues game hint texts raised by the fighting hint event and shows them one at a time as pooled
 * label objects, spaced at least 2.5 seconds apart. OnHandleShowGameEvent turns each hint into
 * text through GetEventInfo and appends it to mCacheHintStr, and UpdateEvent pops the oldest entry
 * when its countdown runs out. ShowEvent and HideEvent move label instances between the free list
 * and the active list, and the code keeps those two lists disjoint. GetFreeEvent only peeks at the
 * free list, so each caller has to remove the returned instance itself.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

public class UIMainGameEvent : Controller
{
    public GameObject m_EventPrefab;
    public Transform m_InitEventPos;
    private float mUpdateTimer;
    /// <summary>
    /// Labels currently shown, in the order they were shown, so the newest is last.
    /// </summary>
    private List<UIMainGameEventControl> m_EventList = new List<UIMainGameEventControl>();
    /// <summary>
    /// Pool of hidden labels ready for reuse.
    /// </summary>
    private List<UIMainGameEventControl> m_FreeEventList = new List<UIMainGameEventControl>();
    public float m_EventSpace = 160;
    /// <summary>
    /// FIFO queue of hint texts waiting to be displayed.
    /// </summary>
    private List<string> mCacheHintStr = new List<string>();
    void Start()
    {
        // Creates three instances up front: the free list is empty each time, so GetFreeEvent
        // clones the prefab, and RemoveAt(0) takes the clone straight back out of the pool.
        for (int i = 0; i < 3; ++i)
        {
            UIMainGameEventControl TargetEvent = GetFreeEvent();
            //m_EventPrefab为模板，克隆GetFreeEvent为克隆后的.
            TargetEvent.mStarLabel.text = "击毁BOSS尽情漂移尽情喷射漂移0123456789米漂移达成喷射达成极速达成名次达成名次达成第一名第二名第三名突破极限完美漂移大师漂移完美驾驶";
            TargetEvent.mEventSprite.text = "击毁BOSS尽情漂移尽情喷射漂移0123456789米漂移达成喷射达成极速达成名次达成名次达成第一名第二名第三名突破极限完美漂移大师漂移完美驾驶";
            m_FreeEventList.RemoveAt(0);
            m_EventList.Add(TargetEvent);
        }

        // Hides the labels from the end of the list backwards, because HideEvent removes entries
        // from m_EventList and that would shift the indices still to be visited; the free list
        // ends up in the order 2, 1, 0.
        for (int i = 2; i >= 0; --i)
        {
            HideEvent(m_EventList[i]);
        }
    }

    void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, OnHandleShowGameEvent);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, OnHandleShowGameEvent);
    }

    /// <summary>
    /// Casting TargetValue to int or SubValue to Vector3 throws if the boxed value has another
    /// type; an empty result means the hint is not shown.
    /// </summary>
    string GetEventInfo(EGameHintType TargetType, object TargetValue, object SubValue)
    {
        // Main type 3 takes this branch unless its sub type is 10, or unless its sub type is 11
        // and the hint is Special_8; sub type 10 falls through to the switch below.
        if (GameSceneManager.Singleton().mCurrentLevel.m_MainType == 3 && GameSceneManager.Singleton().mCurrentLevel.m_SubType != 10 && (GameSceneManager.Singleton().mCurrentLevel.m_SubType != 11 || TargetType != EGameHintType.Special_8))
        {
            if (TargetType == EGameHintType.Special_5)
            {
                return "击毁BOSS";
            }
            else if (TargetType == EGameHintType.Special_6)
            {
                return "尽情漂移";
            }
            else if (TargetType == EGameHintType.Special_7)
            {
                return "尽情喷射";
            }
            else
            {
                return string.Empty;
            }
        }
        else if (GameSceneManager.Singleton().mCurrentLevel.m_MainType == 3 && GameSceneManager.Singleton().mCurrentLevel.m_SubType == 11)
        {
            if (TargetType == EGameHintType.Special_8)
            {
                // For example, a value of 250 gives the drift text with 250 in the middle.
                return "漂移" + (int)TargetValue + "米";
            }
            else
            {
                return string.Empty;
            }
        }
        else if (GameSceneManager.Singleton().mCurrentLevel.m_MainType == 0 || GameSceneManager.Singleton().mCurrentLevel.m_MainType == 20)
        {
            //比赛模式的.
           if (TargetType == EGameHintType.Special_11)
            {
                Vector3 TargetPos = (Vector3)SubValue;
                 // The x, y and z of SubValue follow the text, separated by "|", so (1,2,3) yields
                 // "…|1|2|3"; other hint types fall through to the switch.
                 return "漂移达成|" + TargetPos.x + "|" + TargetPos.y + "|" + TargetPos.z;
            }
            else if (TargetType == EGameHintType.Special_10)
            {
                Vector3 TargetPos = (Vector3)SubValue;
                 return "喷射达成|" + TargetPos.x + "|" + TargetPos.y + "|" + TargetPos.z;
            }
            else if (TargetType == EGameHintType.Special_12)
            {
                Vector3 TargetPos = (Vector3)SubValue;
                 return "极速达成|" + TargetPos.x + "|" + TargetPos.y + "|" + TargetPos.z;
            }
            else if (TargetType == EGameHintType.Special_13)
            {
                Vector3 TargetPos = (Vector3)SubValue;
                 return "名次达成|" + TargetPos.x + "|" + TargetPos.y + "|" + TargetPos.z;
            }
        }
       
          switch (TargetType)
        { 
            case EGameHintType.Special_0:
                // Only ranks 1 to 3 produce text.
                if ((int)TargetValue == 1)
                {
                    return "第一名";
                }
                else if ((int)TargetValue == 2)
                {
                    return "第二名";
                }
                else if ((int)TargetValue == 3)
                {
                    return "第三名";
                }
                else
                {
                    return string.Empty;
                }
            case EGameHintType.Special_1:
                return "突破极限";
            case EGameHintType.Special_2:
                return "完美漂移";
            case EGameHintType.Special_3:
                 return "大师漂移";
            case EGameHintType.Special_4:
                return "完美驾驶";
            default:
                return string.Empty;
        }
    }
    object OnHandleShowGameEvent(object pSender)
    {
        StructShowGameHint TargetHint = (StructShowGameHint)pSender;
        // Only hints with state 1 are queued; every other state is ignored.
        if (TargetHint.m_HintState == 1)
        {
        } 
        else
        { 
            return null;
        }
        string TargetInfo = GetEventInfo(TargetHint.m_HintType, TargetHint.m_Value, TargetHint.m_SubValue);
        if (TargetInfo != string.Empty)
        {
            mCacheHintStr.Add(TargetInfo);
        }
        return null;
    }

    void Update()
    {
        UpdateEvent();
    }

    void UpdateEvent()
    {
        // The timer keeps falling while the queue is empty, so a hint arriving after an idle spell
        // is shown on the next frame.
        mUpdateTimer -= Time.deltaTime;

        if (mUpdateTimer < 0.0f && mCacheHintStr.Count > 0)
        {
            UIMainGameEventControl TargetEvent = ShowEvent(mCacheHintStr[0]);
            // Enforces the 2.5 second gap before the next queued hint can appear.
            mUpdateTimer = 2.5f;
            mCacheHintStr.RemoveAt(0);
        }
    }

    UIMainGameEventControl ShowEvent(string TargetSprite)
    { 
        UIMainGameEventControl TargetEvent = GetFreeEvent();
        if (m_FreeEventList.Contains(TargetEvent))
        {
            m_FreeEventList.Remove(TargetEvent);
        }
        if (!m_EventList.Contains(TargetEvent))
        {
            m_EventList.Add(TargetEvent);
        }
        TargetEvent.gameObject.SetActive(true);
        TargetEvent.InitWithSpriteName(TargetSprite,this);
        // The free and active lists are disjoint, so TargetEvent was just appended and is the last
        // entry here.
        m_EventList[m_EventList.Count-1].transform.localPosition = Vector3.zero;
        return TargetEvent;
    }

    public void HideEvent(UIMainGameEventControl Target)
    {
        Target.gameObject.SetActive(false);
        if (!m_FreeEventList.Contains(Target))
        {
            m_FreeEventList.Add(Target);
        }
        if (m_EventList.Contains(Target))
        {
            m_EventList.Remove(Target);
        }
    }

    /// <summary>
    /// Returns the first pooled instance without removing it; when the pool is empty it clones the
    /// prefab under m_InitEventPos and adds it, so index 0 is that clone.
    /// </summary>
    UIMainGameEventControl GetFreeEvent()
    {
        if (m_FreeEventList.Count > 0)
        {
            return m_FreeEventList[0];
        }
        else
        {
            GameObject EventObject = Instantiate(m_EventPrefab) as GameObject;
            UIMainGameEventControl EventControl = EventObject.GetComponent<UIMainGameEventControl>();
            OtherTool.FixTransformParent(m_InitEventPos, EventControl.transform);
            m_FreeEventList.Add(EventControl);

            return m_FreeEventList[0];
        }
    }

    void UpdateGrid()
    {
        for (int i = 0; i < m_EventList.Count; ++i)
        {
            // Puts the newest label at y=0 and stacks older ones upward; with three labels and a
            // spacing of 160 they sit at 320, 160 and 0.
            m_EventList[i].transform.localPosition = new Vector3(0, m_EventSpace * (m_EventList.Count - 1 - i), 0);
        }
    }
}
