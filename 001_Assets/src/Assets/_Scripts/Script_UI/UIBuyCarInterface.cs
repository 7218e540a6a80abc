/*
 * Runs the car purchase screen, keeping the shop car port, attribute panel, page indicator and the
 * user's selected car in step. Setup runs when a level-init-finished event arrives, or directly
 * from Start if a Scene_Shop object exists. Setup caches the car port, attribute panel and page
 * control, and hooks the page control to ChangeCar. Button handlers and the listener are
 * registered 0.3 s after enabling and removed on disable. Each car change moves the port,
 * refreshes the panel and indicator, and stores the selection in DataUserCarPort.
 */
using System;
using UnityEngine;

public class UIBuyCarInterface : UIBase
{
    DataUserInfo userInfo;

    private UIShopCarPort m_CarPort;
    private UIBuyCarAttributesPanel m_AttributesPanel;
    private ShowCurrentPagePointsControl showPage;
    public GameObject bottomPanel;

    public void SwitchInterface(bool showBottom)
    {
        if (showBottom)
        {
            // The target passed to UISlideIn is 360 units below the panel's current local
            // position; a panel at y = 0 gets a target of y = -360. Hiding skips any animation and
            // simply deactivates the panel.
            UISlideIn(bottomPanel,
                        new Vector3(bottomPanel.transform.localPosition.x,
                        bottomPanel.transform.localPosition.y - 360,
                        bottomPanel.transform.localPosition.z));
        }
        else
        {
            bottomPanel.SetActive(false);
        }
    }

    void Awake()
    {
        // Only the MainPanel child is set up here; registerEvent later runs InitButtonMessage on
        // the whole transform.
        InitButtonMessage(OtherTool.GetChildWithName("MainPanel", this.transform));
    }

