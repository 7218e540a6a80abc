/*
 * Shows queued game hints, such as the overtake nitro bonus, as pooled floating labels. Hint
 * events are turned into colored text and queued; Update then takes one queued string at a time,
 * at most one every 0.15 seconds, and shows it on a label. Each label moves between a free pool
 * and an active list, and HideLabel returns a label to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMainGameHint_OverTake : Controller
{
    public GameObject m_HintLabelPrefab;
    public Transform m_InitHintPos;

    public Color m_GreenColor;
    public Color m_RedColor;
    public Color m_BlueColor;
    public Color m_YellowColor;

    public string m_GreenColorStr;
    public string m_RedColorStr;
    public string m_BlueColorStr;
    public string m_YellowColorStr;

    Camera m_cacheCamera;

    UIMainGame_B mMainGame;
    LevelDataInfo cacheLevelInfo;
    EGameMainType cacheMainType;
    GameCarPlayer cachePlayer;

    private bool IsFinishCareer_0;
    private bool IsFinishCareer_1;

    private bool IsFinishRob_1;
    private bool IsFinishRob_2;

    public float m_LabelSpace = 120;

    private void Awake()
    {
        // Each color is turned once into an NGUI color prefix. GetEventInfo puts that prefix at
        // the front of the hint text.
        m_GreenColorStr = OtherTool.ConvertColorToNGUIColor(m_GreenColor);
        m_RedColorStr = OtherTool.ConvertColorToNGUIColor(m_RedColor);
        m_BlueColorStr = OtherTool.ConvertColorToNGUIColor(m_BlueColor);
        m_YellowColorStr = OtherTool.ConvertColorToNGUIColor(m_YellowColor);

        mMainGame = OtherTool.GetComponentInParent("UIMainGame_B", this.transform) as UIMainGame_B;
    }

    private void Start()
    {
        m_cacheCamera = NGUITools.FindCameraForLayer(this.gameObject.layer);

        // Fills the pool with five instances in advance. Each pass takes a label from GetFreeLabel
        // and moves it from the free list to the active list.
        for (int i = 0; i < 5; ++i)
        {
            var Result = GetFreeLabel();
            m_FreeLabelList.RemoveAt(0);
            m_HintLabelList.Add(Result);
        }

        // Goes backwards because HideLabel removes each entry from m_HintLabelList, so the lower
        // indices stay valid.
        for (int i = 4; i >= 0; --i)
        {
            HideLabel(m_HintLabelList[i]);
        }
    }

    private void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, OnHandleShowGameHint);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnListenGameStart);
    }

    private void OnDisable()
    {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, OnHandleShowGameHint);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnListenGameStart);
    }

    object OnListenGameStart(object pSender)
    {
        // Caches the level data when the game starts. The cast to GameSceneMainGame gives null if
        // the current level is of another type.
        cacheLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(GameSceneManager.Singleton().mCurrentLevel.m_ID);
        cacheMainType = (EGameMainType)GameSceneManager.Singleton().mCurrentLevel.m_MainType;

        cachePlayer = (GameSceneManager.Singleton().mCurrentLevel as GameSceneMainGame).m_GameCarPlayer;

        return null;
    }

    int GetIsLevelContrainsTarget(uint Target)
    {
        // Returns the StarsContent_Value that sits at the same index as the first matching
        // StarsContent entry, or -1 if there is no match.
        for (int i = 0; i < cacheLevelInfo.StarsContent.Length; ++i)
        {
            if (Target == cacheLevelInfo.StarsContent[i])
            {
                return (int)cacheLevelInfo.StarsContent_Value[i];
            }
        }
        return -1;
    }

    string GetEventInfo(EGameHintType TargetType,object TargetValue)
    {
        switch(TargetType)
        {
            case EGameHintType.Common_9:
                // The boxed value must be an int, or the cast throws InvalidCastException.
                return m_GreenColorStr + "超车增加氮气 " + ((int)TargetValue).ToString();
            default:
                return string.Empty;
        }
    }

    object OnHandleShowGameHint(object pSender)
    {
        var Target = (StructShowGameHint)pSender;
        // Only hints with state 0 are queued, and only when they produce non-empty text.
        if (Target.m_HintState == 0)
        {
            string Info = GetEventInfo(Target.m_HintType, Target.m_Value);
            if (Info != string.Empty)
                mCacheList.Add(Info);
        }
        return null;
    }

    private List<UIMainGameHintControl_OverTake> m_HintLabelList = new List<UIMainGameHintControl_OverTake>();
    private List<UIMainGameHintControl_OverTake> m_FreeLabelList = new List<UIMainGameHintControl_OverTake>();

    private UIMainGameHintControl_OverTake ShowLabel()
    {
        // The label comes from the front of the free list. It is moved to the active list, and an
        // appended label becomes the last entry, the one placed at the origin below.
        UIMainGameHintControl_OverTake Result = GetLabelWithType();

        if (m_FreeLabelList.Contains(Result))
        {
            m_FreeLabelList.Remove(Result);
        }

        if (!m_HintLabelList.Contains(Result))
        {
            m_HintLabelList.Add(Result);
        }

        Result.gameObject.SetActive(true);

        m_HintLabelList[m_HintLabelList.Count - 1].transform.localPosition = Vector3.zero;

		return Result;
    }

    public void HideLabel(UIMainGameHintControl_OverTake Target)
    {
        Target.gameObject.SetActive(false);

        if (!m_FreeLabelList.Contains(Target))
        {
            m_FreeLabelList.Add(Target);
        }

        if (m_HintLabelList.Contains(Target))
        {
            m_HintLabelList.Remove(Target);
        }
    }

    private void UpdateGrid()
    {
        for (int i = 0; i < m_HintLabelList.Count; ++i)
        {
            // Stacks the labels upward from index 0. For example, three labels with a spacing of
            // 120 sit at 240, 120 and 0, so the oldest is on top.
            Vector3 CalcPos = new Vector3(0,m_LabelSpace * (m_HintLabelList.Count-1-i),0);
            // Takes off the first child's local offset, so that the child, not the root, lands on
            // the slot.
            m_HintLabelList[i].transform.localPosition = CalcPos - m_HintLabelList[i].transform.GetChild(0).localPosition;
        }
    }

    private UIMainGameHintControl_OverTake GetLabelWithType()
    {
        return GetFreeLabel();
    }

    UIMainGameHintControl_OverTake GetFreeLabel()
    {
        if (m_FreeLabelList.Count > 0)
        {
            // Hands back the pooled label without removing it; the caller moves it between the
            // lists.
            return m_FreeLabelList[0];
        }
        else
        {
            UIMainGameHintControl_OverTake Result = (GameObject.Instantiate(m_HintLabelPrefab) as GameObject).GetComponent<UIMainGameHintControl_OverTake>() as UIMainGameHintControl_OverTake;
            // New instances go under m_InitHintPos and join the free list, so they are handled
            // like pooled labels.
            OtherTool.FixTransformParent(m_InitHintPos, Result.transform);
            m_FreeLabelList.Add(Result);
            return m_FreeLabelList[0];
        }
    }

    /// <summary>
    /// Starts below zero so that the first queued hint shows right away.
    /// </summary>
    float mUpdateTimer = -1.0f;

    void Update()
    {
        UpdateHint();
    }

    void UpdateHint()
    {
        mUpdateTimer -= Time.deltaTime;
        if (mCacheList.Count > 0 && mUpdateTimer < 0.0f)
        {
            // The 0.15-second throttle spreads out hints that arrive together; each later one
            // waits in the queue in first-in order.
            mUpdateTimer = 0.15f;
            UIMainGameHintControl_OverTake TempLabel = ShowLabel();
            TempLabel.InitWithHintType(this, mMainGame.mNo2Pos.position);
            TempLabel.GetComponentInChildren<UILabel>().text = mCacheList[0];
            
            mCacheList.RemoveAt(0);
        }
    }

    List<string> mCacheList = new List<string>();
}
