/*
 * Builds the race-selection screen. Start reads the race list, the cup total and the unlocked
 * competitions. InitScrollViewItem then lays the races out four per page in grids inside the
 * scroll view, padding the last page with filler items. Each grid is named by its page index and
 * each race button by its race type number, and those names are parsed back later: OnCenterChanged
 * turns the centred grid's name into currentPage, and RaceButtonOnClick turns a button's name into
 * a CompetitionType to choose which interface to open. ChangePage and OnCenterChanged keep the
 * page indicator and the centring script in step.
 */
using UnityEngine;
using System.Collections.Generic;
using zenvodor.app.scene;

//赛事界面
public class UIRacingSelectionInterface : UIBase {

    public Object gridPrefab;// grid prefab
    public Object itemPrefab;// title
    public Object item_AlphaPrefab;// alpha layer 

    public UILabel cupCount;
    
    public GameObject m_ShowPagePanel;
    public UIScrollView scrollView;

    /// <summary>
    /// Items per page; InitScrollViewItem also uses it to decide when to start a new grid and how
    /// many filler items pad the last one.
    /// </summary>
    int m_ColumnLimit = 4;
    /// <summary>
    /// Aspect factor from GetCurrentZoom; CreateNewGrid multiplies grid spacing by it, so it must
    /// be set before the grids are built.
    /// </summary>
    float scale_x;
    /// <summary>
    /// Also serves as the index and name of the next grid CreateNewGrid creates.
    /// </summary>
    int gridCount = 0; //标识有多少个grid
    uint totalCup;
    /// <summary>
    /// While building, this is set to the page that holds an unlocked race; afterwards it follows
    /// the centred grid.
    /// </summary>
    int currentPage = 0;

	List<RaceDataInfo> allRaceInfo;

    UICenterOnChild centerScript;
    ShowCurrentPagePointsControl showPageScript;

    List<CompetitionType> unlockType;
    /// <summary>
    /// Stays false for the first half second after Start, so centre changes in that window never
    /// advance the guide.
    /// </summary>
    bool needUpdateGuide = false;

    void Start() {
        DataUserManager.Singleton().GetUserInstance().ClearCompetitionUnlockInfo();
        SetTitle("赛事");

        scale_x = GetCurrentZoom();
        allRaceInfo = DataConfigRace.Singleton().GetAllRaceInfo(MainType.MainRace);
        totalCup = DataUserManager.Singleton().GetUserInfo().cup;
        unlockType = DataUserManager.Singleton().GetUserInstance().unLockCompetition;

        cupCount.text = totalCup.ToString();
        // Must run before the code below, which reads the scroll view's child count as the page
        // count and centres on GetChild(currentPage).
        InitScrollViewItem();

        if (m_ShowPagePanel != null) {
            showPageScript = m_ShowPagePanel.GetComponent<ShowCurrentPagePointsControl>();
            showPageScript.PageCount = scrollView.transform.childCount;
            showPageScript.CurrentPage = currentPage;
            showPageScript.ShowSwitchButton = true;
            showPageScript.ChangePage = ChangePage;
        }

        centerScript = scrollView.GetComponent<UICenterOnChild>();
		centerScript.Recenter();
        // Centres on the page chosen while building, such as the page of a newly unlocked race, or
        // page 0 when none matched.
        centerScript.CenterOn(scrollView.transform.GetChild(currentPage));
        centerScript.OnCenterChanged += OnCenterChanged;

        centerScript.mSelectIndex = currentPage;

        Invoke("setNeedUpdateGuideTrue", 0.5f);

    }

    void setNeedUpdateGuideTrue() {
        needUpdateGuide = true;
    }

    void Update() {

    }

    void OnEnable() {
        // Runs on every enable, so button messages are re-initialised 0.2 s after each time the
        // screen is shown.
        Invoke("initButtonMess", 0.2f);
    }

    void initButtonMess() {
        InitButtonMessage(this.transform);
    }

    void OnDisable() {
    }

    void OnCenterChanged(GameObject centerObj) {
        // The guide advances only after the startup delay, only when the centred page differs from
        // the current one, and only while the active guide step belongs to a screen with this
        // object's name.
        if (needUpdateGuide &&
            currentPage != System.Convert.ToInt32(centerObj.name) &&
            UIGuideManager.Singleton().getCurGuideInfo() != null &&
            UIGuideManager.Singleton().getCurGuideInfo().screenId == this.name) {

            UIGuideManager.Singleton().updateGuide();
        }

        // Grid names are page indexes set in CreateNewGrid, so the name converts straight into a
        // page number.
        currentPage = System.Convert.ToInt32(centerObj.name);
        showPageScript.CurrentPage = currentPage;
    }

