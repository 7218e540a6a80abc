/*
 * Shows the grand-prix stage pages for the car class chosen on the previous screen and opens the
 * race start screen when a stage is picked. ShowUI must run before Start: it stores the RaceInfo
 * and maps its car quality to a level. Start then loads the configured and server stage lists for
 * that level and builds the pages. Each global-instance reply for this competition rebuilds the
 * pages from a refreshed server list. The stage handlers and the return handler hand the same
 * RaceInfo on to the next screen.
 */
using System.Collections.Generic;
using UnityEngine;
using zenvodor.app.scene;

public class UIDailyRewradLevelInterface : UIRaceBase
{
    public GameObject m_ShowPagePanel;
    public UILabel raceNameLabel;
    public UILabel getRewardTime; //刷新时间
    public GameObject scrollView;
    public int centerOnIndex;
    uint nextID;
    int gridCount;

    UICenterOnChild centerScript;

    ShowCurrentPagePointsControl showPageScript;

    public Object gridPrefab;
    public Object itemPrefab;//新
    public Object item_AlphaPrefab;//新

    int currentPage;
    RaceInfo raceInfo;
    uint level;
    List<ClientCompetitionEle> m_ServerRewardInfo;

    public GameObject PagePrefab;
    public UIGrid InitPos;
    public UICareerMapPathManager mPath;

    /// <summary>
    /// Number of server stage entries grouped onto one page.
    /// </summary>
    int m_ColumnLimit = 6;

    List<UIGrid> uiGrids = new List<UIGrid>();
    void OnEnable()
    {
        RegistListen(GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_INSTANCE, OnHandleUpdateInstance);

    }

    void OnDisable()
    {
        UnRegistListen(GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_INSTANCE, OnHandleUpdateInstance);

    }
    void Start()
    {
        LogManager.Log("当前等级ID：" + level);

        m_LevelData = DataConfigLevel.Singleton().GetTargetRaceInfo(CompetitionType.CHAPTER_REWARD, level);
        m_ServerRewardInfo = m_UserInstance.GetTargetCompitionList(CompetitionType.CHAPTER_REWARD, level);
        InitScrollViewItem();
        SetTitle("赛事");
        raceNameLabel.text = "大奖赛";

        LogManager.Log("currentPage:" + centerOnIndex);

    }

    void Update()
    {
    }

    /// <summary>
    /// A null sender is ignored, which leaves raceInfo and level as they were.
    /// </summary>
    public override void ShowUI(object pSender)
    {
        if (pSender != null)
        {
            raceInfo = pSender as RaceInfo;
            GetSubStationID();
        }
    }

    /// <summary>
    /// Quality values 1 to 4 become levels 1 to 4; any other value leaves level unchanged, so it
    /// stays 0 if no earlier call set it.
    /// </summary>
    uint GetSubStationID()
    {
        switch (raceInfo.carQuality)
        {
            case 1: level = 1;
                break;
            case 2: level = 2;
                break;
            case 3: level = 3;
                break;
            case 4: level = 4;
                break;
            default:
                break;
        }
        return level;
    }

    object OnHandleUpdateInstance(object pSender)
    {
        zenvodor.protocol.ss2c.RepGlobalInstanceList globalInstance = (zenvodor.protocol.ss2c.RepGlobalInstanceList)pSender;
        // Only finished replies for this competition type trigger a rebuild; every other reply is
        // dropped.
        if (globalInstance.competition_type != CompetitionType.CHAPTER_REWARD
            || globalInstance.is_finish != 1)
            return null;

        LogManager.Log("更新大奖赛关卡数据！");
        m_ServerRewardInfo = m_UserInstance.GetTargetCompitionList(CompetitionType.CHAPTER_REWARD, level);
        gridCount = 0;
        InitScrollViewItem();
        if (showPageScript != null)
            showPageScript.PageCount = gridCount;
        if (centerScript != null)
        {
            // Recenters after the rebuild, then restores the selection to the page that was
            // current before it.
            centerScript.Recenter();
            centerScript.mSelectIndex = currentPage;
        }

        return null;
    }


    void OnCenterChanged(GameObject centerObj)
    {
        // Page objects are named with their index in InitScrollViewItem, so the name parses back
        // to a page number.
        currentPage = System.Convert.ToInt32(centerObj.name);
        showPageScript.CurrentPage = currentPage;
        centerScript.mSelectIndex = currentPage;
    }

    void ChangePage(int m_Page)
    {
        currentPage = m_Page;
        centerScript.CenterOn(scrollView.transform.FindChild(currentPage.ToString()));
    }

    void InitScrollViewItem()
    {
        // With no configured level data the existing pages stay and nothing is rebuilt.
        if (m_LevelData.Count == 0)
        {
            Debug.LogError("Waring:NO Level Data!");
            return;
        }
        // Walks the children backwards so each index stays valid while earlier children are
        // destroyed.
        for (int i = InitPos.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(InitPos.transform.GetChild(i).gameObject);
        }
        LogManager.Log("m_LevelData:" + m_LevelData.Count);

        List<LevelDataInfo> infos = new List<LevelDataInfo>();
        for (int i = 0; i < m_ServerRewardInfo.Count; i++)
        {
            infos.Add(DataConfigLevel.Singleton().GetLevelInfoByID(m_ServerRewardInfo[i].scene_id));
            // A page is built only once 6 entries have been collected, so a final group of fewer
            // than 6 entries gets no page.
            if ((i + 1) % m_ColumnLimit == 0)
            {
                GameObject tempPageObj = Instantiate(PagePrefab) as GameObject;
                UIGreatMapPageManager page = tempPageObj.GetComponent<UIGreatMapPageManager>();
                OtherTool.FixTransformParent(InitPos.transform, page.transform);
                // Names the page with its zero-based index: i = 5 gives "0" and i = 11 gives "1".
                page.name = (i / m_ColumnLimit).ToString();
                // Page number plus 6 for levels above 2, so i = 5 at level 3 passes 1 + 6 = 7.
                page.InitLevelWithInfoList((i + 1) / 6 + (GetSubStationID() > 2 ? 6 : 0), infos, this, GetSubStationID(), mPath);
                infos.Clear();
            }
        }
    }

    void RegistNewButtonEven(GameObject arg)
    {
        UIEventListener.Get(arg).onClick = LevelButtonOnClick;
    }

    void LevelButtonOnClick(GameObject level)
    {
        // The button's name is read as a scene id, and that id has to appear in the server list
        // for the lookup below to find an entry.
        uint id = System.Convert.ToUInt32(level.name);
        LogManager.Log("大奖赛分站ID：" + id);

        raceInfo.param = (int)m_ServerRewardInfo.Find(p => p.scene_id == id).id;

        ShowUIInfo temInfo = new ShowUIInfo();
        temInfo.UIName = "UIDailyRwardRacingStartInterface";
        temInfo.pSender = raceInfo;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, temInfo);
    }

    public void CliclLevel(uint LevelID)
    {
        raceInfo.param = (int)m_ServerRewardInfo.Find(p => p.scene_id == LevelID).id;
        ShowUIInfo temInfo = new ShowUIInfo();
        temInfo.UIName = "UIDailyRwardRacingStartInterface";
        temInfo.pSender = raceInfo;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, temInfo);
    }

    void OnClickReturn()
    {
        // Hides this screen first, then shows car selection with the same RaceInfo.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIDailyRewardLevelInterface");
        ShowUIInfo temInfo = new ShowUIInfo();
        temInfo.UIName = "UIDailyRewardCarSelection";
        temInfo.pSender = raceInfo;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, temInfo);
    }
}
