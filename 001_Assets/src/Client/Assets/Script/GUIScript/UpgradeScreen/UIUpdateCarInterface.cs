/*
 * Runs the garage upgrade screen for one car. It shows a row of slot items for the selected tab
 * (main units, sub units or paint), keeps that tab in selectType and the chosen slot in m_curPos,
 * and routes a slot choice through ClickItem to the unit info pane, the attribute panel or the
 * paint pane. ShowUI takes the car, builds the slot items with InitMainUnitWithInfo, then
 * refreshInfo reloads the car and refills the items. Server results for item operations and paint
 * updates trigger a delayed refreshInfo. Panel animations are chained through showAction and the
 * two MoveEnd callbacks, which share moveType.
 */
using System.Collections.Generic;
using zenvodor.app.item;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using UnityEngine;

public class UIUpdateCarInterface : UIBase
{
    /// <summary>
    /// The numeric values are used in both directions: ShowUI casts PartScreenParamInfo.selectType
    /// to this enum, and ClickItem sends (int)selectType as backTab, so 1, 2 and 3 must match what
    /// other screens send.
    /// </summary>
    private enum UnitSelectedType { UnitType_Main = 1, UnitType_Sub = 2, UnitType_Paint = 3 }

    public Object togglePrefab;
    public GameObject colorPanel;

    public GameObject m_ItemPrefab;
    public Transform m_InitNode;
    public UIUnitInfoPane unitInfoPane;
    public UICarPaintPane m_paintPane;
    public UILabel btnMainUnitLabel;    //主件页签标签
    public UILabel btnSubUnitLabel;     //副件页签标签
    public UILabel btnPaintLabel;    //涂装页签标签

    public GameObject btnSubUnit;
    public GameObject btnPaint;
    public GameObject btnMainUnit;
    public UISprite btnSubLockSp;       //副件锁定spr
    public UIGrid grid;
    private Transform m_Trans;
    /// <summary>
    /// Slot items in creation order, so a list index equals the slot position. The UnitBtn+i
    /// handlers and m_curPos index into it directly. Only InitMainUnitWithInfo adds to it.
    /// </summary>
    private List<UIUpdateCarItem> m_MainUnitList = new List<UIUpdateCarItem>();

    private UnitSelectedType selectType = UnitSelectedType.UnitType_Main;
    private UIUpdateCarAttributesPanel attributePanel;

    public GameCarParameter currentCar;
    /// <summary>
    /// Local position of the first color toggle. Each next toggle moves 170 along x, so index 2
    /// sits at x = -940 + 340 = -600.
    /// </summary>
    private Vector3 startPos = new Vector3(-940, 530, 0);
    /// <summary>
    /// Reset to 0 on every tab switch and set from TargetItem.m_Pos in ClickItem.
    /// </summary>
    private int m_curPos = 0; //当前位置 暂用0号位

    private int currentColor;

    private List<Material> mats = new List<Material>();
    private UICarPort m_CarPort;
    /// <summary>
    /// Keeps the sub-unit unlock tip in showTips to at most one showing for this instance.
    /// </summary>
    private bool isShowTip = false;
    /// <summary>
    /// ClickItem sets this to true. reFreshInfoAgain reads it to decide whether a second refresh is
    /// still needed.
    /// </summary>
    private bool isInitItem = false;

    // Use this for initialization
    private void OnEnable()
    {
        // Cached because ShowUI finds the AttributePanel child through m_Trans.
        m_Trans = transform;
        // Registration is delayed 0.2 s by a string-named Invoke, so clicks or events that arrive
        // earlier are not handled here. Renaming registFun would silently break this call.
        Invoke("registFun", 0.2f);
    }

    private void registFun()
    {
        InitButtonMessage(transform);

        //打开配件界面按钮注册
        RegistFunctionWithButtonID(ButtonID.UIUpdateCar.OpenAccessoriesButton, OpenAccessoriesButtonOnClick);
        // Forwarded to attributePanel, which ShowUI assigns.
        RegistFunctionWithButtonID(ButtonID.UIMainInterface.CarModificationButton, CarModificationButtonOnClick);

        //主件页签注册
        RegistFunctionWithButtonID(ButtonID.UIUpdateCar.TabMainUnitButton, mainUnitButtonOnClick);

        //副件页签注册
        RegistFunctionWithButtonID(ButtonID.UIUpdateCar.TabSubUnitButton, subUnitButtonOnClick);

        //涂装页签
        RegistFunctionWithButtonID("UIUpdateCar_PaintBtn", PaintButtonOnClick);

        //绑定接收赛车列表信息（接受配件信息更改）
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ITEM_OPERATION_RESULT, OnHandleReceiveCarList);
        // Operation results carry a code that OnHandleCarOpt maps to a popup message.
        RegistEvent(GameEvent.WebEvent.kMSGIDX_RACE_CAR_OPT_RESULT, OnHandleCarOpt);
        // Paint changes and item operations both end in a delayed refreshInfo.
        RegistEvent(GameEvent.WebEvent.kMSGIDX_RACE_CAR_PAINTING_UPDATE, OnHandleCarPaintUpdate);
        RegistEvent(GameEvent.EventPart.EVENT_UP_STAR_MAIN_UNIT, OnHandleUnitUpstar);