    /// <summary>
    /// Called by the page indicator; moves the scroll view to the grid at the requested page index.
    /// </summary>
    void ChangePage(int m_Page) {
        currentPage = m_Page;
        centerScript.CenterOn(scrollView.transform.GetChild(currentPage));
    }

    #region 设置第一次场景点击回调函数响应
    void SwitchToCarTeamInterface(int index, object vObj) {
        // Only index 0 opens the fleet interface; any other index does nothing.
        if (index == 0) {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIFleet2");
        }
    }


    void CareerRaceButtonOnClick() {
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UICareerMapInterface");
    }

    void TeamRaceButtonOnClick() {
        LogManager.Log("车队赛！");
        // When fleet play is not allowed, no interface opens; only the fleet activity's status is
        // logged, or "[None]" if there is no activity.
        if (FleetDataManager.Instance.CanGoPlayGame(true)) {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UITeamRacingInterface");
        }
        else {
            ActivityInfo carTeamActivityInfo = DataUserManager.Singleton().GetUserActivity().GetActivityInfo(zenvodor.app.activity.ActivityType.FLEET);
            string logInfo = string.Empty;
            if (carTeamActivityInfo != null) {
                logInfo += "[" + carTeamActivityInfo.activityReceiveStatus.ToString() + " " + carTeamActivityInfo.activityStatus.ToString() + " " + carTeamActivityInfo.activityReceiveTime.ToString() + "]";
            }
            else {
                logInfo = "[None]";
            }
            LogManager.Log("活动信息：" + logInfo);
        }
    }

    void ClassicRaceButtonOnClick() {
        LogManager.Log("经典赛！");
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIClassicRacingSelectionInterface");
    }

    void RelayButtonOnClick() {
        LogManager.Log("接力赛！");
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIRelayRaceInterface");
    }

    void FriendRaceButtonOnClick() {
        LogManager.Log("车友赛！");
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIOwnersRacingInterface");
    }

    void RewardRaceButtonOnClick() {
        LogManager.Log("悬赏赛！");
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIRewardRacingStartInterface");
    }

    void OnlineRaceButtonOnClick() {
        LogManager.Log("在线赛！");
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIOnlineRaceModelSelection");
    }

    void ReturnButtonOnClick(object arg) {
        LogManager.Log("返回主界面！");
        
        // Hides this screen by sending its interface name with the hide event.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIRacingSelectionInterface");
    }

    void OnClickReturn()
    {
        ReturnButtonOnClick(null);
    }
    #endregion

    //Init button on the scrollView
    void InitScrollViewItem() {
        // With no races, no grid or item is created and the method stops here.
        if (allRaceInfo.Count == 0) {
            Debug.LogError("Waring:NO Race Data!");
            return;
        }
		// i counts items from 1, so i % 4 == 1 at 1, 5, 9… and a new grid starts before the 1st,
		// 5th and 9th race; with 6 races, grid "0" holds races 1–4 and grid "1" holds races 5–6.
		int i = 1;
        UIGrid tmpGrid = null;
        for (int n = 0; n < allRaceInfo.Count; n++) {
			if (i % m_ColumnLimit == 1) {
                tmpGrid = CreateNewGrid(gridPrefab, gridCount, scrollView.transform);
				gridCount++;
                m_ColumnLimit = 4;
                tmpGrid.maxPerLine = 4;
                tmpGrid.repositionNow = true;
            }
            // The item is named with the numeric RaceType, which RaceButtonOnClick later parses
            // back into a CompetitionType.
            GameObject tmpIdfIns = CreateNewItem(itemPrefab, allRaceInfo[n].RaceType, tmpGrid.transform);
            RegistNewButtonEvent(tmpIdfIns);
            
            UIRacingTypeControl tmpScript = tmpIdfIns.GetComponent<UIRacingTypeControl>();
            tmpScript.ShowRaceInfo(allRaceInfo[n]);

            tmpIdfIns.GetComponent<UIButtonMessage>().ButtonID = "Button_" + allRaceInfo[n].RaceType;

            if (unlockType.Count != 0) {
                LogManager.Log("unlockType" + unlockType[0].ToString() + " CurrentRace:" + ((CompetitionType)(byte)(allRaceInfo[n].RaceType)).ToString());
            }
            // Points currentPage at the grid holding an unlocked race; when several races match,
            // the last match's page wins.
            if ((unlockType.Count != 0) && unlockType.Exists(p => ((uint)p) == allRaceInfo[n].RaceType)) {
                currentPage = gridCount - 1;
            }
            i++;
		}

        // Pads the last page to four slots: with 6 races the second grid has 2 children, so 2
        // filler items are added.
        if (tmpGrid != null && tmpGrid.transform.childCount < m_ColumnLimit) {
            for (int i1 = tmpGrid.transform.childCount; i1 < m_ColumnLimit; i1++) {
                CreateNewAlphaItem(item_AlphaPrefab, tmpGrid.transform);
            }
        }
    }

