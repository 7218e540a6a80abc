/*
 * Builds the career map screen, with one NGUI grid page for every six race levels (rounded up). It
 * centers on the page that holds the newest unlocked level or the last playable one, and fills a
 * page with level nodes only when that page is centered. Start reads the star total, pass records
 * and level list, then creates empty pages and picks the page to open. It wires the
 * ShowCurrentPagePointsControl and the UICenterOnChild script, then clears the user's unlock and
 * played info. Every page change goes through OnCenterChanged, which fills the page and refreshes
 * the labels. Other helpers judge whether a level is open, check car or driver requirements, and
 * route to upgrade screens.
 */
using System;
using System.Collections.Generic;
using zenvodor.app.scene;
using zenvodor.app.unit;
using UnityEngine;

public class UICareerMapInterface : UIRaceBase
{
    public GameObject itemPrefab;
	public GameObject bgPrefab;
    public GameObject m_ShowPagePanel;
    public UILabel chapterLabel;
    public UILabel m_StarCount;
    public GameObject mask;
    public UIGrid uiGrid;

    public GameObject scrollView;
    public int centerOnIndex;

    public GameObject nextButton;

    /// <summary>
    /// Page roots in chapter order, one per grid cell. A page's index is also its GameObject name,
    /// and OnCenterChanged parses it back with Convert.ToInt32.
    /// </summary>
    private List<GameObject> chapters = new List<GameObject>();
	private UICenterOnChild centerScript;
    private ShowCurrentPagePointsControl showPageScript;
    private uint nextID;
    /// <summary>
    /// -1 means no pending unlock. Start sets it only when the user's first unlock entry matches a
    /// race level.
    /// </summary>
    private int currentUnlockID = -1;
    /// <summary>
    /// Page count, set by AddAllEmptyChapter as ceil(m_LevelData.Count / 6). For example, 13 levels
    /// give 3 pages.
    /// </summary>
    private int chapterCount;
    /// <summary>
    /// The user's career pass records. They are matched to levels by pass_info.instance_id equal to
    /// the level ID.
    /// </summary>
    private List<CarrerClientEle> passInfo;
    private int StarCount;
    private int chapterIndex;
    /// <summary>
    /// Zero-based page index. A level's SubType is its one-based chapter, so a level with SubType 3
    /// lives on page 2.
    /// </summary>
    private int currentPage = 0;
    /// <summary>
    /// Level ID treated as the player's last reached level. It is the pending unlock ID minus one,
    /// or else the result of GetLastCanPlayLevel.
    /// </summary>
    private int currentLastLevelID;

