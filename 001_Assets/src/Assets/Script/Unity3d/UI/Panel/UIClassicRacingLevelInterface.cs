/*
 * Shows the stage map for one classic race and the player's score in it. ShowUI takes the race
 * record, loads the race's level list and the server's per-level results, sums the score into the
 * total label, rebuilds the map page and picks the next reward text. Start reads the race name
 * from that record, so ShowUI must run before Start. OnHandleUpdateInstance repeats the result
 * lookup and rebuild when a finished classic-race result list arrives, and the reward button opens
 * the reward panel for the same race.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using zenvodor.protocol;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.scene;

public class UIClassicRacingLevelInterface : UIRaceBase
{
    public UILabel raceNameLabel;
    public UILabel totalScoreLabel;
    public UILabel rewardLabel;
    public GameObject getRewardButton;

    public UIGrid uiGrid;
    public GameObject scrollView;
    public int centerOnIndex;
    uint nextID = 0;
    int gridCount = 0;
    UICenterOnChild centerScript;
    public UnityEngine.Object gridPrefab;
    public UnityEngine.Object itemPrefab;
    public UICareerMapPathManager m_PathControl;
    private int currentPage = 0;
    private int m_ColumnLimit = 6;
    private uint myTotalScore = 0;
    private RaceDataInfo currentRaceData;
    List<ClientCompetitionEle> m_ServerInfo;

    protected override void Awake()
    {

        base.Awake();
    }

    void OnEnable()
    {


    }


    void OnDisable()
    {

    }


    void Start()
    {
        LogManager.Log("当前赛事：" + currentRaceData.Name);
        UIEventListener.Get(getRewardButton).onClick = OpenGetRewardButton;
        SetTitle(currentRaceData.Name);

    }

    void Update()
    {

    }

    public override  void ShowUI(object pSender)
    {
        // A sender that is not a RaceDataInfo leaves the previously shown race in place, and the
        // lookups below reuse it.
        if (null != pSender && pSender is RaceDataInfo)
        {
            currentRaceData = pSender as RaceDataInfo;
        }
        m_LevelData = DataConfigLevel.Singleton().GetTargetRaceInfo(CompetitionType.CT_CLASSICAL, currentRaceData.RaceType);
        m_ServerInfo = m_UserInstance.GetTargetCompitionList(CompetitionType.CT_CLASSICAL, currentRaceData.RaceType);
        myTotalScore = GetTotalScore();
        totalScoreLabel.text = myTotalScore.ToString()+"/36";
        
        raceNameLabel.text = currentRaceData.Name;

        InitScrollViewItem();
        uint nextRank = 0;
        uint rewardNum = 0;
        // The config returns the reward for the next threshold above the score and sets nextRank
        // to that threshold. Both values appear in the text only while the score is below 36.
        rewardNum = DataConfigRank.Singleton().GetNextRewardByScore(CompetitionType.CT_CLASSICAL, currentRaceData.RaceType, myTotalScore, out nextRank);
        if (myTotalScore == 36)
        {
            rewardLabel.text = "[eceba8]你的总积分已经达到36分，可以去领奖了！[-]";
        }
        else
        {
            rewardLabel.text = "当总积分达到  " + nextRank.ToString() + "，可获得奖金  " + rewardNum.ToString();
        }
    }

    void OpenGetRewardButton(GameObject arg)
    {
        ShowUIInfo showUIInfo = new ShowUIInfo();
        showUIInfo.UIName = "UIClassicGetReward";
        showUIInfo.pSender = currentRaceData;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
    }


    object OnHandleUpdateInstance(object pSender)
    {
        RepGlobalInstanceList dataInfo = (RepGlobalInstanceList)pSender;
        // Only classic-race batches marked finished trigger a refresh. Partial batches and other
        // competitions return without changes.
        if (dataInfo.competition_type != CompetitionType.CT_CLASSICAL || dataInfo.is_finish != 1)
        {
            return null;
        }
        LogManager.Log("更新大奖赛关卡数据！");
        m_ServerInfo = m_UserInstance.GetTargetCompitionList(CompetitionType.CT_CLASSICAL, currentRaceData.RaceType);
        gridCount = 0;
        InitScrollViewItem();
        return null;
    }

    /// <summary>
    /// The score is summed over the configured levels, so server entries whose scene id is not in
    /// m_LevelData are ignored. Example: levels 101, 102 and 103, with server entries 101 (param_2
    /// 3) and 103 (param_2 2), give 5.
    /// </summary>
    private uint GetTotalScore()
    {
        if(null == m_ServerInfo || m_ServerInfo.Count == 0)
        {
            return 0;
        }
        uint totalScore = 0;
        for (int i = 0; i < m_LevelData.Count; i++)
        {
            ClientCompetitionEle search = m_ServerInfo.Find(p => (p.scene_id == m_LevelData[i].ID));
            if (null != search)
            {
                totalScore += search.param_2;
            }
        }

        return totalScore;
    }

    void InitScrollViewItem()
    {
        if (m_LevelData.Count == 0)
        {
            Debug.LogError("Waring:NO Level Data!");
            return;
        }
        // Children are destroyed from the last index down so that each removal does not shift the
        // indices still to visit.
        for (int i = uiGrid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.DestroyImmediate(uiGrid.transform.GetChild(i).gameObject);
        }
        LogManager.Log("m_LevelData:" + m_LevelData.Count);
        uint sceneId = 0;
        // The last played stage is used only when it belongs to this race. It is cleared after
        // reading so a later rebuild does not reuse it; otherwise sceneId stays 0.
        if ((null != m_UserInstance.playedClassicEleInfo) && (m_UserInstance.playedClassicEleInfo.id == currentRaceData.RaceType))
        {
            sceneId = m_UserInstance.playedClassicEleInfo.scene_id;
            m_UserInstance.playedClassicEleInfo = null;
        }
        GameObject mapPage = CreateNewItem(gridPrefab, currentRaceData.RaceType, uiGrid.transform, Vector3.zero, Vector3.zero);
        mapPage.GetComponent<UIClassicalMapPageManager>().InitLevelWithInfoList(currentRaceData.RaceType, m_PathControl, sceneId);
    }


    void RegistNewButtonEven(GameObject arg)
    {
        UIEventListener.Get(arg).onClick = LevelButtonOnClick;
    }

    void LevelButtonOnClick(GameObject level)
    {
        // The level button's GameObject name must be the numeric stage id, because
        // Convert.ToUInt32 throws on a non-numeric name.
        uint id = Convert.ToUInt32(level.name);
        LogManager.Log("大奖赛分站ID：" + id);
        ShowUIInfo showUIInfo = new ShowUIInfo();
        showUIInfo.UIName = "UIClassicRacingStartInterface";
        showUIInfo.pSender = id;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
    }
    void OnClickReturn()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIClassicRacingLevelInterface");
    }
}
