/*
 * Lets the player pick a car for an online or daily-reward race. ShowUI must run first: it stores
 * the RaceInfo, loads every car config and seeds selectedCarIDs from the race's earlier pick or
 * from the car port. Start then reads those. It shows the toggle for the race's car quality,
 * builds pages of car items in the scroll view and puts the current pick on the car_1 panel. Item
 * clicks go through ChangeCar, and car_1 clicks go through CloseSelectedCarPanel; both refresh
 * car_1. The OK button copies the first selected ID into the RaceInfo and opens the next screen
 * for the competition type.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIOnlineSelectCar : UIBase
{
    #region UI

    /// <summary>
    /// Prefabs for one page grid, one car item and an empty filler cell; ShowCarsInfo creates all
    /// three through the Create* helpers.
    /// </summary>
    public UIGrid uiGrid;
    public UIScrollView scrollView;
    public Object gridPrefab;
    public Object itemPrefab;
    public Object item_AlphaPrefab;

    /// <summary>
    /// ShowTargetQualityCar shows one of these by carQuality: 0 gives toggle_1, 3 gives toggle_2, 2
    /// gives toggle_3, 1 gives toggle_4, 4 gives toggle_5, 5 gives toggle_6 and 6 gives toggle_7.
    /// </summary>
    public UIToggle toggle_1;
    public UIToggle toggle_2;
    public UIToggle toggle_3;
    public UIToggle toggle_4;
    public UIToggle toggle_5;
    public UIToggle toggle_6;
    public UIToggle toggle_7;

    /// <summary>
    /// Panel for the first selected car; RefreshCarPanel renames it to that car's TypeId so a click
    /// on it can be parsed back to the ID.
    /// </summary>
    public GameObject car_1;

    public UILabel introLabel;
    public UIButton okButton;

    #endregion

    /// <summary>
    /// When assigned, its page-dot control is wired to ChangePage in Start; OnCenterChanged and
    /// ShowCarsInfo also write to that control.
    /// </summary>
    public GameObject m_ShowPagePanel;

    /// <summary>
    /// Index of the centered page; page grids are named by their index, so it is parsed from a
    /// grid's name.
    /// </summary>
    private int currentPage = -2;
    private GameObject currentTog;

    /// <summary>
    /// Number of page grids built by the last ShowCarsInfo call, and so the page count sent to the
    /// page-dot control.
    /// </summary>
    private int gridCount;
    private int m_ColumnLimit = 4;
    /// <summary>
    /// Screen aspect ratio relative to 4:3, computed once in CreateNewGrid; 0 means not yet
    /// computed.
    /// </summary>
    private float scale_x = 0;

    private DataConfigCar configCarInstance;
    private RaceInfo raceInfo;
    private List<CarConfigInfo> tempCars;
    /// <summary>
    /// Every car config (quality 0 query), used to look up names and costs by TypeId.
    /// </summary>
    private List<CarConfigInfo> allCarInfos;
    private UICenterOnChild centerScript;

    private ShowCurrentPagePointsControl showPageScript;

    /// <summary>
    /// Car TypeIds currently ticked; after ChangeCar it holds at most one ID, and only index 0 is
    /// shown or submitted.
    /// </summary>
    private List<uint> selectedCarIDs = new List<uint>();

    //存储当前的所有车辆
    private List<GameObject> allCar = new List<GameObject>();

    private UIShowActivity showActivity;

    void Start()
    {
        UIEventListener.Get(okButton.gameObject).onClick = OKButtonOnClick;

        centerScript = scrollView.GetComponent<UICenterOnChild>();
        centerScript.OnCenterChanged += OnCenterChanged;
        // Recenter snaps the scroll view to the page nearest its current position.
        centerScript.Recenter();

        if (m_ShowPagePanel != null)
        {
            showPageScript = m_ShowPagePanel.GetComponent<ShowCurrentPagePointsControl>();
            showPageScript.ChangePage = ChangePage;
        }
        SetTitle("赛车选择");

        ShowTargetQualityCar();

        //关闭已选择汽车的窗口
        UIEventListener.Get(car_1).onClick = CloseSelectedCarPanel;

        if (selectedCarIDs != null)
        {
            RefreshCarPanel();
        }
    }

    void Update()
    {

    }

    #region ShowPageControl
    void OnCenterChanged(GameObject centerObj)
    {
        // Only page grids are children of the scroll view, and each is named by its page index, so
        // the centered grid's name is the page number.
        currentPage = System.Convert.ToInt32(centerObj.name);
        showPageScript.CurrentPage = currentPage;
    }

    //选择指定页码
    void ChangePage(int m_Page)
    {
        this.currentPage = m_Page;
        // Child order matches page index because ShowCarsInfo destroys old children before
        // creating grids in order.
        this.centerScript.CenterOn(this.scrollView.transform.GetChild(currentPage));
        this.centerScript.mSelectIndex = currentPage;
    }
    #endregion

    #region 已选择汽车
    private void CloseSelectedCarPanel(GameObject car)
    {
        // car is car_1, whose name RefreshCarPanel set to the shown car's TypeId; the matching
        // grid item is then unticked so both views agree.
        selectedCarIDs.Remove(System.Convert.ToUInt32(car.name));

        LogManager.Log("XXXXXXXXXXXX:" + car.name);

        GameObject tempCar = allCar.Find(p => p.name == car.name);

        if (tempCar != null)
        {
            tempCar.GetComponent<UIShowCarInfo>().CancelSelected();
        }

        car.SetActive(false);

        RefreshCarPanel();
    }
    #endregion
    /// <summary>
    /// 根据目标模式，显示不同的车辆
    /// </summary>
    private void ShowTargetQualityCar()
    {
        // The single visible toggle is always moved to the same spot and switched on to show the
        // race's quality.
        if (raceInfo.carQuality == 0)
        {
            toggle_1.gameObject.SetActive(true);
            toggle_1.transform.localPosition = new Vector3(-865, -256, 0);
            toggle_1.value = true;
        }
        else if (raceInfo.carQuality == 3)
        {
            toggle_2.gameObject.SetActive(true);
            toggle_2.transform.localPosition = new Vector3(-865, -256, 0);
            toggle_2.value = true;
        }
        else if (raceInfo.carQuality == 2)
        {
            toggle_3.gameObject.SetActive(true);
            toggle_3.transform.localPosition = new Vector3(-865, -256, 0);
            toggle_3.value = true;
        }
        else if (raceInfo.carQuality == 1)
        {
            toggle_4.gameObject.SetActive(true);
            toggle_4.transform.localPosition = new Vector3(-865, -256, 0);
            toggle_4.value = true;
        }
        else if (raceInfo.carQuality == 4)
        {
            toggle_5.gameObject.SetActive(true);
            toggle_5.transform.localPosition = new Vector3(-865, -256, 0);
            toggle_5.value = true;
        }
        else if (raceInfo.carQuality == 5)
        {
            toggle_6.gameObject.SetActive(true);
            toggle_6.transform.localPosition = new Vector3(-865, -256, 0);
            toggle_6.value = true;
        }
        else if (raceInfo.carQuality == 6)
        {
            toggle_7.gameObject.SetActive(true);
            toggle_7.transform.localPosition = new Vector3(-865, -256, 0);
            toggle_7.value = true;
        }

        // Daily-reward races hide toggles 6 and 7. At quality 4 they list qualities 4, 5 and 6
        // together. The value passed is 4*100+5*10+6 = 456, and the selection is preset from the
        // car port for those performances. The return skips the single-quality query below.
        if (raceInfo.competitionType == zenvodor.app.scene.CompetitionType.kDailyRewardCompetition)
        {
            toggle_6.gameObject.SetActive(false);
            toggle_7.gameObject.SetActive(false);
            if (raceInfo.carQuality == 4)
            {
                toggle_5.gameObject.SetActive(true);
                toggle_5.transform.localPosition = new Vector3(-865, -256, 0);
                toggle_5.value = true;

                List<uint> allCarQuality = new List<uint>() { 4, 5, 6 };
                selectedCarIDs = UICarPort.Singleton().GetCarWithPerformance(allCarQuality);
                tempCars = configCarInstance.GetCarConfigsWithQuality(4 * 100 + 5 * 10 + 6);
                ShowCarsInfo(tempCars);

                return;
            }
        }

        //赛车类型必须获取当前关卡的服务端数据
        tempCars = configCarInstance.GetCarConfigsWithQuality(raceInfo.carQuality);
        ShowCarsInfo(tempCars);
        LogManager.Log("carInfos:" + tempCars.Count);
    }
    /// <summary>
    /// An empty list returns at once and leaves the previous pages in place.
    /// </summary>
    private void ShowCarsInfo(List<CarConfigInfo> cars)
    {
        if (cars.Count == 0)
        {
            return;

        }
        // DestroyImmediate, not Destroy, so the child count and indices used by ChangePage and
        // CenterOn drop the old pages at once.
        for (int i = scrollView.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(scrollView.transform.GetChild(i).gameObject);
        }
        gridCount = 0;
        int temp = 0;


        allCar.Clear();

        int gridLimitCount = 1;
        UIGrid grid = null;
        for (int i = 0; i < cars.Count; i++)
        {
            // gridLimitCount starts at 1, so a new page starts at items 1, 5, 9 and so on. For
            // example, 10 cars give three pages holding 4, 4 and 2 cars.
            if (gridLimitCount % m_ColumnLimit == 1)
            {
                grid = CreateNewGrid(gridPrefab, gridCount, scrollView.transform);
                gridCount++;

                grid.maxPerLine = 4;
                grid.repositionNow = true;

            }

            GameObject go = this.CreateNewItem(itemPrefab, cars[i].TypeId, grid.transform);
            allCar.Add(go);

            UIShowCarInfo itemScript = go.GetComponent<UIShowCarInfo>();
            itemScript.ShowCarInfo(cars[i], selectedCarIDs.Contains(cars[i].TypeId));
            itemScript.ChangeCar = ChangeCar;

            // temp ends as the page of the last listed car that is selected, or 0 if none is, and
            // that page is centered below.
            if (selectedCarIDs.Contains(cars[i].TypeId))
            {
                temp = gridCount - 1;
            }

            gridLimitCount++;
        }

        //最后一个GRID不足N个则生成空CELL
        if (grid != null && grid.transform.childCount < m_ColumnLimit)
        {
            for (int i = grid.transform.childCount; i < m_ColumnLimit; i++)
            {
                CreateNewAlphaItem(item_AlphaPrefab, grid.transform);
            }
        }

        if (gridCount <= 0)
        {
            return;
        }

        showPageScript.PageCount = gridCount;
        centerScript.Recenter();
        centerScript.CenterOn(this.scrollView.transform.GetChild(temp).transform);
        currentPage = System.Convert.ToInt32(grid.name);
    }

    //通过获得当前汽车的ID获取汽车的配置信息
    private void ChangeCar(uint carID, UIToggle toggle)
    {
        LogManager.Log("选择汽车 carID：" + carID + " 选择：" + toggle.value);

        if (!DataUserManager.Singleton().GetUserCarPort().GetIsOwnCar(carID))
        {
            //提示购买车辆
            CarConfigInfo tempCar = GetTargetCarConfig(carID);

            if (tempCar.CostType[0] == 5)
            {
                ShowUIInfo info = new ShowUIInfo();
                info.UIName = "UIActivity";
                info.pSender = 5u;

                this.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
            }
            else if (tempCar.CostType[0] == 6)
            {
                string rawStr = Localization.Get("UITIP_NOSENDEDCAR");
                rawStr = rawStr.Replace("{0}", "[ffe052]" + tempCar.Name + "[-]");
                rawStr = rawStr.Replace("{1}", "[ffe052]第" + DataConfigLevel.Singleton().GetLevelInfoByID((uint)tempCar.CostValue[0]).ExType + "关[-]");
                this.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"),
                    rawStr,
                    new string[] { Localization.Get("UITIP_SUBMIT") }, null, null, null));
            }
            else
            {
                this.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"),
                    Localization.Get("UITIP_NOCURRENTCAR").Replace("{0}", allCarInfos.Find(p => p.TypeId == carID).Name),
                    new string[] { Localization.Get("COMMON_TOBUY") }, null, GoToMainInterface, carID));
            }
            //点击的车辆若未拥有则TOGGLE状态恢复到未选中状态
            toggle.value = false;
            return;
        }

        //选择车辆之前需要先取消之前的所有状态
        if (selectedCarIDs.Count != 0)
        {
            for (int i = 0; i < selectedCarIDs.Count; i++)
            {
                GameObject tempCar = allCar.Find(p => p.name == selectedCarIDs[i].ToString());

                if (tempCar != null)
                {
                    tempCar.GetComponent<UIShowCarInfo>().CancelSelected();
                }
            }
            selectedCarIDs.Clear();
        }
        if (toggle.value)
        {
            if (!selectedCarIDs.Contains(carID))
            {
                selectedCarIDs.Add(carID);
            }
        }
        else
        {
            if (selectedCarIDs.Contains(carID))
            {
                selectedCarIDs.Remove(carID);
            }
        }

        RefreshCarPanel();
        //随便打印下
        foreach (uint one in selectedCarIDs)
        {
            LogManager.Log("selectedCarIDs:" + one);
        }
    }

    /// <summary>
    /// index is the pressed button of the buy prompt; it has one button, so 0 means buy. It starts
    /// the shop scene level and then opens the buy screen for vObj, the carID.
    /// </summary>
    private void GoToMainInterface(int index, object vObj)
    {
        LogManager.Log("去主界面购买车辆！");
        if (index == 0)
        {
            uint carID = (uint)vObj;
            DataLevelSendInfo dataSendInfo = new DataLevelSendInfo();
            dataSendInfo.ID = carID;

            dataSendInfo.MainType = 12u;
            dataSendInfo.SubType = 0u;
            dataSendInfo.MapPrefab = "Scene_Shop";
            dataSendInfo.Parm = (int)carID;
            this.SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, dataSendInfo);

            ShowUIInfo info = new ShowUIInfo();
            info.UIName = "UIBuyCarInterface";
            info.pSender = (uint)vObj;
            this.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
        }
    }

    /// <summary>
    /// Only the first selected ID is shown; with none, car_1 is hidden.
    /// </summary>
    private void RefreshCarPanel()
    {
        if (selectedCarIDs.Count >= 1)
        {
            car_1.SetActive(true);
            CarConfigInfo selectedCar = allCarInfos.Find(p => p.TypeId == selectedCarIDs[0]);
            car_1.transform.FindChild("Label").GetComponent<UILabel>().text = selectedCar.Name;
            car_1.name = selectedCar.TypeId.ToString();
        }
        else
        {
            car_1.SetActive(false);
        }
    }

    /// <summary>
    /// Quality 0 returns allCarInfos itself rather than a new list, so changes to that result
    /// change allCarInfos.
    /// </summary>
    private List<CarConfigInfo> GetCarConfigsWithQuality(int quality)
    {
        List<CarConfigInfo> result = new List<CarConfigInfo>();
        if (quality == 0)
        {
            return allCarInfos;
        }

        for (int i = 0; i < allCarInfos.Count; i++)
        {
            if (allCarInfos[i].Quality == quality)
            {
                result.Add(allCarInfos[i]);
            }
        }
        return result;
    }

    #region 创建CELL

    /// <summary>
    /// Returns null without a prefab. Pages are laid out side by side. At 1920x1080, scale_x =
    /// 1.7778/1.3333 ≈ 1.333, so page 2 sits at x ≈ 2060*2*1.333 ≈ 5493 and y 180.
    /// </summary>
    protected UIGrid CreateNewGrid(Object gridPrefab, int gridIndex, Transform parentTrans)
    {
        if (gridPrefab == null)
        {
            LogManager.Log("Waring:NO Grid Prefab!");
            return null;
        }

        if (scale_x == 0)
        {
            Camera uiCamera = GameObject.Find("UICamera_0").GetComponent<Camera>();
            scale_x = (float)uiCamera.pixelWidth / uiCamera.pixelHeight / 1.3333334f;
        }
        GameObject grid = Instantiate(gridPrefab) as GameObject;
        grid.name = gridIndex.ToString();

        NGUITools.SetLayer(grid, parentTrans.gameObject.layer);
        grid.transform.parent = parentTrans;

        grid.transform.localScale = Vector3.one;
        grid.transform.localPosition = new Vector3(2060 * gridIndex * scale_x, 180f, 0f);

        return grid.GetComponent<UIGrid>();
    }

    /// <summary>
    /// Names the item by itemID (the car TypeId), which is how allCar.Find matches items to
    /// selected IDs.
    /// </summary>
    protected GameObject CreateNewItem(Object itemPrefab, uint itemID, Transform parentTrans)
    {
        if (itemPrefab == null)
        {
            Debug.LogError("Waring:NO Item Prefab!");
            return null;
        }

        GameObject item = (GameObject)Instantiate(itemPrefab);
        item.transform.parent = parentTrans;

        NGUITools.SetLayer(item, parentTrans.gameObject.layer);
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;

        item.name = itemID.ToString();

        return item;
    }

    /// <summary>
    /// Filler cells carry no car ID; their fixed name keeps them out of any TypeId match.
    /// </summary>
    protected GameObject CreateNewAlphaItem(Object item_AlphaPrefab, Transform parentTrans)
    {
        if (item_AlphaPrefab == null)
        {
            LogManager.Log("Waring:NO Item_Alpha Prefab!");
            return null;
        }

        GameObject item = (GameObject)Instantiate(item_AlphaPrefab);
        item.transform.parent = parentTrans;

        NGUITools.SetLayer(item, parentTrans.gameObject.layer);
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;

        item.name = "ZAlphaItem";

        return item;
    }
    #endregion

    #region ButtonClickFunction
    /// <summary>
    /// With nothing selected, a hint tip is shown and the race is not started.
    /// </summary>
    void OKButtonOnClick(GameObject button)
    {
        //没有选择车辆，不能进入比赛
        if (selectedCarIDs.Count == 0)
        {
            this.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"),
            Localization.Get("UITIP_NEEDCAR"),
            new string[] { Localization.Get("UITIP_SUBMIT") }, null, null, null));
            return;
        }

        //如果列表为空，在此添加，不为空则替换
        if (raceInfo.selectedCarIDs.Count == 0)
        {
            raceInfo.selectedCarIDs.Add(selectedCarIDs[0]);
        }
        else
        {
            raceInfo.selectedCarIDs[0] = selectedCarIDs[0];
        }

        ShowUIInfo info = new ShowUIInfo();
        // Competition types other than these two send the event with UIName unset.
        if (raceInfo.competitionType == zenvodor.app.scene.CompetitionType.kDailyRewardCompetition)
        {
            info.UIName = "UIDailyRewardLevelInterface";
        }
        else if (raceInfo.competitionType == zenvodor.app.scene.CompetitionType.kMatchingCompetition)
        {
            info.UIName = "UIOnlineRaceStartInterface";
        }
        info.pSender = raceInfo;
        this.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
    }
    #endregion

    #region UI界面通用方法
    /// <summary>
    /// A null sender changes nothing. Otherwise the race's earlier pick, if any, is added to
    /// selectedCarIDs. Without one, the car port is asked for a car matching the race's quality.
    /// </summary>
    public override void ShowUI(System.Object pSender)
    {
        if (pSender != null)
        {
            configCarInstance = DataConfigCar.Singleton();
            allCarInfos = configCarInstance.GetCarConfigsWithQuality(0);

            raceInfo = pSender as RaceInfo;

            if (raceInfo.selectedCarIDs.Count == 0)
            {
                selectedCarIDs = UICarPort.Singleton().GetCarWithPerformance(1, (uint)raceInfo.carQuality);
            }
            else
            {
                if (!selectedCarIDs.Contains(raceInfo.selectedCarIDs[0]))
                {
                    selectedCarIDs.Add(raceInfo.selectedCarIDs[0]);
                }
            }
            LogManager.Log("selectedCarIDs:" + selectedCarIDs.Count);
        }
    }

    /// <summary>
    /// Linear search by TypeId; returns null when no config matches.
    /// </summary>
    private CarConfigInfo GetTargetCarConfig(uint carID)
    {
        for (int i = 0; i < allCarInfos.Count; i++)
        {
            if (allCarInfos[i].TypeId == carID)
            {
                return allCarInfos[i];
            }
        }

        return null;
    }


    /// <summary>
    /// Hides this screen by its object name and clears the race's pick, so the next ShowUI reseeds
    /// from the car port. It then reopens the previous screen for the competition type.
    /// </summary>
    void OnClickReturn()
    {
        LogManager.Log("返回！");
        this.SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);

        raceInfo.selectedCarIDs.Clear();
        ShowUIInfo info = new ShowUIInfo();
        if (raceInfo.competitionType == zenvodor.app.scene.CompetitionType.kDailyRewardCompetition)
        {
            info.UIName = "UIDailyRewardRacingInterface";
        }
        else if (raceInfo.competitionType == zenvodor.app.scene.CompetitionType.kMatchingCompetition)
        {
            info.UIName = "UIOnlineRaceGradeSelection";
        }
        info.pSender = raceInfo;
        this.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
    }
    #endregion
}