    private GameObject currentTip;
    public UICareerMapPathManager m_PathManager;
    public UICareerLevelPlayersInfo m_PlayersInfoControl;
    protected override  void Awake()
    {
        base.Awake();
    }
    
    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    void Start()
    {
        // The title falls back to a fixed string when no race config is found for index 0.
        var currentRace = DataConfigRace.Singleton().GetTargetRace(0,MainType.None);
        if (currentRace != null)
        {
            SetTitle(currentRace.Name);
        }
        else
        {
            SetTitle("生涯赛");
        }

        // Scales the grid cell width by scale_x before any page is created, so that Reposition
        // lays the pages out at the scaled spacing.
        uiGrid.cellWidth = scale_x*uiGrid.cellWidth;
        StarCount = (int)m_UserInstance.GetTotalStar();
        passInfo = m_UserInstance.CarrerList;
        m_LevelData =	DataConfigLevel.Singleton().GetTargetRaceInfo(CompetitionType.Competition_Race, 0);
        // Pages must exist before chapters[centerOnIndex] is indexed further down. At this point
        // they are empty and get filled lazily by InitTargetChapter.
        AddAllEmptyChapter();
        var unLockLevel = m_UserInstance.unLockCareerInfo;
        // A pending unlock counts only if its first entry is one of the race levels. Otherwise the
        // position comes from scanning the pass records.
        if (unLockLevel.Count> 0&& m_LevelData.Exists(
            p=>p.ID==unLockLevel[0].ID))
        {
            currentUnlockID = (int) unLockLevel[0].ID;
            currentLastLevelID = currentUnlockID - 1;
            
        }
        else
        {
            // GetLastCanPlayLevel reads StarCount and passInfo, so both must already be set, as
            // they are above.
            currentLastLevelID = (int) GetLastCanPlayLevel();
        }
            LogManager.Log("currentLastLevelID:"+currentLastLevelID+" currentUnlockID:"+currentUnlockID);
        // Takes the larger of the two IDs, so a pending unlock (ID n, last level n-1) opens on the
        // unlocked level's page. Find requires that ID to be present in m_LevelData. For example,
        // a level with SubType 2 gives page 1.
        currentPage = (int)m_LevelData.Find(p => p.ID == Math.Max(currentUnlockID, currentLastLevelID)).SubType - 1;
        centerOnIndex = currentPage;
        showPageScript = m_ShowPagePanel.GetComponent<ShowCurrentPagePointsControl>();
        showPageScript.canClick = true;
        showPageScript.PageCount = chapterCount;
        showPageScript.ShowSwitchButton = true;
        showPageScript.CurrentPage = currentPage;
        // Page-dot clicks route through ChangePage, which only recenters the grid. Label and
        // content updates then arrive through OnCenterChanged.
        showPageScript.ChangePage = ChangePage;
		centerScript = uiGrid.GetComponent<UICenterOnChild> ();
        centerScript.OnCenterChanged += OnCenterChanged;
        // Recenter happens before CenterOn so that the grid starts at the chosen page.
        // mSelectIndex is then kept in step with that page.
        centerScript.Recenter();
		centerScript.CenterOn(chapters[centerOnIndex].transform);
		centerScript.mSelectIndex = centerOnIndex;
		// Runs only after currentUnlockID and currentLastLevelID have been read from this data.
		m_UserInstance.ClearLevelUnLockInfo();
        m_UserInstance.ClearCareerPlayedInfo();
        InitButtonMessage(uiGrid.transform);
        UIEventListener.Get(nextButton).onClick = SwitchToNextPage;
        // needUpdateGuide stays false for the first half second. Any center change raised while
        // the screen settles therefore cannot advance the guide.
        Invoke("setNeedUpdateGuideTrue", 0.5f);
    }

    private bool needUpdateGuide;
    void setNeedUpdateGuideTrue()
    {
        needUpdateGuide = true;
    }
    

	void Update () 
    {
	    
	}

    public override void ShowUI(object pSender)
    {
        // A non-null sender must be a boxed int, because the cast throws for any other type.
        if (pSender != null) chapterIndex = (int) pSender;
    }

    /// <summary>
    /// Shared handler for every recentering, whether it comes from a swipe, the next button or a
    /// page dot.
    /// </summary>
    private void OnCenterChanged(GameObject centerObj)
    {
        // Advances the guide only after the start delay, only on a real page change, and only when
        // the active guide step belongs to this screen's GameObject name.
        if (needUpdateGuide && currentPage != Convert.ToInt32(centerObj.name) && UIGuideManager.Singleton().getCurGuideInfo() != null && UIGuideManager.Singleton().getCurGuideInfo().screenId == name)
        {
            UIGuideManager.Singleton().updateGuide();
        }
        currentPage = Convert.ToInt32(centerObj.name);
        // Fills the newly centered page with its levels before the labels are refreshed.
        InitTargetChapter(currentPage);
        showPageScript.CurrentPage = currentPage;
        centerScript.mSelectIndex = currentPage;
        chapterLabel.text = "第" + (currentPage + 1) + "章";
        // This local shadows the chapterCount field and means chapters fully covered by stars, at
        // 30 stars each.
        var chapterCount = StarCount/30;
        var targetStar = 0;
        // For example, with 75 stars there are 2 full chapters, so pages 0 and 1 show 30/30. Page
        // 2 shows 75 % 30 = 15, giving 15/30, and any later page shows 0/30.
        if (currentPage + 1 <= chapterCount)
        {
            targetStar = 30;
        }
        else if (currentPage + 1 == chapterCount + 1)
        {
            targetStar = StarCount%30;
        }
        m_StarCount.text = string.Empty + targetStar + "/30";
    }

