/*
 * Builds a paged scroll view of owner-competition levels, six items per page, and handles taps on
 * them. Start loads the level list and the player's competition entries, InitScrollViewItem turns
 * them into grid pages, and the page-point control and UICenterOnChild are then kept in step
 * through ChangePage and OnCenterChanged. currentPage is the state they share. The global-instance
 * handler rebuilds the pages when an owner competition finishes. The market-result handler shows
 * the outcome of a purchase as a tip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using zenvodor.app.scene;
using zenvodor.app.shop;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;

public class UIOwnersRacingInterface : UIRaceBase
{
    public GameObject m_ShowPagePanel;

    /// <summary>
    /// Competition entries; a level gets an item only if one of these has a matching scene_id.
    /// </summary>
    private List<ClientCompetitionEle> carMasterData;
    private int m_ColumnLimit = 6;
    /// <summary>
    /// Number of grid pages built, which is also the page count given to the indicator. It must be
    /// zeroed before each rebuild.
    /// </summary>
    private int gridCount;
    /// <summary>
    /// Starts at -2, so no real page is selected until a centering event or ChangePage sets it.
    /// </summary>
    private int currentPage = -2;

    //ScrollView
    public GameObject scrollView;
    private GameObject centerOnGrid;
    private UICenterOnChild centerScript;
    private ShowCurrentPagePointsControl showPageScript;

    private DataConfigScene sceneConfig;

    public UnityEngine.Object gridPrefab;
    public UnityEngine.Object itemPrefab;
    public UnityEngine.Object item_AlphaPrefab;

    private DataUserCarPort carPort;

    /// <summary>
    /// The handlers are registered here and removed in OnDisable, so they only fire while the panel
    /// is active.
    /// </summary>
    void OnEnable()
    {
        sceneConfig = DataConfigScene.Singleton();

        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_MARKET_RESULT, OnHandleBuyCarResult);
        RegistListen(GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_INSTANCE, OnHandleUpdateInstance);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_MARKET_RESULT, OnHandleBuyCarResult);
        UnRegistListen(GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_INSTANCE, OnHandleUpdateInstance);
    }

    void Start()
    {
        SetTitle("车友赛");

        m_LevelData = DataConfigLevel.Singleton().GetTargetRaceInfo(CompetitionType.COMPETITION_OWNER, 0);
        carMasterData = m_UserInstance.GetTargetCompitionList(CompetitionType.COMPETITION_OWNER, 0);

        InitScrollViewItem();

        if (m_ShowPagePanel != null)
        {
            showPageScript = m_ShowPagePanel.GetComponent<ShowCurrentPagePointsControl>();
            // Runs after InitScrollViewItem, so gridCount is already final.
            showPageScript.PageCount = gridCount;
            showPageScript.ShowSwitchButton = true;
            showPageScript.ChangePage = new ShowCurrentPagePointsControl.ChangePageFunction(ChangePage);
        }

        centerScript = scrollView.GetComponent<UICenterOnChild>();
        centerScript.OnCenterChanged += new UICenterOnChild.OnCenterChangedDelegate(OnCenterChanged);
        centerScript.Recenter();
        if (centerOnGrid != null)
        {
            centerScript.CenterOn(centerOnGrid.transform);
        }

        // If neither Recenter nor CenterOn raised OnCenterChanged, this still passes the initial
        // -2.
        centerScript.mSelectIndex = currentPage;       //设置ScrollView为当前选择的页面    
    }

    void Update()
    {

    }

    //UI界面控制

    void ChangePage(int m_Page)
    {
        currentPage = m_Page;

        // The child at index currentPage is that page's grid. This holds because the grids are the
        // only children and are created in page order.
        centerScript.CenterOn(scrollView.transform.GetChild(currentPage));
        centerScript.mSelectIndex = currentPage;       //设置ScrollView为当前选择的页面 
    }

    object OnHandleUpdateInstance(object pSender)
    {
        // Only finished owner competitions cause a rebuild; every other message is ignored.
        RepGlobalInstanceList repGlobalInstanceList = (RepGlobalInstanceList)pSender;
        if (repGlobalInstanceList.competition_type != CompetitionType.COMPETITION_OWNER
            || repGlobalInstanceList.is_finish != 1)
        {
            return null;
        }
        LogManager.Log("更新车主赛关卡数据！");
        
        carMasterData = m_UserInstance.GetTargetCompitionList(CompetitionType.COMPETITION_OWNER, 0);

        // Without this reset, the new grids would be numbered after the old ones and the indicator
        // would count both sets.
        gridCount = 0;
        InitScrollViewItem();
        showPageScript.PageCount = gridCount;

        centerScript.Recenter();
        if (centerOnGrid != null)
        {
            centerScript.CenterOn(centerOnGrid.transform);
        }
        centerScript.mSelectIndex = currentPage;        //设置ScrollView为当前选择的页面 

        return null;
    }

    //HandleEvent
    object OnHandleBuyCarResult(object pSend)
    {
        ShopHandleResult res = pSend as ShopHandleResult;

        if (res.err_type == ShopError.ERR_NORMAL)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(
               Localization.Get("UITIP_NEWCAR"),
               Localization.Get("UITIP_HADNEWCAR"),
               new string[] { Localization.Get("UITIP_SUBMIT") }
            ));
            LogManager.Log("车辆购买成功！");
        }
        else if (res.err_type == ShopError.ERR_GOLD_DIAMOND_NOTENOUGH)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(
                Localization.Get("UITIP_HINT"),
                Localization.Get("SHOP_17"),
                new string[] { Localization.Get("UITIP_SUBMIT") }
            ));
            LogManager.Log("金币或者钻石不足！");
        }
        else
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(
                Localization.Get("UITIP_HINT"),
                Localization.Get("SHOP_8"),
                new string[] { Localization.Get("UITIP_SUBMIT") }
            ));
            LogManager.Log("参数出错，操作失败！");
        }
        return null;
    }

    void OnCenterChanged(GameObject centerObj)
    {
        // The centred grid's name is read as its page number, so grids must be named with their
        // integer index.
        currentPage = Convert.ToInt32(centerObj.name);

        showPageScript.CurrentPage = currentPage;
    }

    private void InitScrollViewItem()
    {
        // On empty level data it returns before clearing, so any existing pages stay.
        if (m_LevelData.Count == 0)
        {
            Debug.LogError("Waring:NO Level Data!");
            return;
        }
        //重置。
        for (int i = scrollView.transform.childCount - 1; i >= 0; i--)
        {
            // DestroyImmediate rather than Destroy, so childCount and child indices already
            // exclude the old grids when new ones are added.
            GameObject.DestroyImmediate(scrollView.transform.GetChild(i).gameObject);
        }

        ClientCompetitionEle carMaster;
        // Counts only the levels that are shown, so skipped levels do not shift page breaks.
        int num = 1;
        UIGrid uiGrid = null;
        foreach (LevelDataInfo levelInfo in m_LevelData)
        {
            LevelDataInfo levelInfo1 = levelInfo;
            carMaster = carMasterData.Find(p => p.scene_id == levelInfo1.ID);
            if (null == carMaster)
            {
                continue;
            }

            // A new page starts at num 1, 7, 13 and so on; for example, 8 matched levels give two
            // pages holding 6 and 2 items.
            if (num % m_ColumnLimit == 1)
            {
                uiGrid = CreateNewGrid(gridPrefab, gridCount, scrollView.transform);
                gridCount++;

                m_ColumnLimit = 6;
                uiGrid.maxPerLine = 3;


                // The default centre is the first page. It is overwritten below by the page of
                // every owned car, so the last owned car's page wins.
                if (num == 1)
                    centerOnGrid = uiGrid.gameObject;
            }

            GameObject newItem = CreateNewItem(itemPrefab, levelInfo.ID, uiGrid.transform, new Vector3(0, 0, 0), new Vector3(0, 0, 0));
            RegistNewButtonEvent(newItem);

            // Fetched lazily here. LevelButtonOnClick relies on it being set, which holds because
            // items exist only once this has run.
            if (carPort == null)
            {
                carPort = DataUserManager.Singleton().GetUserCarPort();
            }

            bool isCarOwn = carPort.GetIsOwnCar(carMaster.id);

            UIShowOwnersRaceInfo showOwnersRacingItem = newItem.GetComponent<UIShowOwnersRaceInfo>();
            showOwnersRacingItem.ShowRacingInfo(carMaster, levelInfo, isCarOwn);

            if (isCarOwn)
                centerOnGrid = uiGrid.gameObject;

            num++;
        }

        //填充Grid
        if (uiGrid != null && uiGrid.transform.childCount <= m_ColumnLimit / 2)
        {
            // Both the loop bound and the test are inclusive of half the limit.
            for (int i = uiGrid.transform.childCount; i <= (m_ColumnLimit / 2); i++)
            {
                CreateNewAlphaItem(item_AlphaPrefab, uiGrid.transform);
            }
        }
    }

    private void RegistNewButtonEvent(GameObject arg)
    {
        UIEventListener.Get(arg).onClick = this.LevelButtonOnClick;
    }

    private void LevelButtonOnClick(GameObject level)
    {
        // Each item's name is its level ID, so parsing fails if an item name is not numeric.
        LogManager.Log("当前关卡：" + Convert.ToUInt32(level.name));
        uint levelID = Convert.ToUInt32(level.name);

        LevelDataInfo levelInfo = null;
        levelInfo = m_LevelData.Find(p => p.ID == levelID);

        // Owning the unlocking car opens the start screen with that car's ID. Otherwise the player
        // is sent to get the car first.
        if (carPort.GetIsOwnCar(levelInfo.Unlock_CarsID))
        {
            ShowUIInfo showUIInfo = new ShowUIInfo();
            showUIInfo.UIName = "UIOwnersRacingStartInterface";
            showUIInfo.pSender = levelInfo.Unlock_CarsID;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
        }
        else
        {
            CarConfigInfo carConfigInfo = DataConfigCar.Singleton().getCarConfigInfo(levelInfo.Unlock_CarsID);

            // Cars whose first cost type is 5 are reached through the activity panel under this
            // object instead of the shop tip.
            if (carConfigInfo.CostType[0] == 5)
            {
                UIShowActivity uiShowActivity = this.GetComponentInChildren<UIShowActivity>();
                uiShowActivity.ClosingInterface = RefreshAllCar;
                uiShowActivity.ShowActivity();
            }
            else
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(
                    Localization.Get("UITIP_HINT"),
                    Localization.Get("RACE_GOTOLEVEL").Replace("{0}", carConfigInfo.Name), //您需要购买《{0}》
                    new string[] { Localization.Get("COMMON_TOBUY") }, //商城购买
                    null,
                    new UITipShowInfo.TipButtonClickCallBack(GoToMainInterface),
                    levelInfo.Unlock_CarsID
                ));
            }
        }
    }

    private void RefreshAllCar()
    {

    }

    private void GoToMainInterface(int index, object vObj)
    {
        LogManager.Log("去主界面购买车辆！");

        // Index 0 is the tip's only button.
        if (index == 0)
        {
            // The unbox only works if Unlock_CarsID was boxed as a uint.
            uint carID = (uint)vObj;

            DataLevelSendInfo levelInfo = new DataLevelSendInfo();
            levelInfo.ID = carID;
            // Sets up a shop-type level on the shop scene, with Parm carrying the car to buy.
            // After that, the buy-car UI opens for the same car.
            levelInfo.MainType = (uint)CompetitionType.COMPETITION_SHOP;
            levelInfo.SubType = 0;
            levelInfo.MapPrefab = "Scene_Shop";
            levelInfo.Parm = (int)carID;    //回传的商城需要购买的车辆

            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, levelInfo);

            //显示购买车辆界面
            ShowUIInfo showUIInfo = new ShowUIInfo();
            showUIInfo.UIName = "UIBuyCarInterface";
            showUIInfo.pSender = (uint)vObj;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
        }
    }

    private void OnClickReturn()
    {
        LogManager.Log("返回！");
        // Hides this panel by its registered UI name.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIOwnersRacingInterface");
    }
}