        // Slot items get ButtonIDs UnitBtn+0 to UnitBtn+4 in InitMainUnitWithInfo. Each handler
        // needs m_MainUnitList to hold that index.
        RegistFunctionWithButtonID(ButtonID.UIUpdateCar.UnitBtn + 0, UnitBtnOnClick0);
        RegistFunctionWithButtonID(ButtonID.UIUpdateCar.UnitBtn + 1, UnitBtnOnClick1);
        RegistFunctionWithButtonID(ButtonID.UIUpdateCar.UnitBtn + 2, UnitBtnOnClick2);
        RegistFunctionWithButtonID(ButtonID.UIUpdateCar.UnitBtn + 3, UnitBtnOnClick3);
        RegistFunctionWithButtonID(ButtonID.UIUpdateCar.UnitBtn + 4, UnitBtnOnClick4);
    }

    private void OnDisable()
    {
        // Undoes every registration made in registFun, so the next OnEnable can register them
        // again.
        UnRegistFunctionWithButtonID(ButtonID.UIUpdateCar.OpenAccessoriesButton, OpenAccessoriesButtonOnClick);
        UnRegistFunctionWithButtonID(ButtonID.UIUpdateCar.TabMainUnitButton, mainUnitButtonOnClick);
        UnRegistFunctionWithButtonID(ButtonID.UIUpdateCar.TabSubUnitButton, subUnitButtonOnClick);

        UnRegistFunctionWithButtonID("UIUpdateCar_PaintBtn", PaintButtonOnClick);
        UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.CarModificationButton, CarModificationButtonOnClick);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ITEM_OPERATION_RESULT, OnHandleReceiveCarList);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_RACE_CAR_OPT_RESULT, OnHandleCarOpt);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_RACE_CAR_PAINTING_UPDATE, OnHandleCarPaintUpdate);
        UnRegistEvent(GameEvent.EventPart.EVENT_UP_STAR_MAIN_UNIT, OnHandleUnitUpstar);

        UnRegistFunctionWithButtonID(ButtonID.UIUpdateCar.UnitBtn + 0, UnitBtnOnClick0);
        UnRegistFunctionWithButtonID(ButtonID.UIUpdateCar.UnitBtn + 1, UnitBtnOnClick1);
        UnRegistFunctionWithButtonID(ButtonID.UIUpdateCar.UnitBtn + 2, UnitBtnOnClick2);
        UnRegistFunctionWithButtonID(ButtonID.UIUpdateCar.UnitBtn + 3, UnitBtnOnClick3);
        UnRegistFunctionWithButtonID(ButtonID.UIUpdateCar.UnitBtn + 4, UnitBtnOnClick4);
    }

    private object CarModificationButtonOnClick(object arg)
    {
        attributePanel.CarModificationButtonOnClick(arg);
        return null;
    }

    private object UnitBtnOnClick0(object arg)
    {
        LogManager.Log("unitBtn0 clicked！");
        // The item handles its own click; this handler does not call ClickItem directly.
        m_MainUnitList[0].ClickItem();
        return null;
    }

    private object UnitBtnOnClick1(object arg)
    {
        LogManager.Log("unitBtn1 clicked！");
        m_MainUnitList[1].ClickItem();
        return null;
    }

    private object UnitBtnOnClick2(object arg)
    {
        LogManager.Log("unitBtn2 clicked！");
        m_MainUnitList[2].ClickItem();
        return null;
    }

    private object UnitBtnOnClick3(object arg)
    {
        LogManager.Log("unitBtn3 clicked！");
        m_MainUnitList[3].ClickItem();
        return null;
    }

    private object UnitBtnOnClick4(object arg)
    {
        LogManager.Log("unitBtn4 clicked！");
        m_MainUnitList[4].ClickItem();
        return null;
    }

    private object OnHandleUnitUpstar(object pSender)
    {
        Vector3 pos = new Vector3();
        pos.y = -800;
        // Steps 350 per slot from -700: slot 0 gives -700, slot 2 gives 0.
        pos.x = (-700 + (int)m_curPos * 350);

        uint beforeLevel = currentCar.mMainUnitList[(uint)m_curPos].m_UnitInfo.Level;

        // Opens the grade-up screen with the car and the current slot packed in
        // ScreenInfoForUnitUpGrade.
        ShowUIInfo info = new ShowUIInfo();
        info.UIName = "UIUnitUpdateGrade";
        ScreenInfoForUnitUpGrade tmp = new ScreenInfoForUnitUpGrade();
        tmp.carData = currentCar;
        tmp.pos = (uint)m_curPos;
        info.pSender = tmp;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
        // The unlock check runs 2.5 s later, after the grade-up screen has been shown.
        Invoke("showTips", 2.5f);
        return null;
    }

    private void showTips()
    {
        // Uses == rather than >=, so the tip only fires when the star sum lands exactly on
        // SubUnit_Unlock. With a threshold of 10, a rise from 9 to 10 shows it, but a rise from 9
        // to 11 does not.
        if (getMainUnitStarSum() == currentCar.m_Info.SubUnit_Unlock && !isShowTip)
        {
            isShowTip = true;
            UITipShowInfo showInfo = new UITipShowInfo("提示", "配件开启,赶紧去改装配件吧！", new string[] { "改装配件" }, null, OnUITipButtonClicked3, null, false, true);
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, showInfo);
        }
    }

    /// <summary>
    /// 提示后回调
    /// </summary>
    /// <param name="index"></param>
    /// <param name="vObj"></param>
    private void OnUITipButtonClicked3(int index, object vObj)
    {
        LogManager.Log("点击了按钮" + index);

        // The tip built in showTips has a single button, so index 0 is the only value it reports.
        if (index == 0)//改装配件
        {
            //跳转到改装配件界面
            btnSubUnit.GetComponent<UIToggle>().value = true;
            // Same tab switch as subUnitButtonOnClick, but without the unlock check, because this
            // tip only appears once the threshold is met.
            selectType = UnitSelectedType.UnitType_Sub;
            m_curPos = 0;
            FillMainUnitWithInfo(currentCar);
        }
    }

    private object OnHandleCarOpt(object pSender)
    {
        // pSender must be a NotifyRaceCarOptResult. The as cast yields null for any other type,
        // and reading result would then throw.
        NotifyRaceCarOptResult tmpInfo = pSender as NotifyRaceCarOptResult;
        string tip = string.Empty;
        // Each listed result code is cast from ERaceCarOptResultInfo to ERaceCarOptResult and
        // mapped to a message. An unlisted code leaves tip empty.
        switch (tmpInfo.result)
        {
            case (ERaceCarOptResult)ERaceCarOptResultInfo.ERaceCarOptResultInfo_Success:
                // Only success also plays the spray sound.
                SoundManager.Singleton().m_SoundEffect.Play("Button_Spray");
                tip = "操作成功！";
                break;
            case (ERaceCarOptResult)ERaceCarOptResultInfo.ERaceCarOptResultInfo_ServerError:
                tip = "内部错误！";
                break;
            case (ERaceCarOptResult)ERaceCarOptResultInfo.ERaceCarOptResultInfo_CarIdNOTExsit:
                tip = "赛车ID不存在！";
                break;
            case (ERaceCarOptResult)ERaceCarOptResultInfo.ERaceCarOptResultInfo_CarAlreadyExsit:
                tip = "加赛车失败, 已有同款赛车！";
                break;
            case (ERaceCarOptResult)ERaceCarOptResultInfo.ERaceCarOptResultInfo_ItemIdNotCorrect:
                tip = "主件或配件ID错误！";
                break;
            case (ERaceCarOptResult)ERaceCarOptResultInfo.ERaceCarOptResultInfo_ErrItemGroup:
                tip = "物品组ID错误, 不是主件跟配件！";
                break;
            case (ERaceCarOptResult)ERaceCarOptResultInfo.ERaceCarOptResultInfo_ErrMainUnit:
                tip = "不是主件类型！";
                break;
            case (ERaceCarOptResult)ERaceCarOptResultInfo.ERaceCarOptResultInfo_ErrSubUnit:
                tip = "不是配件类型！";
                break;
            case (ERaceCarOptResult)ERaceCarOptResultInfo.ERaceCarOptResultInfo_ErrMainIndex:
                tip = "主件索引槽错误！";
                break;
            case (ERaceCarOptResult)ERaceCarOptResultInfo.ERaceCarOptResultInfo_ErrSubIndex:
                tip = "配件索引槽错误！";
                break;
            case (ERaceCarOptResult)ERaceCarOptResultInfo.ERaceCarOptResultInfo_ErrNoSubUnit:
                tip = "没有装备此类型配件！";
                break;
            case (ERaceCarOptResult)ERaceCarOptResultInfo.ERaceCarOptResultInfo_ErrRequst:
                tip = "请求参数错误！";
                break;
            case (ERaceCarOptResult)ERaceCarOptResultInfo.ERaceCarOptResultInfo_NoMoneny:
                tip = "金钱不足！";
                break;
        }
        // An empty tip means an unlisted code, and no popup is shown.
        if (!string.Equals(tip, string.Empty))
        {
            UITipShowInfo showInfo = new UITipShowInfo("提示", tip, new string[] { "确定" }, null, null, null, true, true);
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, showInfo);
        }
        return null;
    }

    private object OnHandleReceiveCarList(object pSender)
    {
        // Delayed by 0.5 s and done by name. Any argument is ignored; refreshInfo reloads
        // everything from the user carport.
        Invoke("refreshInfo", 0.5f);

        return null;
    }

    private object OnHandleCarPaintUpdate(object pSender)
    {
        Invoke("refreshInfo", 0.2f);
        return null;
    }

    private void refreshInfo()
    {
        // Fetches the fresh DataCarInfo by the car's unique id and reinitialises currentCar in
        // place, so every holder of this object sees the new data.
        DataCarInfo carInfo = DataUserManager.Singleton().GetUserCarPort().GetCarDataWithUniID(currentCar.m_Data.m_UniID);
        currentCar.InitWithConfig(currentCar.mCarID, carInfo);

        // The lock sprite is updated before the refill. isUpdate=true is passed on to ClickItem,
        // which uses it to replay the sub-tab animation on the same slot.
        setSubUnitStatus();
        FillMainUnitWithInfo(currentCar, true);
    }

    private void setSubUnitStatus()
    {
        // Uses >=, unlike showTips, so the lock stays hidden once the sum passes the threshold.
        if (getMainUnitStarSum() >= currentCar.m_Info.SubUnit_Unlock)//配件开启
        {
            btnSubLockSp.gameObject.SetActive(false);
        }
        else
        {
            btnSubLockSp.gameObject.SetActive(true);
        }
    }

    private int getMainUnitStarSum()
    {
        int sum = 0;
        {
            // Always sums exactly five slots, so m_MainUnit must have at least five entries. For
            // example, config levels 2, 2, 3, 1, 2 give 10.
            for (int i = 0; i < 5; i++)
            {
                // The level comes from the config entry for the unit's item id, not from the
                // runtime unit info.
                DataConfigMainUnitInfo levelConfig= DataConfigMainUnit.Singleton().getMainUnitConfigInfo(currentCar.m_Data.m_MainUnit[i].m_ID);
                sum += (int)levelConfig.Level;
            }
        }
        return sum;
    }

    private void Awake()
    {
        // Clears pending paint changes once, when the component is first loaded.
        m_paintPane.clearChangeList();
    }

    // Use this for initialization
    private void Start()
    {
        SetTitle("车库");
        SoundManager.Singleton().m_SoundBackground.PlayUnitSoundBackground();
        // Deferred by 0.1 s. By then selectType may already have been set by ShowUI from a
        // PartScreenParamInfo.
        Invoke("refreshBtn", 0.1f);
    }

    private void refreshBtn()
    {
        // Turns on the toggle that matches selectType; any other value falls through to the
        // sub-unit toggle.
        if (selectType == UnitSelectedType.UnitType_Main)
            btnMainUnit.GetComponent<UIToggle>().value = true;
        else if (selectType == UnitSelectedType.UnitType_Paint)
        {
            btnPaint.GetComponent<UIToggle>().value = true;
        }
        else
            btnSubUnit.GetComponent<UIToggle>().value = true;
        // Needs attributePanel, which ShowUI assigns.
        setPaintPaneShow(selectType == UnitSelectedType.UnitType_Paint);
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void ReturnButtonOnClick(GameObject obj)
    {
        // Screens are hidden by name through the UI event.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIUpdateCarInterface");
        LogManager.Log("返回！");
    }

    private object OpenAccessoriesButtonOnClick(object arg)
    {
        LogManager.Log("打开配件界面！");
        return null;
    }

    private object PaintButtonOnClick(object arg)
    {
        LogManager.Log("点击涂装按钮！");
        //显示涂装界面
        setPaintPaneShow(true);
        // The paint pane is shown first. FillMainUnitWithInfo then passes isPaint, so ClickItem
        // refreshes the paint pane and returns early.
        selectType = UnitSelectedType.UnitType_Paint;
        m_curPos = 0;
        FillMainUnitWithInfo(currentCar);

        return null;
    }

    private object subUnitButtonOnClick(object arg)
    {
        LogManager.Log("点击配件按钮！");
        // When locked, the sub toggle is switched back off and the previous tab's toggle is turned
        // on: main if main was selected, otherwise paint. selectType is left unchanged.
        if (getMainUnitStarSum() < currentCar.m_Info.SubUnit_Unlock)
        {
            btnSubUnit.GetComponent<UIToggle>().value = false;
            if (selectType == UnitSelectedType.UnitType_Main)
                btnMainUnit.GetComponent<UIToggle>().value = true;
            else
                btnPaint.GetComponent<UIToggle>().value = true;


            // The message includes the car's threshold. The bracketed hex code and [-] are NGUI
            // color markup around part of the text.
            UITipShowInfo showInfo = new UITipShowInfo("提示", "配件开启需要[00ee00]主件改装[-]总星数达到" + currentCar.m_Info.SubUnit_Unlock + "星", new string[] { "改装主件" }, null, null, null, true, true);
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, showInfo);
            return null;
        }
        // Hides the paint pane, which shows the attribute panel again.
        setPaintPaneShow(false);
        selectType = UnitSelectedType.UnitType_Sub;
        m_curPos = 0;
        FillMainUnitWithInfo(currentCar);
        return null;
    }

    private object mainUnitButtonOnClick(object arg)
    {
        LogManager.Log("点击主件按钮！");
        // setPaintPaneShow(false) brings the attribute panel back before the items are refilled.
        setPaintPaneShow(false);
        selectType = UnitSelectedType.UnitType_Main;
        m_curPos = 0;
        FillMainUnitWithInfo(currentCar);

        return null;
    }

    private void setPaintPaneShow(bool b)
    {
        // The paint pane and the attribute panel are always toggled to opposite states.
        m_paintPane.gameObject.SetActive(b);
        attributePanel.gameObject.SetActive(!b);
    }

    /// <summary>
    /// 界面创建时会实时传当前的指针过来
    /// </summary>
    public override void ShowUI(object pSender)
    {
        // The base class runs first.
        base.ShowUI(pSender);
        // A null sender reuses the existing items with the current car. No items are created and
        // the AttributePanel lookup is skipped.
        if (pSender == null)
        {
            FillMainUnitWithInfo(currentCar);
            return;
        }

        int index = 0;
        // A bare car opens on slot 0 and keeps the current selectType.
        if (pSender is GameCarParameter)
        {
            currentCar = pSender as GameCarParameter;
            index = 0;
        }
        else if (pSender is PartScreenParamInfo)
        {
            // A failure part-way leaves any fields already assigned, and the log shows the index
            // and selectType values reached so far.
            try
            {
                currentCar = (pSender as PartScreenParamInfo).carInfo;
                index = (pSender as PartScreenParamInfo).partPos;
                selectType = (UnitSelectedType)(pSender as PartScreenParamInfo).selectType;
            }
            catch (System.Exception)
            {
                UnityEngine.Debug.LogError( " PartScreenParamInfo:" + index + " selectType:" + selectType.ToString());
            }
        }

        // m_Father gives the attribute panel a reference back to this screen.
        attributePanel = m_Trans.FindChild("AttributePanel").GetComponent<UIUpdateCarAttributesPanel>();
        attributePanel.m_Father = this;

        // Creates one item per main unit and selects the slot index, which must be in range.
        InitMainUnitWithInfo(currentCar, index);
        // Reloads the car from the carport straight after the items exist.
        refreshInfo();
        //如果在多次拍照返回过程中，出现初始化车不成功情况，此时、0.5秒后会再自动进行一次车辆初始化
        Invoke("reFreshInfoAgain", 0.5f);
        LogManager.Log("当前车：" + currentCar.m_Info.Name);
    }

    private void reFreshInfoAgain()
    {
        // Runs only if no ClickItem has happened since the screen started.
        if(!isInitItem)refreshInfo();
    }

    public override void HideUI(string Name)
    {
        base.HideUI(Name);
        // Restores the original tattoo on the carport's current car, dropping any paint preview.
        UICarPort.Singleton().GetCurrentCar().mCarPlant.ResumeOriginTattoo();
    }

    private void FillMainUnitWithInfo(GameCarParameter TargetInfo,bool isUpdate = false)
    {
        // Guards every tab refill, including ones triggered from popups before any car is set.
        if (currentCar == null)
        {
            return;
        }

        //主件数据
        if (selectType == UnitSelectedType.UnitType_Main)
        {
            // Main tab: each item is bound to the main unit at its own index.
            for (uint i = 0; i < currentCar.mMainUnitList.Count; i++)
            {
                UIUpdateCarItem tmp = m_MainUnitList[(int)i];
                tmp.InitWithFather(this, (uint)i, currentCar.mMainUnitList[(uint)i]);
            }
        }
        //副件数据
        else if (selectType == UnitSelectedType.UnitType_Sub)
        {
            // Sub tab: the main-unit count sets the number of slots, and each item is bound to the
            // sub unit at the same index.
            for (uint i = 0; i < currentCar.mMainUnitList.Count; i++)
            {
                UIUpdateCarItem tmp = m_MainUnitList[(int)i];
                tmp.InitWithFatherSubUnit(this, (uint)i, currentCar.mSubUnitList[(uint)i]);
            }
        }
        else if (selectType == UnitSelectedType.UnitType_Paint)
        {
            // Paint tab: always five items, with no unit data.
            for (uint i = 0; i < 5; i++)
            {
                UIUpdateCarItem tmp = m_MainUnitList[(int)i];
                tmp.InitWithFatherPaint(this, (uint)i);
            }
        }
        // Re-selects the current slot with no init, open or tip. isPaint sends the paint tab down
        // ClickItem's early exit.
        if (m_MainUnitList.Count > 0)
            ClickItem(m_MainUnitList[m_curPos], false, false, false,isUpdate,selectType == UnitSelectedType.UnitType_Paint);
    }

    private void InitMainUnitWithInfo(GameCarParameter TargetInfo, int pos)
    {
        // Called once from ShowUI. Each call adds new items to m_MainUnitList.
        for (uint i = 0; i < currentCar.mMainUnitList.Count; i++)
        {
            GameObject NewItem = (GameObject)Instantiate(m_ItemPrefab);
            UIUpdateCarItem CarItem = NewItem.GetComponent<UIUpdateCarItem>();

            // Parents the item under m_InitNode.
            OtherTool.FixTransformParent(m_InitNode, CarItem.transform);

            CarItem.name = "Item_" + i;

            if (selectType == UnitSelectedType.UnitType_Main)
            {
                CarItem.InitWithFather(this, i, currentCar.mMainUnitList[(uint)i]);
            }
            else if (selectType == UnitSelectedType.UnitType_Paint)
            {
                CarItem.InitWithFatherPaint(this, i);
            }
            else
            {
                CarItem.InitWithFatherSubUnit(this, i, currentCar.mSubUnitList[(uint)i]);
            }
            // The ButtonID links the item to the UnitBtnOnClick handlers. Only IDs 0 to 4 have
            // handlers registered.
            CarItem.gameObject.GetComponent<UIButtonMessage>().ButtonID = ButtonID.UIUpdateCar.UnitBtn + i;

            // Reset here; grid.Reposition then lays out all items.
            CarItem.transform.localPosition = new Vector3(0, 0, 0);

            // Every item starts off; ClickItem turns on only the selected one.
            CarItem.GetComponent<UIToggle>().value = false;

            m_MainUnitList.Add(CarItem);
        }
        grid.Reposition();
        if (m_MainUnitList.Count > 0)
        {
            // isInit=true is passed on to the attribute panel refresh.
            ClickItem(m_MainUnitList[pos], true);
        }
    }
    /// <summary>
    /// showAction sets moveType to choose a follow-up animation. The MoveEnd callbacks read it to
    /// start the second panel move. MoveType_Null means there is no follow-up.
    /// </summary>
    private int MoveType_Null=0;
    private int MoveType_AttUp=1;
    private int MoveType_AttDown=2;
    private int MoveType_UnitIn=3;
    private int MoveType_UnitOut=4;
    private int moveType;

    /// <summary>
    /// Previous tab and slot, both updated at the end of showAction. oldPos starts at 0.
    /// </summary>
    private UnitSelectedType oldType=UnitSelectedType.UnitType_Main;
    private int oldPos;
    /// <summary>
    /// Picks the first animation from the old and new tab and whether the relevant sub slots hold a
    /// unit. For example, on the Sub tab, moving from a filled slot to an empty one sets AttUp: the
    /// info pane slides out with inToOut(false), then unitInfoPaneMoveEnd moves the attribute panel
    /// downToUp.
    /// </summary>
    private void showAction()
    {
        moveType = MoveType_Null;
        if (selectType==oldType)
        {
            // Main to main: only the info pane animates, and moveType stays Null.
            if (selectType==UnitSelectedType.UnitType_Main)
            {
                unitInfoPane.inToOut();
            }
            else
            {
                if (currentCar.mSubUnitList[(uint)oldPos].m_UnitInfo!=null)
                {
                    if (currentCar.mSubUnitList[(uint)m_curPos].m_UnitInfo != null)
                    {
                        moveType = MoveType_AttDown;
                        unitInfoPane.inToOut();
                    }
                    else
                    {
                        moveType = MoveType_AttUp;
                        unitInfoPane.inToOut(false);
                    }
                }
                else
                {
                    // Empty to filled sets UnitIn: the attribute panel moves upToDown first, then
                    // attPaneMoveEnd brings the info pane back in.
                    if (currentCar.mSubUnitList[(uint)m_curPos].m_UnitInfo != null)
                    {
                        moveType = MoveType_UnitIn;
                        attributePanel.upToDown();
                    }
                    else
                    {
                        moveType = MoveType_AttUp;
                        unitInfoPane.inToOut(false);
                    }
                }
            }
        }
        else
        {
            // Switching into Main looks at the old sub slot, indexed by oldPos, to pick the
            // animation.
            if (selectType==UnitSelectedType.UnitType_Main)
            {
                if (currentCar.mSubUnitList[(uint)oldPos].m_UnitInfo!=null)
                {
                    unitInfoPane.inToOut();
                }
                else
                {
                    moveType = MoveType_UnitIn;
                    attributePanel.upToDown();
                }
            }
            else
            {
                // Switching into Sub looks at the new sub slot.
                if (currentCar.mSubUnitList[(uint)m_curPos].m_UnitInfo!=null)
                {
                    unitInfoPane.inToOut();
                }
                else
                {
                    moveType = MoveType_AttUp;
                    unitInfoPane.inToOut(false);
                }
            }
        }
        oldType = selectType;
        oldPos = m_curPos;
    }

    /// <summary>
    /// Called when the attribute panel animation ends. Only UnitIn and UnitOut have a follow-up.
    /// </summary>
    public void attPaneMoveEnd()
    {
        LogManager.Log("moveType:"+moveType);
        if (moveType == MoveType_Null) return;

        if (moveType == MoveType_UnitIn)
        {
            unitInfoPane.outToIn(false);
        }
        else if (moveType == MoveType_UnitOut)
        {
            unitInfoPane.inToOut(false);
        }
    }

    /// <summary>
    /// Called when the info pane animation ends. Only AttUp and AttDown have a follow-up.
    /// </summary>
    public void unitInfoPaneMoveEnd()
    {
        LogManager.Log("moveType:" + moveType);
        if (moveType == MoveType_Null) return;

        if (moveType == MoveType_AttUp)
        {
            attributePanel.downToUp();
        }
        else if (moveType == MoveType_AttDown)
        {
            attributePanel.upToDown();
        }
    }

    public void ClickItem(UIUpdateCarItem TargetItem, bool isInit = false, bool needOpen = false, bool showTip = false,bool isUpdate = false,bool isPaint = false)
    {
        // Marks that a selection has happened, so reFreshInfoAgain skips its retry.
        isInitItem = true;
        TargetItem.GetComponent<UIToggle>().value = true;
        // m_curPos is updated before the compare with oldPos below.
        m_curPos = (int)TargetItem.m_Pos;

        // Paint selection returns before showAction, so oldPos and oldType are not updated.
        if (isPaint)
        {
            m_paintPane.RefreshCarPaintPanel(currentCar, (uint)m_curPos);
            return;
        }
        // Reselecting the same slot and tab animates only when it is an update on the Sub tab. Any
        // other change schedules showAction after 0.3 s.
        if (oldPos == m_curPos && oldType == selectType)
        {
            if (isUpdate&&selectType==UnitSelectedType.UnitType_Sub)
                Invoke("showAction", 0.3f);
        }
        else
        {
            Invoke("showAction", 0.3f);
        }


        if (selectType == UnitSelectedType.UnitType_Main)
        {
            unitInfoPane.InitWithFather(this, (uint)m_curPos, currentCar.mMainUnitList[(uint)m_curPos], isUpdate);
            attributePanel.RefreshCarAttributePanel(currentCar, TargetItem.m_Pos, isInit);
        }
        else
        {
            // The Sub tab refreshes the attribute panel with the extra true flag.
            unitInfoPane.InitWithFatherSubUnit(this, (uint)m_curPos, currentCar.mSubUnitList[(uint)m_curPos], isUpdate);
            attributePanel.RefreshCarAttributePanel(currentCar, TargetItem.m_Pos, isInit, true);
            // For an empty sub slot (m_ItemID 0) with needOpen set, it checks the owned items of
            // main type 2 whose sub type is the slot position plus 1. For slot 1 that sub type is
            // 2. With none owned a tip is shown; otherwise the pack screen opens.
            if (needOpen && currentCar.mSubUnitList[(uint)m_curPos].m_ItemID == 0)
            {
                if (DataUserManager.Singleton().GetItemDataManager().GetListByMainSubType(2, TargetItem.m_Pos + 1).Count < 1)
                {
                    UITipShowInfo showInfo = new UITipShowInfo(Localization.Get("UITIP_HINT", true), TargetItem.getNoneSubUnitTip(), new string[] { Localization.Get("前往夺宝赛", true) }, null, OnUITipButtonClicked4, null, true, true);
                    SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, showInfo);
                }
                else
                {
                    // backScreenId, backTab and carInfo let the pack screen return here on the
                    // same tab and car.
                    ShowPackAndBackInfo tmpInfo = new ShowPackAndBackInfo();
                    tmpInfo.mainType = 2;
                    tmpInfo.subType = (int)TargetItem.m_Pos + 1;
                    tmpInfo.backScreenId = "UIUpdateCarInterface";
                    tmpInfo.backTab = (int)selectType;
                    tmpInfo.carInfo = currentCar;
                    ShowUIInfo info = new ShowUIInfo();
                    info.UIName = "UIPack";
                    info.pSender = tmpInfo;
                    SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
                }
            }
            // The lock tip is shown only on the Sub and Paint branch.
            if (showTip)
            {
                UITipShowInfo showInfo = new UITipShowInfo("提示", TargetItem.getLockTip(), new string[] { "确定" }, null, null, null, true, true);
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, showInfo);
            }
        }
    }

    private void OnUITipButtonClicked4(int index, object obj = null)
    {
        LogManager.Log("点击了按钮" + index);

        // The tip built in ClickItem has one button, so only index 0 can arrive from it.
        if (index == 0)//夺宝赛
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIDistanceChallengeInterface");
        }
        else if (index == 1)//宝石商店
        {
            ShowUIInfo uiInfo = new ShowUIInfo();
            uiInfo.UIName = "UIShop";
            // The shop type enum is sent as a uint in pSender.
            uiInfo.pSender = System.Convert.ToUInt32(ShopType.Shop_Mater);
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, uiInfo);
        }
    }

    private void OnUITipButtonClicked2(int index, object vObj)
    {
        LogManager.Log("点击了按钮" + index);

        if (index == 0)//改装主件
        {
            //跳转到改装主件界面
            btnMainUnit.GetComponent<UIToggle>().value = true;
            // Unlike the other tab switches, m_curPos is not reset here, so the previous slot
            // stays selected.
            selectType = UnitSelectedType.UnitType_Main;
            FillMainUnitWithInfo(currentCar);
        }
    }

    /// <summary>
    /// One toggle is made per color index. The toggle's name holds its index, which
    /// ShowCurrentColor and SwitchToColorPrintInterface parse back.
    /// </summary>
    private void InitColorToggles(int colorCount)
    {
        if (colorCount <= 0)
            return;
        for (int i = 0; i < colorCount; i++)
        {
            GameObject colorToggle = CreateNewColorTog(i);
            UIToggle UToggle = colorToggle.GetComponent<UIToggle>();
            ShowCurrentColor(UToggle);

            UIEventListener.Get(colorToggle).onClick = SwitchToColorPrintInterface;
            //根据当前车辆的配置文件确定当前颜色
            if (currentCar.m_Data != null && currentCar.m_Data.m_Color == (uint)i)
            {
                // Selected when it matches the car's stored color. With no m_Data, the first
                // toggle is selected instead.
                UToggle.value = true;
            }
            else if (i == 0 && currentCar.m_Data == null)
            {
                UToggle.value = true;
            }
            else UToggle.value = false;
            LogManager.Log("Toggle" + colorToggle.name + " Value:" + UToggle.value);
        }
    }

    private GameObject CreateNewColorTog(int index)
    {
        // Returns null when no prefab is assigned.
        if (togglePrefab == null)
        {
            Debug.LogError("Waring:NO ColorItem Prefab!");
            return null;
        }
        GameObject newColor = (GameObject)Instantiate(togglePrefab);
        // Parented under colorPanel and given the same layer as the panel.
        newColor.transform.parent = colorPanel.transform;
        //设置为同一层
        NGUITools.SetLayer(newColor, colorPanel.layer);
        newColor.transform.localPosition = new Vector3(startPos.x + index * 170, startPos.y, startPos.z);
        newColor.transform.localScale = Vector3.one;
        // The name is the index as text; other methods read it back with int.Parse.
        newColor.name = index.ToString();

        return newColor;
    }

    private void ShowCurrentColor(UIToggle toggle)
    {
        // The toggle name must parse as an int, as set in CreateNewColorTog.
        int colorIndex = int.Parse(toggle.name);
        // Looks up the material through the car's Colour_ID entry at this index.
        Material rx = ResourcesManager.Singleton().LoadCarMaterial(currentCar.m_Info.Colour_ID[colorIndex]);
        if (rx != null)
        {
            toggle.transform.FindChild("Background").GetComponent<UIWidget>().color = rx.color;
        }
        else
        {
            // Fallback color: the first shared material of the mesh under "Car_Mesh" on the
            // carport's current car.
            m_CarPort = UICarPort.Singleton();
            toggle.transform.FindChild("Background").GetComponent<UIWidget>().color = OtherTool.GetChildWithName("Car_Mesh", m_CarPort.GetCurrentCar().m_CarMesh.transform).GetComponentInChildren<MeshFilter>().renderer.sharedMaterials[0].color;
        }
        // Added even when null, so mats stays aligned with toggle indices.
        mats.Add(rx);
    }

    private void SwitchToColorPrintInterface(GameObject toggle)
    {
        //点当前颜色则不进行刷新操作
        if (currentCar.m_Data.m_Color == int.Parse(toggle.name))
        {
            return;
        }
        currentColor = int.Parse(toggle.name);

        ShowUIInfo uiInfo = new ShowUIInfo();
        uiInfo.UIName = "UIShowCarDetailInterface";
        // The chosen color index is passed as pSender to the detail screen.
        uiInfo.pSender = currentColor;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, uiInfo);
    }

    private void OnClickReturn()
    {
        LogManager.Log("返回");

        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIUpdateCarInterface");
        // Restores the normal background music, which Start had switched.
        SoundManager.Singleton().m_SoundBackground.PlaySoundBackground();
    }
}