    private void SwitchToNextPage(GameObject arg)
    {
        currentPage++;
        // Wraps around. With 3 pages, pressing next on page 2 moves to page 0.
        if (currentPage > chapters.Count - 1) currentPage = 0;
        ChangePage(currentPage);
    }

    private void ChangePage(int m_Page)
    {
        currentPage = m_Page;
        // Only recenters. The label, dots and page content then update through OnCenterChanged.
        centerScript.CenterOn(chapters[currentPage].transform);
    }

    private void AddAllEmptyChapter()
    {
        chapterCount = Mathf.CeilToInt(m_LevelData.Count/6f);

        for (int i = 0; i < chapterCount; i++)
        {
            // CreateNewItem names each page after i, which is what OnCenterChanged later parses as
            // the page index.
            var newGrid = CreateNewItem(bgPrefab,(uint)i, uiGrid.transform);
            chapters.Add(newGrid);
        }
        // Lays out the new pages once, using the scaled cell width.
        uiGrid.Reposition();
    }

    private void InitTargetChapter(int chapterID)
    {
        // Handles only the single page chapterID.
        for (int i = chapterID; i <= chapterID; i++)
        {
            var currentGrid = chapters[i];
            // A page with more than four children is skipped, so content is added only the first
            // time it is centered.
            if (currentGrid.transform.childCount >4)
            {
                continue;
            }
            // Chapters are one-based here, so page i shows the levels whose SubType is i + 1.
            var levelList = GetLevelByChapterID((uint)(i + 1));
            var ppp = currentGrid.GetComponent<UICareerMapPageManager>();
            // Passes the played level's instance ID, or 0 when nothing was just played, along with
            // the last-reached and unlock IDs and ShowMask as a callback.
            ppp.InitLevelWithInfoList((uint)(i + 1), m_PlayersInfoControl, m_PathManager,
                DataUserManager.Singleton().GetUserInstance().playedEleInfo == null? 0 : (int)DataUserManager.Singleton().GetUserInstance().playedEleInfo.pass_info.instance_id, currentLastLevelID, currentUnlockID, ShowMask);
        }
    }

    /// <summary>
    /// Callback for the page manager. pSender must be a boxed bool, and the method turns the
    /// blocking mask on or off to match it.
    /// </summary>
    private object ShowMask(object pSender)
    {
        var showMask = (bool) pSender;
        if (showMask)
        {
            mask.SetActive(true);
        }
        else
        {
            mask.SetActive(false);
        }
        LogManager.Log("ShowMask：" + showMask);
        return null;
    }

    /// <summary>
    /// Creates every page and fills all of their levels right away, instead of filling one page at
    /// a time as OnCenterChanged does.
    /// </summary>
    private void AddAllChapter()
    {
        chapterCount = Mathf.CeilToInt(m_LevelData.Count / 6f);
        LogManager.Log("gridCount：" + chapterCount);
        for (int i = 0; i < chapterCount; i++)
        {
            var newGrid = CreateNewItem(bgPrefab, (uint)i, uiGrid.transform);
            var levelList = GetLevelByChapterID((uint)(i + 1));
			LogManager.Log("currentLastLevelID:" + currentLastLevelID + " currentUnlockID:" + currentUnlockID);
            var ppp = newGrid.GetComponent<UICareerMapPageManager>();
            ppp.InitLevelWithInfoList((uint)(i + 1), m_PlayersInfoControl, m_PathManager,
            DataUserManager.Singleton().GetUserInstance().playedEleInfo == null? 0 : (int)DataUserManager.Singleton().GetUserInstance().playedEleInfo.pass_info.instance_id, currentLastLevelID, currentUnlockID, ShowMask);
            chapters.Add(newGrid);
        }
        uiGrid.Reposition();
    }