    void RegistNewButtonEvent(GameObject arg) {
        // Assigns onClick rather than adding to it, so RaceButtonOnClick becomes the item's only
        // click handler.
        UIEventListener.Get(arg).onClick = RaceButtonOnClick;
    }

    void RaceButtonOnClick(GameObject raceType) {
        LogManager.Log("canEntry:" + raceType.GetComponent<UIRacingTypeControl>().canEntry);
        // Entries whose canEntry is false ignore clicks.
        if (!raceType.GetComponent<UIRacingTypeControl>().canEntry) {
            return;
        }
        // Enum.Parse accepts the numeric name, such as "3", and returns the member with that
        // value; the byte cast then narrows it before the switch.
        CompetitionType tmpType = (CompetitionType)(byte)(System.Enum.Parse(typeof(CompetitionType), raceType.name));
        switch (tmpType) {
            case CompetitionType.CAREER: //生涯赛
                {
                    CareerRaceButtonOnClick();
                    break;
                }
            case CompetitionType.FRIENDS: //好友赛
                {
                    FriendRaceButtonOnClick();
                    break;
                }
            case CompetitionType.CLASSIC: //经典赛
                {
                    ClassicRaceButtonOnClick();
                    break;
                }
            case CompetitionType.RELAY: //接力赛
                {
                    RelayButtonOnClick();
                    break;
                }
            case CompetitionType.QUEST: //悬赏赛
                {
                    RewardRaceButtonOnClick();
                    break;
                }
            case CompetitionType.FLEET: //车队赛
                {
                    TeamRaceButtonOnClick();
                    break;
                }
            case CompetitionType.ONLINE: //在线赛
                {
                    OnlineRaceButtonOnClick();
                    break;
                }
            // Any other type, including an unmatched number, does nothing.
            default:
                break;
        }
    }

    UIGrid CreateNewGrid(Object gridPrefab, int gridIndex, Transform parentTrans) {
        if (gridPrefab == null) {
            LogManager.Log("Waring:NO Grid Prefab!");
            return null;
        }
        GameObject item = Instantiate(gridPrefab) as GameObject;
        // The grid's name is its page index, which OnCenterChanged converts back to an int.
        item.name = gridIndex.ToString();
        NGUITools.SetLayer(item, parentTrans.gameObject.layer);
        item.transform.parent = parentTrans;
        item.transform.localScale = Vector3.one;
        // Spreads pages horizontally: with scale_x 1, page 0 sits at x -750 and page 1 at 1450;
        // with scale_x about 1.33, page 1 sits near 2183.
        item.transform.localPosition = new Vector3(2200 * gridIndex * scale_x - 750, 14, 0);
        return item.GetComponent<UIGrid>();
    }

    GameObject CreateNewItem(Object itemPrefab, uint itemID, Transform parentTrans) {
        if (itemPrefab == null) {
            Debug.LogError("Waring:NO Item Prefab!");
            return null;
        }
        GameObject itemIns = (GameObject)Instantiate(itemPrefab);
        itemIns.transform.parent = parentTrans;
        NGUITools.SetLayer(itemIns, parentTrans.gameObject.layer);
        itemIns.transform.localPosition = Vector3.zero;
        itemIns.transform.localScale = Vector3.one;
        itemIns.name = itemID.ToString();
        return itemIns;
    }

    GameObject CreateNewAlphaItem(Object item_AlphaPrefab, Transform parentTrans) {
		if (item_AlphaPrefab == null) {
			LogManager.Log("Waring:NO Item_Alpha Prefab!");
			return null;
		}
		GameObject item_AlpahIns = (GameObject)Instantiate(item_AlphaPrefab);
		item_AlpahIns.transform.parent = parentTrans;
		NGUITools.SetLayer(item_AlpahIns, parentTrans.gameObject.layer);
		item_AlpahIns.transform.localPosition = Vector3.zero;
		item_AlpahIns.transform.localScale = Vector3.one;
        // Filler items share one fixed name and get no click handler, so they stay inert.
        item_AlpahIns.name = "ZAlphaItem";
		return item_AlpahIns;
	}

    //return the scale between the screen and the design screen
    float GetCurrentZoom() {
        // Finds the UI camera by the object name "UICamera_0".
        Camera tmpUICamera = GameObject.Find("UICamera_0").camera;
        // The view's aspect ratio divided by 4:3; a 1920×1080 view gives about 1.78 / 1.33 ≈ 1.33,
        // and a 4:3 view gives 1.
        float tmpScale = (tmpUICamera.pixelWidth / tmpUICamera.pixelHeight) / (4.0f / 3.0f);
        return tmpScale;
    }
}
