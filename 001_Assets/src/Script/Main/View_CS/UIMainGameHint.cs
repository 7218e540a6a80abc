/*
 * Shows in-race hint messages above the player's car. Hint events with state 0 are turned by
 * GetEventInfo into colored NGUI text and queued in mCacheList. The text depends on the hint type
 * and on the level's main and sub type, which are cached when the game-start message arrives.
 * Update shows at most one queued message every 0.8 seconds on a pooled label and restacks the
 * visible labels with UpdateGrid. UpdateInitPos keeps their parent over the player's UI anchor and
 * shrinks it with camera distance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 用于游戏中的提示
/// </summary>
public class UIMainGameHint : Controller
{
    public GameObject m_HintLabelPrefab;
    public Transform m_InitHintPos;
    private Camera m_cacheCamera;

    //颜色
    public Color m_GreenColor;
    public Color m_RedColor;
    public Color m_BlueColor;
    public Color m_YellowColor;

    public string m_GreenColorStr;
    public string m_RedColorStr;
    public string m_BlueColorStr;
    public string m_YellowColorStr;

    /// <summary>
    /// Set by OnListenGameStart. Until then cacheLevelInfo and cachePlayer are null, and
    /// UpdateInitPos does nothing.
    /// </summary>
    private LevelDataInfo cacheLevelInfo;
    private EGameMainType cacheMainType;
    private EGameRuleType cacheSubType;
    private GameCarPlayer cachePlayer;

    #region 事件

    /// <summary>
    /// Once one of these flags is set, its hint type yields no more text; nothing in this class
    /// clears them.
    /// </summary>
    private bool IsFinishCareer_0 = false;
    private bool IsFinishCareer_1 = false;

    private bool IsFinishRob_1 = false;
    private bool IsFinishRob_2 = false;

    #endregion

    private void Awake()
    {
        // Overwrites the public string fields with prefixes that OtherTool.ConvertColorToNGUIColor
        // builds from the colors; GetEventInfo prepends these prefixes to message text.
        m_GreenColorStr = OtherTool.ConvertColorToNGUIColor(m_GreenColor);
        m_RedColorStr = OtherTool.ConvertColorToNGUIColor(m_RedColor);
        m_BlueColorStr = OtherTool.ConvertColorToNGUIColor(m_BlueColor);
        m_YellowColorStr = OtherTool.ConvertColorToNGUIColor(m_YellowColor);
    }

    #region HintLabel

    private List<UIMainGameHintControl> m_HintLabelList = new List<UIMainGameHintControl>();
    private List<UIMainGameHintControl> m_FreeLabelList = new List<UIMainGameHintControl>();

    public float m_LabelSpace = 120;

    #endregion

    private void Start()
    {
        m_cacheCamera = NGUITools.FindCameraForLayer(gameObject.layer);

        // Creates four labels up front and gives each a text made of message fragments and digits.
        // GetFreeLabel leaves its result in the free list, hence the RemoveAt(0).
        for (int i = 0; i < 4; ++i)
        {
            UIMainGameHintControl label = GetFreeLabel();
            label.m_Target.text =
                "m" + "第" + "名" + "氮气" + "增加" + "漂移" + "增加" + "氮气" + "赛车" + "修复" + "漂移" + "好酷！" + "酷！" + "级"
                + "氮气" + "喷火" + "条件" + "已达标" + "喷火" + "+" + "/" + "碰撞" + "条件" + "未达标" + "剩余"
                + "碰撞" + "跑的越远" + "奖的越多"
                + "还剩下" + "次" + "秒" + "尽快" + "撞毁" + "目标" + "目标即将损毁" + "目标" + "损坏" + "%"
                + "了" + "0" + "1" + "2" + "3" + "4" + "5" + "6" + "7" + "8" + "9";
            m_FreeLabelList.RemoveAt(0);
            m_HintLabelList.Add(label);
        }
        // Hides the labels from the last index down, because HideLabel removes from
        // m_HintLabelList. Afterwards all four sit in the free list in reverse order.
        for (int i = 3; i >= 0; --i)
        {
            HideLabel(m_HintLabelList[i]);
        }
    }

    void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, OnHandleShowGameHint);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnListenGameStart);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, OnHandleShowGameHint);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnListenGameStart);
    }

    object OnListenGameStart(object pSender)
    {
        cacheLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(GameSceneManager.Singleton().mCurrentLevel.m_ID);
        cacheMainType = (EGameMainType)GameSceneManager.Singleton().mCurrentLevel.m_MainType;
        cacheSubType = (EGameRuleType)GameSceneManager.Singleton().mCurrentLevel.m_SubType;
        // The current level must be a GameSceneMainGame, or this cast throws.
        cachePlayer = ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer;

        return null;
    }

    /// <summary>
    /// Returns the StarsContent_Value entry paired with the first StarsContent match for Target, or
    /// -1 if there is none. A positive TargetValue skips matches below it: with contents {18, 16}
    /// and values {3, 5}, Target 16 gives 5, but with TargetValue 6 it gives -1. cacheLevelInfo
    /// must be set.
    /// </summary>
    int GetIsLevelContrainsTarget(uint Target, int TargetValue = -1)
    {
        for (int i = 0; i < cacheLevelInfo.StarsContent.Length; ++i)
        {
            if (Target == cacheLevelInfo.StarsContent[i])
            {
                if (TargetValue > 0 && cacheLevelInfo.StarsContent_Value[i] < TargetValue)
                {
                    continue;
                }
                else
                {
                    return (int)cacheLevelInfo.StarsContent_Value[i];
                }
            }
        }

        return -1;
    }

    string GetEventInfo(EGameHintType TargetType, object TargetValue, object SubValue)
    {
        int Value1;
        int Value2;

        switch (TargetType)
        {
            // Common hints are chosen before any mode check, so they show in every mode. Common_0
            // and Common_10 need a boxed int.
            case EGameHintType.Common_0:
                return m_YellowColorStr + "第" + (int)TargetValue + "名";
            case EGameHintType.Common_10:
                return m_BlueColorStr + "摧毁物件 氮气+" + (int)TargetValue;
            case EGameHintType.Common_2:
                return m_GreenColorStr + "赛车修复";
            case EGameHintType.Common_3:
                return "漂移好酷！";
            case EGameHintType.Common_4:
                return "酷！";
            case EGameHintType.Common_5:
                return m_BlueColorStr + "3级氮气";
            case EGameHintType.Common_7:
                // TargetValue must be a boxed decimal, since unboxing to decimal fails for a float
                // or double. It is rounded to two places, so 12.346 shows as 12.35.
                return m_RedColorStr + "速度损失" + (float)(decimal.Round((decimal)TargetValue, 2)) + "%";

            case EGameHintType.Common_8:
                return m_GreenColorStr + "速度恢复" + (float)(decimal.Round((decimal)TargetValue, 2)) + "%";
        }

        // This branch comes before the general Classics one, so with rule No2 only Career_0
        // produces text. UpdateHint parses the part before '|' as an int effect level, so SubValue
        // must print as a whole number.
        if (cacheMainType == EGameMainType.Classics && cacheSubType == EGameRuleType.No2)
        {
            switch (TargetType)
            {
                case EGameHintType.Career_0:
                    return SubValue + "|喷射+" + SubValue;
            }
            return string.Empty;
        }

        if (cacheMainType == EGameMainType.Build || cacheMainType == EGameMainType.GreenHand)
        {
            switch (TargetType)
            {
                case EGameHintType.Career_0:
                    {
                        if (IsFinishCareer_0 || cacheLevelInfo == null)
                        {
                            return string.Empty;
                        }

                        // With a required count of 3, TargetValue 1 shows "1/3". Reaching 3 shows
                        // the green message once and sets the flag.
                        Value1 = GetIsLevelContrainsTarget(18);

                        if (Value1 < 0)
                        {
                            return string.Empty;
                        }

                        if ((int)TargetValue >= Value1)
                        {
                            IsFinishCareer_0 = true;
                            return SubValue + "|" + m_GreenColorStr + "喷火条件已达标";
                        }
                        else
                        {
                            return SubValue + "|" + m_YellowColorStr + "喷火+" + TargetValue + "/" + Value1;
                        }
                    }
                case EGameHintType.Career_1:
                    {
                        if (IsFinishCareer_1 || cacheLevelInfo == null)
                        {
                            return string.Empty;
                        }

                        // With 5 allowed and TargetValue 2, the hint shows 3 remaining. Going
                        // above 5 shows the failure message once and suppresses later Career_1
                        // text.
                        Value2 = GetIsLevelContrainsTarget(16);

                        if (Value2 < 0)
                        {
                            return string.Empty;
                        }

                        if ((int)TargetValue > Value2)
                        {
                            IsFinishCareer_1 = true;
                            return m_RedColorStr + "碰撞条件未达标";
                        }
                        else
                        {
                            return m_RedColorStr + "剩余碰撞" + (Value2 - (int)TargetValue) + "次";
                        }
                    }
            }
            return string.Empty;
        }

        if (cacheMainType == EGameMainType.Classics)
        {
            switch (TargetType)
            {
                case EGameHintType.Classics_0:
                    return m_YellowColorStr + "跑的越长奖的越多";
                case EGameHintType.Classics_1:
                    return m_RedColorStr + "还剩下10秒";
            }
            return string.Empty;
        }

        if (cacheMainType == EGameMainType.Rob)
        {
            switch (TargetType)
            {
                case EGameHintType.RobHint_0:
                    return m_RedColorStr + "尽快撞毁目标";
                case EGameHintType.RobHint_1:
                    {
                        if (IsFinishRob_1)
                        {
                            return string.Empty;
                        }

                        IsFinishRob_1 = true;

                        return m_YellowColorStr + "目标即将损毁";
                    }

                case EGameHintType.RobHint_2:
                    {
                        if (IsFinishRob_2)
                        {
                            return string.Empty;
                        }

                        IsFinishRob_2 = true;

                        return m_YellowColorStr + "目标损坏70%了";
                    }
            }
            return string.Empty;
        }

        return string.Empty;
    }

    object OnHandleShowGameHint(object pSender)
    {
        StructShowGameHint Target = (StructShowGameHint)pSender;

        if (Target.m_HintState != 0)
        {
            return null;
        }

        string Content = GetEventInfo(Target.m_HintType, Target.m_Value, Target.m_SubValue);

        if (Content != string.Empty)
        {
            // Queued rather than shown, so UpdateHint can space messages 0.8 seconds apart.
            mCacheList.Add(Content);
        }

        return null;
    }

    /// <summary>
    /// 获取缺省的Label
    /// </summary>
    /// <returns></returns>
    UIMainGameHintControl ShowLabel()
    {
        // GetLabelWithType leaves the label in the free list, so it is moved to the visible list
        // here.
        UIMainGameHintControl CacheLabel = GetLabelWithType();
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

        UpdateGrid();

        return CacheLabel;
    }

    /// <summary>
    /// 隐藏字条
    /// </summary>
    /// <param name="Target"></param>
    public void HideLabel(UIMainGameHintControl Target)
    {
        // Deactivation stops the label's countdown. The remaining labels are not restacked until
        // the next ShowLabel.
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
    ///升序 排列
    /// </summary>
    void UpdateGrid()
    {
        // The newest label, last in the list, sits at y 0, and each older one is m_LabelSpace
        // higher: three labels with spacing 120 go to 240, 120 and 0. Each label's first child
        // offset is subtracted, so every label needs a child.
        for (int i = 0; i < m_HintLabelList.Count; ++i)
        {
            Vector3 CachePos = new Vector3(0, (m_HintLabelList.Count - 1 - i) * m_LabelSpace, 0);

            m_HintLabelList[i].transform.localPosition = CachePos - m_HintLabelList[i].transform.GetChild(0).localPosition;
        }
    }

    /// <summary>
    /// 由类型获取提示
    /// </summary>
    /// <returns></returns>
    UIMainGameHintControl GetLabelWithType()
    {
        return GetFreeLabel();
    }

    /// <summary>
    /// 创建一个空余的Label
    /// </summary>
    /// <returns></returns>
    UIMainGameHintControl GetFreeLabel()
    {
        // Returns the first free label without removing it; if none is free, it instantiates the
        // prefab under m_InitHintPos.
        if (m_FreeLabelList.Count > 0)
        {
            return m_FreeLabelList[0];
        }
        GameObject CurrentHintLabel = Instantiate(m_HintLabelPrefab) as GameObject;
        UIMainGameHintControl CurrentControl = CurrentHintLabel.GetComponent<UIMainGameHintControl>();
        OtherTool.FixTransformParent(m_InitHintPos, CurrentControl.transform);
        m_FreeLabelList.Add(CurrentControl);

        return m_FreeLabelList[0];
    }

    #region 跟随排队提示
    void Update()
    {
        UpdateInitPos();
        UpdateHint();
    }

    private List<string> mCacheList = new List<string>();
    /// <summary>
    /// Starts below zero so the first queued message shows at once. It keeps running down while the
    /// queue is empty, so a message after a pause also shows at once.
    /// </summary>
    private float mUpdateTimer = -1;

    void UpdateHint()
    {
        mUpdateTimer -= Time.deltaTime;
        if (mCacheList.Count > 0 && mUpdateTimer < 0)
        {
            mUpdateTimer = 0.8f;
            UIMainGameHintControl HintLabel = ShowLabel();
            // In "level|message" text, the part before the bar sets the effect level, and
            // int.Parse throws unless it is an integer; only the first two parts are used. Plain
            // text switches every effect off with level 0.
            if (mCacheList[0].Contains("|"))
            {
                string[] HintContent = mCacheList[0].Split('|');

                HintLabel.InitNo2Effect(int.Parse(HintContent[0]));
                HintLabel.m_Target.text = HintContent[1];
            }
            else
            {
                HintLabel.m_Target.text = mCacheList[0];
                HintLabel.InitNo2Effect(0);
            }

            mCacheList.RemoveAt(0);
        }
    }

    void UpdateInitPos()
    {
        if (cachePlayer == null || m_cacheCamera == null || Camera.main == null)
        {
            return;
        }

        // Maps the player's UI anchor from main-camera screen space into UI-camera world space,
        // and keeps m_InitHintPos at its own depth.
        Vector3 PosPlayer = m_cacheCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(cachePlayer.mRightUIPos.position));
        m_InitHintPos.position = new Vector3(PosPlayer.x, PosPlayer.y, m_InitHintPos.position.z);
        // Scale falls linearly with camera distance: 6 gives 0.8 and 15 gives 0.5.
        m_InitHintPos.localScale = (1 - cachePlayer.mCameraNo2.GetCurrentCameraDistance() / 30) * Vector3.one;
    }
    #endregion
}