    /// <summary>
    /// Walks the levels in order and remembers the latest one that has a pass record. It stops at
    /// the first level without a record. That level is returned only if it is not the first level,
    /// its Unlock_Stars is within StarCount, and the preceding passed level earned at least
    /// FrontStarOpen stars. In every other case it returns the latest passed level, or the first
    /// level if none was passed. The last level's ID is returned only when every level has been
    /// passed.
    /// </summary>
    private uint GetLastCanPlayLevel()
    {
        CarrerClientEle targetLevel = null;
        LevelDataInfo targetLevelInfo = null;
        for (int i = 0; i < m_LevelData.Count; i++)
        {
            // Linear search of the pass records for each level.
            var result = passInfo.Find(p => p.pass_info.instance_id == m_LevelData[i].ID);
            if (result != null)
            {
                targetLevel = result;
                targetLevelInfo = m_LevelData[i];
                continue;
            }
            if (i != 0 
                && (long)m_LevelData[i].Unlock_Stars <= StarCount)
            {
                if (targetLevel != null
                && targetLevel.pass_info.star >= DataConfigGame.FrontStarOpen)
                {
                    return m_LevelData[i].ID;
                }
                {
                    return targetLevelInfo == null ? m_LevelData[0].ID : targetLevelInfo.ID;
                }
            }
            return targetLevelInfo == null ? m_LevelData[0].ID : targetLevelInfo.ID;

        }
        return m_LevelData[m_LevelData.Count - 1].ID;
    }

    /// <summary>
    /// Returns levels in their m_LevelData order whose one-based SubType equals chapterID. The list
    /// is empty if the chapter has no levels.
    /// </summary>
    private List<LevelDataInfo> GetLevelByChapterID(uint chapterID)
    {
        var targetLevel = new List<LevelDataInfo>();
        for (int i = 0; i < m_LevelData.Count; i++)
        {
            if (m_LevelData[i].SubType == chapterID)
            {
                targetLevel.Add(m_LevelData[i]);
            }
        }
        return targetLevel;
    }

    /// <summary>
    /// Returns a zero-based page. It tries, in turn, the page of the first pending unlock, then the
    /// page of the just-played level, then the first star-affordable level with no record or a
    /// record at or below FrontStarOpen, and finally 0.
    /// </summary>
    private int GetLastUnlockChapter()
    {

        var unlockLevelInfo = m_UserInstance.unLockCareerInfo;
        // 0 stands for nothing just played.
        var currentInstanceID = (uint)(m_UserInstance.playedEleInfo == null? 0:m_UserInstance.playedEleInfo.pass_info.instance_id);
        if (unlockLevelInfo.Count != 0)
        {
            for (int i = 0; i < m_LevelData.Count; i++)
            {
                // If the unlock ID isn't found, the search falls through to the star-based scan
                // below rather than to the played-level check.
                if (m_LevelData[i].ID == unlockLevelInfo[0].ID)
                {
                    return (int)(m_LevelData[i].SubType - 1);
                }
            }
        }
        else
        {
            for (int i = 0; i < m_LevelData.Count; i++)
            {
                if (m_LevelData[i].ID == currentInstanceID)
                {
                    return (int)(m_LevelData[i].SubType - 1);
                }
            }
        }
        for (int i = 0; i < m_LevelData.Count; i++)
        {
            if ((long)m_LevelData[i].Unlock_Stars <= StarCount)
            {
                if (passInfo.Exists(
                    p => p.pass_info.instance_id == m_LevelData[i].ID)
                    ?
                    passInfo.Find(
                        p => p.pass_info.instance_id == m_LevelData[i].ID)
                        .pass_info.star <= DataConfigGame.FrontStarOpen
                    :
                    true)
                {
                    return (int)(m_LevelData[i].SubType - 1);
                }
            }
        }
        return 0;
    }