    /// <summary>
    /// True while listeners and button handlers are registered. OnDisable clears it so the next
    /// enable registers them again.
    /// </summary>
    private bool IsInit;

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
        LogManager.Log("MainInterface : ShowUI");
    }

    private object OnHandleListenInitLevelFinish(object pSender)
    {
        // Each reference is fetched only once, so repeated init events reuse the cached objects.
        if (m_CarPort == null)
        {
            m_CarPort = UIShopCarPort.Singleton();
        }

        if (m_AttributesPanel == null)
            m_AttributesPanel = gameObject.GetComponentInChildren<UIBuyCarAttributesPanel>();
        m_AttributesPanel.SwitchCar(m_CarPort.GetCurrentCar());
        m_CarPort.EnableShow();

        if (showPage == null)
            showPage = OtherTool.GetChildWithName("ShowPagePanel", transform).GetComponent<ShowCurrentPagePointsControl>();
        if (showPage != null)
        {
            showPage.toggleSpan = 90.0f;
            showPage.canClick = true;
            // Page count and current page come from the car port, so the indicator starts on the
            // car the port shows.
            showPage.PageCount = m_CarPort.GetCarCount();
            showPage.CurrentPage = m_CarPort.GetCurrentPos();
            showPage.ShowSwitchButton = false;
            // Clicking a page in the indicator calls ChangeCar with that page index.
            showPage.ChangePage = ChangeCar;
        }


        // Plays the current car's clip on the girls sound channel.
        SoundManager.Singleton().m_SoundGirls.Play(m_CarPort.GetCurrentCar().m_CarConfig.Audio_ID);
        return null;
    }

    void Start()
    {
        userInfo = DataUserManager.Singleton().GetUserInfo();

        // registerEvent runs only 0.3 s after enabling, so the init listener is not yet attached
        // here. When the shop scene already exists, setup runs directly instead.
        if (GameObject.Find("Scene_Shop") != null)
        {
            OnHandleListenInitLevelFinish(null);
        }
        SetTitle("车辆购买");
    }


    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable() 
    {
        // Delays registration by 0.3 s through Unity's Invoke.
        this.Invoke("registerEvent", 0.3f);    
    }

    private void registerEvent()
    {
        // Stops a second enable from registering the same handlers twice.
        if (IsInit)
        {
            return;
        }
        IsInit = true;
        InitButtonMessage(this.transform);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleListenInitLevelFinish);
        RegistFunctionWithButtonID(ButtonID.UIMainInterface.ShowCarDetailButton, ShowCarDetailButtonOnClick);
        RegistFunctionWithButtonID(ButtonID.UIMainInterface.PrevoiusCarButton, PreviousCarButtonOnClick);
        RegistFunctionWithButtonID(ButtonID.UIMainInterface.NextCarButton, NextCarButtonOnClick);
    }


    void OnDisable()
    {
        IsInit = false;
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleListenInitLevelFinish);
        UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.ShowCarDetailButton, ShowCarDetailButtonOnClick);
        UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.PrevoiusCarButton, PreviousCarButtonOnClick);
        UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.NextCarButton, NextCarButtonOnClick);
    }

    public object PreviousCarButtonOnClick(object arg)
    {
        // Does nothing unless the port reports a left move is possible. The move must happen
        // before GetCurrentCar so the new car is read.
        if (m_CarPort.GetIsMoveLeft())
        {
            m_CarPort.SetMoveLeft();
            UICarPortCar car = m_CarPort.GetCurrentCar();
            m_AttributesPanel.SwitchCar(car);
            // Stores the selection in user data by the car's TypeId.
            DataUserManager.Singleton().GetUserCarPort().SwitchCar(car.m_CarConfig.TypeId);
            showPage.CurrentPage = m_CarPort.GetCurrentPos();
            SoundManager.Singleton().m_SoundGirls.Play(car.m_CarConfig.Audio_ID);
        }

        return null;
    }

    public object NextCarButtonOnClick(object arg)
    {
        if (m_CarPort.GetIsMoveRight())
        {
            m_CarPort.SetMoveRight();
            UICarPortCar car = m_CarPort.GetCurrentCar();
            m_AttributesPanel.SwitchCar(car);
            DataUserManager.Singleton().GetUserCarPort().SwitchCar(car.m_CarConfig.TypeId);
            showPage.CurrentPage = m_CarPort.GetCurrentPos();
            SoundManager.Singleton().m_SoundGirls.Play(car.m_CarConfig.Audio_ID);
        }

        return null;
    }

    //-------------可选：根据按钮ID注册方法------
    //在Inspector中注册按钮的ID，监听的方法必须带参数，即使不会用到，依然需要声明方法的形参
    //---------------------------
    //显示汽车详情
    private object ShowCarDetailButtonOnClick(object arg)
    {
        LogManager.Log("打开汽车展示界面！");
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIShowCarDetailInterface");
        return null;
    }

    private int ClickCount;

    /// <summary>
    /// ClickCount grows on each call. UIDebug opens only when the debug flag is set, at least two
    /// calls have been made and the current car's mCarID is 1016.
    /// </summary>
    private void DoubleClickDebugButton()
    {
        ClickCount++;
        if (GlobalConst.IsDebugResult && ClickCount >= 2
            && m_CarPort.GetCurrentCar().m_CarParmmeter.mCarID == 1016)
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIDebug");
    }

    //显示女郎
    private object ShowGirlsButtonOnClick(object arg)
    {
        LogManager.Log("打开女郎界面！");
        // The shop type is sent as a UInt32 in the ShowUIInfo payload, so UIShop opens on that
        // tab.
        ShowUIInfo info = new ShowUIInfo();
        info.UIName = "UIShop";
        info.pSender = Convert.ToUInt32(ShopType.Shop_Girl);
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
        return null;
    }


    //-------------默认按钮ID为“返回”触发函数--------------
    //未用到该方法，则不执行；
    private bool GetIsInGreenHand()
    {
        DataUserCarPort _UserCarPort = DataUserManager.Singleton().GetUserCarPort();
        // True when the user owns no cars.
        return _UserCarPort.GetCarCount() <= 0;
    }

    private void ShowGuide()
    {
        UIGuideManager.Singleton().setCurGuideId(130);
        UIGuideManager.Singleton().showGuide();
    }

    private void OnClickReturn()
    {
        LogManager.Log("返回！");
        // 特殊处理，避免返回出现两个界面
        if (GetIsInGreenHand())
        {
            ShowGuide();
            return;
        }
        // The steps run in order: the main scene level is initialised with fixed values, the main
        // interface is shown, and this UI is hidden by its GameObject name.
        DataLevelSendInfo info = new DataLevelSendInfo();
        info.ID = 1001;
        info.MainType = 12;
        info.SubType = 0;
        info.MapPrefab = "Scene_0_1";
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, info);
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);
    }

    //汽车显示面板 选择buttom
    public void OnToggleChanged(GameObject Target)
    {
        // The toggle's GameObject name must be an integer index; int.Parse throws otherwise. A
        // toggle named "3" moves the port to position 3.
        m_CarPort.SetMovePos(int.Parse(Target.name));
        showPage.CurrentPage = int.Parse(Target.name);
        m_AttributesPanel.SwitchCar(m_CarPort.GetCurrentCar());
        DataUserManager.Singleton().GetUserCarPort().SwitchCar(m_CarPort.GetCurrentCar().m_CarConfig.TypeId);
    }


    /// <summary>
    /// Same steps as OnToggleChanged, but the page control hands over the index directly.
    /// </summary>
    private void ChangeCar(int currentCar)
    {
        m_CarPort.SetMovePos(currentCar);
        showPage.CurrentPage = currentCar;
        m_AttributesPanel.SwitchCar(m_CarPort.GetCurrentCar());
        DataUserManager.Singleton().GetUserCarPort().SwitchCar(m_CarPort.GetCurrentCar().m_CarConfig.TypeId);
    }

}