    /// <summary>
    /// Places one node for each level on its chapter page and sets each node's open state. It draws
    /// the path from the previous node, animated for newly unlocked levels, and moves the page's
    /// Tip child above the level to focus.
    /// </summary>
    private void InitLevelItem()
    {
        if (m_LevelData.Count == 0)
        {
            Debug.LogError("Waring:NO Level Data!");
            return;
        }
        LogManager.Log("m_LevelData:" + m_LevelData.Count);

        var firstItem = m_LevelData[0];
        GameObject defaultTarget = null;
        GameObject itemObject;
        var currentPlayedInfo = m_UserInstance.playedEleInfo;
        for (int i = 0; i < m_LevelData.Count; i++)
        {
            // Nodes are named by level ID and positioned at the configured level position. A
            // level's SubType must be within 1..chapters.Count.
            itemObject = CreateNewItem(itemPrefab, m_LevelData[i].ID, chapters[(int)(m_LevelData[i].SubType - 1)].transform, Vector3.one, m_LevelData[i].position);
            CarrerClientEle tmpEle = null;
            var currentLevelState = IsLevelOpen(m_LevelData[i], out tmpEle);
            var levelCtrl = itemObject.GetComponent<UIShowMapNodeInfo>();
            levelCtrl.ShowCurrentRaceInfo(m_LevelData[i],
                tmpEle, StarCount, currentLevelState);
            // With nothing just played, the focus ends on the last open level found. Otherwise it
            // goes to the level that was just played.
            if (currentLevelState && m_UserInstance.playedEleInfo == null)
            {
                firstItem = m_LevelData[i];
                defaultTarget = chapters[(int)(m_LevelData[i].SubType - 1)];
                centerOnIndex = (int)(m_LevelData[i].SubType - 1);
            }
            else if (m_UserInstance.playedEleInfo != null
                && currentPlayedInfo.pass_info.instance_id == m_LevelData[i].ID)
            {
                firstItem = m_LevelData[i];
                defaultTarget = chapters[(int)(m_LevelData[i].SubType - 1)];
                centerOnIndex = (int)(m_LevelData[i].SubType - 1);
            }

            // The path animation reads entry i - 1. Levels whose ExType modulo 6 equals 1 get no
            // path from the previous node.
            if (DataUserManager.Singleton().GetUserInstance().IsNewLevel(m_LevelData[i].ID) && m_LevelData[i].ExType%6 != 1)
            {
                LogManager.Log("DDDDDDDD");
                m_PathManager.StartPathAni(m_LevelData[i - 1].position, m_LevelData[i].position, i,
                    levelCtrl.UnLockLevelCallBack, itemObject.transform);
            }
            else
            {
                if (currentLevelState && i > 0 && m_LevelData[i].ExType % 6 != 1)
                {
                    m_PathManager.SetPath(m_LevelData[i - 1].position, m_LevelData[i].position, i, itemObject.transform);
                }
            }
        }

        currentTip = OtherTool.GetChildWithName("Tip", defaultTarget.transform).gameObject;
        currentTip.SetActive(true);
        // Places the tip 190 units above the focused level's position, on the page chosen as
        // defaultTarget.
        currentTip.transform.localPosition = new Vector3(firstItem.position.x, firstItem.position.y+190, firstItem.position.z);
    }

    /// <summary>
    /// A level is open if it has a pass record or is the first level. Otherwise it needs both the
    /// previous level's stars at or above FrontStarOpen and its Unlock_Stars within the total star
    /// count. ele returns the pass record, or null if there is none.
    /// </summary>
    private bool IsLevelOpen(LevelDataInfo level, out CarrerClientEle ele)
    {
        ele = passInfo.Find(p => p.pass_info.instance_id == level.ID);
        // IndexOf is needed to find the previous level, whose stars gate this one.
        int tIndex = m_LevelData.IndexOf(level);
        if (ele != null || tIndex == 0)//是否通关
        {
            return true;
        }
        else
        {
            int frontLevelStar = m_UserInstance.GetStarCountByID(m_LevelData[tIndex - 1].ID);
            if (frontLevelStar >= DataConfigGame.FrontStarOpen && (long)level.Unlock_Stars <= StarCount)//是否解锁
            {
                return true;
            }

        }
        return false;
    }

    private void OnClickReturn()
    {
        // Asks the UI system to hide this screen by name.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UICareerMapInterface");
    }

    /// <summary>
    /// Instantiates a prefab under parentTrans, on the parent's layer, and names it after itemID.
    /// Returns null if there is no prefab.
    /// </summary>
    private GameObject CreateNewItem(UnityEngine.Object itemPrefab, uint itemID, Transform parentTrans,
        Vector3 itemScale = default(Vector3), Vector3 itemPos = default(Vector3))
    {
        if (itemPrefab == null)
        {
            Debug.LogError("Waring:NO Item Prefab!");
            return null;
        }

        GameObject newItem = (GameObject)Instantiate(itemPrefab);
        newItem.transform.parent = parentTrans;
        NGUITools.SetLayer(newItem, parentTrans.gameObject.layer);
        // A zero position or scale becomes (1,1,1). Omitted arguments default to Vector3.zero, so
        // pages created without them sit at (1,1,1) with unit scale.
        newItem.transform.localPosition = (itemPos == Vector3.zero) ? Vector3.one : itemPos;
        newItem.transform.localScale = (itemScale == Vector3.zero) ? Vector3.one : itemScale;
        newItem.name = itemID.ToString();
        return newItem;
    }

    /// <summary>
    /// Maps requirement types 1 to 12 to a display name for the attribute. Any other type gives an
    /// empty string.
    /// </summary>
    private string GetRequireAttribute(uint requeireType)
    {
        string targetValue = string.Empty;
        switch (requeireType)
        {
            case 1:
                targetValue = "百公里加速时间";
                break;
            case 2:
                targetValue = "速度";
                break;
            case 3:
                targetValue = "HP";
                break;
            case 4:
                targetValue = "氮气加速度";
                break;
            case 5:
                targetValue = "极限速度";
                break;
            case 6:
                targetValue = "驾驶能力【反应】";
                break;
            case 7:
                targetValue = "驾驶能力【操控】";
                break;
            case 8:
                targetValue = "驾驶能力【漂移】";
                break;
            case 9:
                targetValue = "女郎";
                break;
            case 10:
                targetValue = "主件";
                break;
            case 11:
                targetValue = "配件";
                break;
            case 12:
                targetValue = "车辆";
                break;
            default:
                break;
        }
        return targetValue;
    }

    /// <summary>
    /// Picks a localized hint for each requirement type. Types 1, 2 and 5 share one key, and every
    /// type from 12 up, as well as 0, falls to the last key.
    /// </summary>
    private string GetIntroText(uint requeireType)
    {
        string targetValue = string.Empty;
        if (requeireType == 1 || requeireType == 2)
        {
            targetValue = Localization.Get("RACE_CAREER_REQ_0");
        }
        else if (requeireType == 3)
        {
            targetValue = Localization.Get("RACE_CAREER_REQ_1");
        }
        else if (requeireType == 4)
        {
            targetValue = Localization.Get("RACE_CAREER_REQ_2");
        }
        else if (requeireType == 5)
        {
            targetValue = Localization.Get("RACE_CAREER_REQ_0");
        }
        else if (requeireType == 6)
        {
            targetValue = Localization.Get("RACE_CAREER_REQ_3");
        }
        else if (requeireType == 7)
        {
            targetValue = Localization.Get("RACE_CAREER_REQ_4");
        }
        else if (requeireType == 8)
        {
            targetValue = Localization.Get("RACE_CAREER_REQ_5");
        }
        else if (requeireType == 9)
        {
            targetValue = Localization.Get("RACE_CAREER_REQ_6");
        }
        else if (requeireType == 10)
        {
            targetValue = Localization.Get("RACE_CAREER_REQ_7");
        }
        else if (requeireType == 11)
        {
            targetValue = Localization.Get("RACE_CAREER_REQ_8");
        }
        else
        {
            targetValue = Localization.Get("RACE_CAREER_REQ_9");
        }

        return targetValue;
    }

    /// <summary>
    /// Both branches return RACE_CAREER_REQ_UPDATE, so every type gets the same text.
    /// </summary>
    private string GetOperationText(uint requeireType)
    {
        string targetValue = string.Empty;
        if (requeireType == 9 || requeireType == 12)
        {
            targetValue = Localization.Get("RACE_CAREER_REQ_UPDATE");
        }
        else
        {
            targetValue = Localization.Get("RACE_CAREER_REQ_UPDATE");
        }
        return targetValue;
    }

    /// <summary>
    /// Opens the screen where a requirement can be raised. Types 1 to 5 and 11 open car upgrades in
    /// edit-only mode. Types 6 to 8 open the profile's ability tab, type 9 opens the girl screen,
    /// and anything else opens the main interface.
    /// </summary>
    private void SwitchToTargetInterfaceName(uint requeireType)
    {
        string interfaceName = string.Empty;
        if (requeireType >= 1 && requeireType <= 5 ||  requeireType == 11)
        {
            PartScreenParamInfo partScreenInfo = new PartScreenParamInfo();
            partScreenInfo.carInfo = m_CarPort.GetCurrentCar().m_CarParmmeter;
            partScreenInfo.selectType = (int)PARTS_VIEW_EDIT_STATU.EDIT_ONLY;
            // Type 11 sets no partPos, so partScreenInfo keeps its default value for it.
            if (requeireType == 1 || requeireType == 2 || requeireType == 5)
            {
                partScreenInfo.partPos = (int) CAR_UPDATE_CLASS.PART_FORMANCE;
            }
            else if (requeireType == 3)
            {
                partScreenInfo.partPos = (int) CAR_UPDATE_CLASS.PART_ENGING;
            }
            else if (requeireType == 4)
            {
                partScreenInfo.partPos = (int) CAR_UPDATE_CLASS.PART_TURBINE;
            }
            ShowUIInfo showUIInfo = new ShowUIInfo();
            showUIInfo.UIName = "UIUpdateCarInterface";
            showUIInfo.pSender = partScreenInfo;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
        }
        else if (requeireType >= 6 && requeireType <= 8)
        {
            interfaceName = "UIProfile";
            ShowUIInfo showUIInfo = new ShowUIInfo();
            showUIInfo.UIName = "UIProfile";
            showUIInfo.pSender = UIProfile.TAG_ABILITY;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
        }
        else if (requeireType == 9)
        {
            interfaceName = "UIGirl";
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, interfaceName);
        }
        else
        {
            interfaceName = "UIMainInterface";
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, interfaceName);
        }
        
    }

    /// <summary>
    /// Checks the current car or driver against one requirement. On a miss, currentValue holds the
    /// colored recommendation text. The text itself is built from currentLevelData's Require_Type
    /// and Require_Value, not from these parameters.
    /// </summary>
    private bool ReachRequireValue(uint requeireType, float requireValue, out string currentValue)
    {
        bool isReachValue = false;
        currentValue = string.Empty;
        GameCarParameter tempCar = m_CarPort.GetCurrentCar().m_CarParmmeter;

        switch (requeireType)
        {
            case 1:
                float timeToSpeed = tempCar.GetTimeWithSpeed(100);

                // Acceleration time is the one check where lower is better, so a time above
                // requireValue fails. For example, 6.5 s against 6.0 s fails, while 5.8 s passes.
                if (timeToSpeed > requireValue)
                {
                    isReachValue = false;
                    currentValue = "推荐[ffe052]" + GetRequireAttribute(currentLevelData.Require_Type) + "[-]低至[ffe052]"
                                + currentLevelData.Require_Value + "[-]秒\n" + GetIntroText(currentLevelData.Require_Type);
                }
                else
                {
                    isReachValue = true;
                }
                break;
            case 2:
                float carSpeed = tempCar.GetMaxSpeed();
                // For example, a maximum speed of 180 against a requireValue of 200 fails and
                // produces the Km/h recommendation.
                if (carSpeed < requireValue)
                {
                    isReachValue = false;
                    currentValue = "推荐[ffe052]" + GetRequireAttribute(currentLevelData.Require_Type) + "[-]达到[ffe052]"
                                + currentLevelData.Require_Value + "[-]Km/h\n" + GetIntroText(currentLevelData.Require_Type);
                }
                else
                {
                    isReachValue = true;
                }
                break;
            case 3:
                float currentHp = tempCar.GetMaxHP();
                if (currentHp < requireValue)
                {
                    isReachValue = false;
                    currentValue = "推荐[ffe052]" + GetRequireAttribute(currentLevelData.Require_Type) + "[-]达到[ffe052]"
                                + currentLevelData.Require_Value + "[-]\n" + GetIntroText(currentLevelData.Require_Type);
                }
                else
                {
                    isReachValue = true;
                }
                break;
            case 4:
                float no2SpeedUp = tempCar.GetNo2SpeedUp();

                if (no2SpeedUp < requireValue)
                {
                    isReachValue = false;
                    currentValue = "推荐[ffe052]" + GetRequireAttribute(currentLevelData.Require_Type) + "[-]达到[ffe052]"
                                + currentLevelData.Require_Value + "[-]Km/s\n" + GetIntroText(currentLevelData.Require_Type);
                }
                else
                {
                    isReachValue = true;
                }
                break;
            case 5:
                float no2MaxSpeed = tempCar.GetNo2MaxSpeed(1);

                if (no2MaxSpeed < requireValue)
                {
                    isReachValue = false;
                    currentValue = "推荐[ffe052]" + GetRequireAttribute(currentLevelData.Require_Type) + "[-]达到[ffe052]"
                                + currentLevelData.Require_Value + "[-]Km/h\n" + GetIntroText(currentLevelData.Require_Type);
                }
                else
                {
                    isReachValue = true;
                }
                break;
            case 6:
                // The driver skill levels for types 6 to 8 come from the user info, not from the
                // car.
                var currentReaction = DataUserManager.Singleton().GetUserInfo().reaction_level;
                if (currentReaction < requireValue)
                {
                    isReachValue = false;
                    currentValue = "推荐[ffe052]" + GetRequireAttribute(currentLevelData.Require_Type) + "[-]达到[ffe052]"
                                + currentLevelData.Require_Value + "[-]级" + 
                                "\n" + GetIntroText(currentLevelData.Require_Type);
                }
                else
                {
                    isReachValue = true;
                }
                break;
            case 7:
                var currentControl = DataUserManager.Singleton().GetUserInfo().control_level;
                if (currentControl < requireValue)
                {
                    isReachValue = false;
                    currentValue = "推荐[ffe052]" + GetRequireAttribute(currentLevelData.Require_Type) + "[-]达到[ffe052]"
                                + currentLevelData.Require_Value + "[-]级" + 
                                "\n" + GetIntroText(currentLevelData.Require_Type);
                }
                else
                {
                    isReachValue = true;
                }
                break;
            case 8:
                var currentDrift = DataUserManager.Singleton().GetUserInfo().drift_level;
                if (currentDrift < requireValue)
                {
                    isReachValue = false;
                    currentValue = "推荐[ffe052]" + GetRequireAttribute(currentLevelData.Require_Type) + "[-]达到[ffe052]"
                                + currentLevelData.Require_Value + "[-]级" + 
                                "\n" + GetIntroText(currentLevelData.Require_Type);
                }
                else
                {
                    isReachValue = true;
                }
                break;
            case 9:
                // Passes only if the girl with ID requireValue is owned, meaning GetGirlInfo
                // returns non-null. The missing girl's name comes from the model config.
                if (DataUserManager.Singleton().GetGirlDataManager().GetGirlInfo((uint)requireValue) == null)
                {
                    isReachValue = false;
                    var girlName = DataConfigModel.Singleton().GetModelConfigInfo((uint)requireValue).Name;
                    currentValue = "推荐[ffe052]" + GetRequireAttribute(currentLevelData.Require_Type) + "[-]需要[ffe052]" + girlName + "[-]\n" +
                                   GetIntroText(
                                       currentLevelData.Require_Type);
                }
                else
                {
                    isReachValue = true;
                }
                break;
            // Types 10 and 11 return false with an empty currentValue.
            case 10:
                break;
            case 11:
                break;
            case 12:
                // Passes only if the car with ID requireValue is in the user's car port. The name
                // of a missing car comes from the car config.
                if (!DataUserManager.Singleton().GetUserCarPort().GetIsOwnCar((uint)requireValue))
                {
                    isReachValue = false;
                    var carName = DataConfigCar.Singleton().getCarConfigInfo((uint) requireValue).Name;
                    currentValue = "推荐[ffe052]" + GetRequireAttribute(currentLevelData.Require_Type) + "[-]需要[ffe052]" + carName + "[-]\n" +
                                   GetIntroText(
                                       currentLevelData.Require_Type);
                }
                else
                {
                    isReachValue = true;
                }
                break;
            default:
                // Unknown requirement types are treated as met.
                isReachValue = true;
                break;
        }

        return isReachValue;
    }


}
