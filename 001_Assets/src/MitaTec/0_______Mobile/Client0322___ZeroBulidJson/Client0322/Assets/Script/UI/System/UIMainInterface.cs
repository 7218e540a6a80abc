/*
 * Drives the game's main screen: it wires its buttons and game, network and guide events to
 * handlers, and keeps the car carousel, page dots and car attribute panel in step with the
 * player's current car. Handlers are registered in OnEnable and removed in OnDisable. Start reads
 * the tween endpoints first and then refreshes every badge and effect. Most buttons only raise a
 * show-UI event with a screen name. Car changes go through one sequence: move the car port, update
 * the page indicator, switch the attribute panel, then tell the user's car port the new car type.
 */
using System;
using System.Linq;
using static GameEvent;
using UnityEngine;

/// <summary>
/// 游戏主界面
/// </summary>
public class UIMainInterface : UIBase 
{
    public UISprite PotRewardTips;
    public UISprite m_TipSprite;
    public GameObject m_NewTipsSprite;
    public UILabel cupLabel;
    public UILabel m_freeLotteryCount;
    public GameObject m_lotteryObj;
    public UISprite m_TipMessage;
    public UILabel m_MoreLabel;
    public Transform m_MoreArrow;
    public ChatMainButton chatButtonPane;
    public GameObject buttonPanel;
    public GameObject arrowSprite;
    public GameObject m_taskEff;
    public GameObject m_taskEff2;
    public GameObject m_RewardRaceButton;
    public GameObject m_DriftRaceButton;
    public GameObject m_DistanceRaceButton;
    public GameObject m_taskTip;
    /// <summary>
    /// Set while the repeating TaskTween call is scheduled, so later task updates do not schedule a
    /// second copy.
    /// </summary>
    bool taskTipPlaying = false;
    public GameObject m_actTip;
    public GameObject m_actEff2;
    /// <summary>
    /// Plays the same guard role for the repeating ActTween call.
    /// </summary>
    bool actTipPlaying = false;
    public GameObject m_shopTip;

    private bool m_HasNewNobility = false;
    private bool m_HasNewAward = false;
    private bool m_HasNewMassage = false;
    private DataUserInfo userInfo;

    /// <summary>
    /// 赛车港口类，记录着目前所有的赛车类
    /// </summary>
    private UICarPort m_CarPort;

    /// <summary>
    /// 与赛车属性面板相关联
    /// </summary>
    private UIMainCarAttributesPanel m_AttributesPanel;

    /// <summary>
    /// 与Toggle的图标显示相关联
    /// </summary>
    private ShowCurrentPagePointsControl showPage;

    private UIRecommondInfo recommondInfo;

    public GameObject bottomPanel;

    /// <summary>
    /// 顶部标题栏和拍卖面板
    /// </summary>
    public TitlePanelControl titlePanel;

    /// <summary>
    /// Tween components and their original endpoints, cached in InitShowButtonEffect.
    /// ShowOthersButton later overwrites the tween's from and to, so InitShowMoreIconPanel snaps to
    /// these cached copies instead.
    /// </summary>
    TweenRotation tweenRotation;
    TweenPosition_Extern buttonsPanelTweenPos;
    Vector3 fromPos, toPos, fromRota, toRota;

    /// <summary>
    /// 交换主界面与选车界面
    /// </summary>
    /// <param name="showBottom">是否显示bottompanel</param>
    public void SwitchInterface(bool showBottom)
    {
        // Only the true case passes a moved position to UISlideIn: 360 units below the panel's
        // current local y, so a panel at y = 20 gets (x, -340, z). The false case just deactivates
        // the panel.
        if (showBottom)
        {
            UISlideIn(bottomPanel, new Vector3(bottomPanel.transform.localPosition.x, bottomPanel.transform.localPosition.y - 360, bottomPanel.transform.localPosition.z));
        }
        else
        {
            bottomPanel.SetActive(false);
        }
    }

    private void Awake()
    {
        // Hides the recommendation panel until OnHandleListenInitLevelFinish shows it again.
        InitButtonMessage(transform);
        recommondInfo = this.GetComponentInChildren<UIRecommondInfo>();
        recommondInfo.gameObject.SetActive(false);

        // Localizes the shop tip label and hides the tip for now. Start decides its final
        // visibility from the VIP level.
        if (m_shopTip.GetComponentInChildren<UILabel>() != null)
        {
            m_shopTip.GetComponentInChildren<UILabel>().text = Localization.Get("UI_SHOP_TIP");
            m_shopTip.SetActive(false);
        }
    }

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
        if (pSender != null)
        {
            // pSender must be a boxed uint car ID; any other boxed type throws
            // InvalidCastException here.
            uint pSenderUint = (uint) pSender;

            m_CarPort = UICarPort.Singleton();
            m_AttributesPanel = transform.FindChild("Alpha").GetComponentInChildren<UIMainCarAttributesPanel>();
            showPage = OtherTool.GetChildWithName("ShowPagePanel", transform).GetComponent<ShowCurrentPagePointsControl>();

            var pos = m_CarPort.GetPosByCarID(pSenderUint);
            // A position of -1 means the car is not in the port. In that case the car port, page
            // dots and attribute panel are left as they were.
            if (pos == -1)
            {
                return;   
            }

            m_CarPort.SetMovePos(pos);
            showPage.PageCount = m_CarPort.GetCarCount();
            showPage.CurrentPage = pos;
            // ShowUI uses a dot spacing of 100, while the level-finish handler uses 90.
            showPage.toggleSpan = 100.0f;
            m_AttributesPanel.SwitchCar(m_CarPort.GetCurrentCar());
            DataUserManager.Singleton().GetUserCarPort().SwitchCar(m_CarPort.GetCurrentCar().m_CarConfig.TypeId);
        }
    }

    /// <summary>
    /// 处理初始化场景结束的事件。
    /// </summary>
    /// <param name="pSender">传递的参数。</param>
    /// <returns>是否成功处理。</returns>
    private object OnHandleListenInitLevelFinish(object pSender)
    {
        // References are resolved lazily because this handler can run from Start before ShowUI has
        // ever received a car ID.
        if (m_CarPort == null)
        {
            m_CarPort = UICarPort.Singleton();
        }
        if (m_AttributesPanel == null)
        {
            m_AttributesPanel = gameObject.GetComponentInChildren<UIMainCarAttributesPanel>();
        }
        m_AttributesPanel.SwitchCar(m_CarPort.GetCurrentCar());
        if (showPage == null)
        {
            showPage = OtherTool.GetChildWithName("ShowPagePanel", transform).GetComponent<ShowCurrentPagePointsControl>();
        }
        if (showPage != null)
        {
            showPage.toggleSpan = 90.0f;
            showPage.PageCount = m_CarPort.GetCarCount();
            showPage.CurrentPage = m_CarPort.GetCurrentPos();
            showPage.ShowSwitchButton = false;
        }

        // The recommendation panel, hidden in Awake, only appears once the level has finished
        // loading.
        recommondInfo.gameObject.SetActive(true);

        ChatDataManager.Singleton().showChatTip();
        return null;
    }

    // Use this for initialization
    void Start()
    {
        InitShowButtonEffect();
        userInfo = DataUserManager.Singleton().GetUserInfo();
        // When this scene object already exists, the level-finish setup is run directly instead of
        // waiting for the event.
        if (GameObject.Find("Scene_0_1") != null)
        {
            this.OnHandleListenInitLevelFinish(null);
        }
        ChangeMessageTip(null);
        ChangeTipSprite(null);
        ShowLotteryRemain();
        ShowTaskEffect();
        ShowActEffect();
        HasNewTipsInPanel();
        InitShowMoreIconPanel();
        InitRaceButton();
        // The shop tip is shown only below VIP level 1, so level 0 shows it and level 1 or higher
        // hides it.
        m_shopTip.SetActive(DataUserManager.Singleton().GetUserInfo().VipLevel < 1);
    }

    // Update is called once per frame
    void Update() 
    {
        // Consumes the flag that OnListenUpdateCarList sets. Each new-car notification causes one
        // ChangeCar refresh on the next frame.
        if (!mIsShowNewCar)
            return;

        mIsShowNewCar = false;

        ChangeCar(UICarPort.Singleton().GetCurrentPos());
    }

    void OnEnable()
    {
        // The same start handler is bound to two button IDs. Every registration here has a
        // matching removal in OnDisable, so a disabled screen stops reacting to clicks and events.
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.StartGameButton, this.StartGameButtonOnClick);
        this.RegistFunctionWithButtonID("UIMainInterface_StartGameButton_0", this.StartGameButtonOnClick);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.OpenCupsInterButton, this.OpenCupsInterButtonOnClick);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.OpenAchievement, this.OpenAchievementButtonOnClick);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.OpenShopButton, this.OpenShopButtonOnClick);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.OpenPackButton, this.OpenPackgeButtonOnClick);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.ChatButton, this.OpenChatButtonOnClick);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.OpenTreasureButton, this.OpenTreasureButtonOnClick);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.ShowFleetButton, this.OpenFleetButtonOnClick);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.OpenPackButton, this.OpenPackButtonOnClick);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.ShowCarDetailButton, this.ShowCarDetailButtonOnClick);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.ShowGirlButton, this.ShowGirlsButtonOnClick);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.BuyCarButton, this.OpenBuyCarInterface);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.DailyRewardRaceButton, this.OpenDailyRewardRaceInterface);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.OpenMessageButton, this.OpenMessageButtonOnClick);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.missionButton, this.OpenMissionButtonOnClick);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.activityButton, this.OpenActivityButtonOnClick);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.ShowButton, this.ShowOthersButton);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.RankButton, this.OpenRankInFriendsInterface);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.InviteButton, this.OpenInviteFriendsInterface);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.ActivityButton, this.OpenActivityButtonOnClick);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.RewardCarButton, this.OpenRewardCarInterface);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.CrazyMenRaceButton, this.OpenCrazyMenRaceInterface);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.PrevoiusCarButton, this.PreviousCarButtonOnClick);
        this.RegistFunctionWithButtonID(ButtonID.UIMainInterface.NextCarButton, this.NextCarButtonOnClick);

        this.RegistEvent(WebEvent.kMSGIDX_REP_MARKET_RESULT, OnHandleBuyCarResult);
        this.RegistEvent(WebEvent.kMSGIDX_REP_TASK_CHANGE, OnHandleTaskUpdate);
        this.RegistEvent(GameEvent.EventActivity.ACT_UPDATE, OnHandleActUpdate);
        this.RegistEvent(GameEvent.EventChat.EVENT_INFO_UPDATE, OnHandleChatInfoUpdate);

        this.RegistListen(FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleListenInitLevelFinish);
        this.RegistListen(WebEvent.kMSGIDX_RACE_CAR_ADD, OnListenUpdateCarList);
        this.RegistListen(WebEvent.kMSGIDX_UPDATE_MAIL_SHOW, this.ChangeTipSprite);

        this.RegistEvent(GameEvent.EventGuide.EVENT_GUIDE_OPEN_MENU_BAR, this.OnHandleOpenButtonBar);
    }

    void OnDisable()
    {
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.StartGameButton, this.StartGameButtonOnClick);
        this.UnRegistFunctionWithButtonID("UIMainInterface_StartGameButton_0", this.StartGameButtonOnClick);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.OpenCupsInterButton, this.OpenCupsInterButtonOnClick);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.PrevoiusCarButton, this.PreviousCarButtonOnClick);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.NextCarButton, this.NextCarButtonOnClick);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.OpenShopButton, this.OpenShopButtonOnClick);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.OpenAchievement, this.OpenAchievementButtonOnClick);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.OpenPackButton, this.OpenPackgeButtonOnClick);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.ChatButton, this.OpenChatButtonOnClick);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.OpenTreasureButton, this.OpenTreasureButtonOnClick);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.ShowFleetButton, this.OpenFleetButtonOnClick);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.OpenPackButton, this.OpenPackButtonOnClick);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.ShowCarDetailButton, this.ShowCarDetailButtonOnClick);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.ShowGirlButton, this.ShowGirlsButtonOnClick);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.BuyCarButton, this.OpenBuyCarInterface);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.DailyRewardRaceButton, this.OpenDailyRewardRaceInterface);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.OpenMessageButton, this.OpenMessageButtonOnClick);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.missionButton, this.OpenMissionButtonOnClick);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.activityButton, this.OpenActivityButtonOnClick);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.ShowButton, this.ShowOthersButton);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.RankButton, this.OpenRankInFriendsInterface);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.InviteButton, this.OpenInviteFriendsInterface);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.ActivityButton, this.OpenActivityButtonOnClick);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.RewardCarButton, this.OpenRewardCarInterface);
        this.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.CrazyMenRaceButton, this.OpenCrazyMenRaceInterface);

        this.UnRegistEvent(WebEvent.kMSGIDX_REP_MARKET_RESULT, OnHandleBuyCarResult);
        this.UnRegistEvent(WebEvent.kMSGIDX_REP_TASK_CHANGE, OnHandleTaskUpdate);
        this.UnRegistEvent(GameEvent.EventActivity.ACT_UPDATE, OnHandleActUpdate);
        this.UnRegistEvent(GameEvent.EventChat.EVENT_INFO_UPDATE, OnHandleChatInfoUpdate);

        this.UnRegistListen(FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleListenInitLevelFinish);
        this.UnRegistListen(WebEvent.kMSGIDX_RACE_CAR_ADD, OnListenUpdateCarList);
        this.UnRegistListen(WebEvent.kMSGIDX_UPDATE_MAIL_SHOW, this.ChangeTipSprite);

        this.UnRegistEvent(GameEvent.EventGuide.EVENT_GUIDE_OPEN_MENU_BAR, this.OnHandleOpenButtonBar);
    }

    /// <summary>
    /// 处理打开操作栏按钮的请求。
    /// </summary>
    /// <param name="pSender">传递的参数。</param>
    /// <returns>是否成功处理。</returns>
    private object OnHandleOpenButtonBar(object pSender)
    {
        // Forces the extra-buttons panel into its open state, then snaps the panel, arrow and
        // label to match.
        GlobalConst.isShowMoreIcon = true;
        InitShowMoreIconPanel();
        return null;
    }

    private object OnHandleChatInfoUpdate(object pSender)
    {
        chatButtonPane.showHornAndNotice();
        return null;
    }

    private object StartGameButtonOnClick(object arg)
    {
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UIRacingSelectionInterface");
        return null;
    }

    //切换界面
    private object OpenCupsInterButtonOnClick(object arg)
    {
        ShowUIInfo info = new ShowUIInfo();
        info.UIName = "UIProfile";
        info.pSender = UIProfile.TAG_POT;
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, info);
        return null;
    }

    private object OpenAchievementButtonOnClick(object arg)
    {
        ShowUIInfo info = new ShowUIInfo();
        info.UIName = "UIProfile";
        info.pSender = UIProfile.TAG_POT;
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, info);
        return null;
    }

    /// <summary>
    /// Stops at the first missing reference and logs it; every later step needs all of them. When
    /// the carousel can move left, the car port moves and the panel, user car port and page dots
    /// follow. At the left end, a buy-car tip appears if more cars can be bought; otherwise only
    /// the page dots are reset to the unchanged position.
    /// </summary>
    public object PreviousCarButtonOnClick(object arg)
    {
        if (m_CarPort == null)
        {
            LogManager.LogError("m_CarPort is null!");
            return null;
        }

        if (m_AttributesPanel == null)
        {
            LogManager.LogError("m_AttributesPanel is null!");
            return null;
        }

        if (showPage == null)
        {
            LogManager.LogError("showPage is null!");
            return null;
        }

        if (m_CarPort.GetCurrentCar() == null)
        {
            LogManager.LogError("m_CarPort.GetCurrentCar is null！");
            return null;
        }
        if (m_CarPort.GetCurrentCar().m_CarConfig == null)
        {
            LogManager.LogError("m_CarPort.m_CarPort.GetCurrentCar().m_CarConfig is null！");
            return null;
        }
        if (m_CarPort.GetIsMoveLeft())
        {
            m_CarPort.SetMoveLeft();
            m_AttributesPanel.SwitchCar(m_CarPort.GetCurrentCar());
            DataUserManager.Singleton().GetUserCarPort().SwitchCar(m_CarPort.GetCurrentCar().m_CarConfig.TypeId);
            showPage.CurrentPage = m_CarPort.GetCurrentPos();
        }
        else
        {
            if(DataUserManager.Singleton().GetUserCarPort().GetCouldBuyCarCount() > 0)
            {
                ShowBuyCarTip();
            }
            else
            {
                showPage.CurrentPage = m_CarPort.GetCurrentPos();
            }
            
        }
        return null;
    }

    /// <summary>
    /// Mirror of PreviousCarButtonOnClick for the right end of the carousel.
    /// </summary>
    public object NextCarButtonOnClick(object arg)
    {
        if (m_CarPort == null)
        {
            LogManager.LogError("m_CarPort is null!");
            return null;
        }

        if (m_AttributesPanel == null)
        {
            LogManager.LogError("m_AttributesPanel is null!");
            return null;
        }

        if (showPage == null)
        {
            LogManager.LogError("showPage is null!");
            return null;
        }

        if (m_CarPort.GetCurrentCar() == null)
        {
            LogManager.LogError("m_CarPort.GetCurrentCar is null！");
            return null;
        }
        if (m_CarPort.GetCurrentCar().m_CarConfig == null)
        {
            LogManager.LogError("m_CarPort.m_CarPort.GetCurrentCar().m_CarConfig is null！");
            return null;
        }
        if (m_CarPort.GetIsMoveRight())
        {
            m_CarPort.SetMoveRight();
            m_AttributesPanel.SwitchCar(m_CarPort.GetCurrentCar());
            DataUserManager.Singleton().GetUserCarPort().SwitchCar(m_CarPort.GetCurrentCar().m_CarConfig.TypeId);
            showPage.CurrentPage = m_CarPort.GetCurrentPos();
        }
        else
        {

            if (DataUserManager.Singleton().GetUserCarPort().GetCouldBuyCarCount() > 0)
            {
                ShowBuyCarTip();
            }
            else
            {
                showPage.CurrentPage = m_CarPort.GetCurrentPos();
            }

            
        }
        return null;
    }

    private void ShowBuyCarTip()
    {
        // GoToBuyCarInterface is handed to the tip as its callback, together with the name of the
        // buy-car screen to show.
        SendEvent(UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT")
                                                                , Localization.Get("UITIP_BUYCAR")
                                                                , new string[] { Localization.Get("COMMON_TOBUY") }
                                                                , null, GoToBuyCarInterface, "UIBuyCarInterface", true, true));
    }

    private object OpenTreasureButtonOnClick(object arg)
    {
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UILottery");
        return null;
    }

    private object OpenFleetButtonOnClick(object arg)
    {
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UIFleet2");
        return null;
    }

    private object OpenPackButtonOnClick(object arg)
    {
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UIPack");
        return null;
    }

    //切换界面
    private object OpenMessageButtonOnClick(object arg)
    {
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UIWebview");
        return null;
    }

    //切换界面
    private object OpenMissionButtonOnClick(object arg)
    {
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UITask");
        return null;
    }
    //切换界面
    private object OpenActivityButtonOnClick(object arg)
    {
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UIActivity");

        // arg is expected to be the clicked GameObject. The extra sound plays only for the object
        // named BigActivityButton.
        if ((arg as GameObject).name == "BigActivityButton")
        {
            SoundManager.Singleton().m_SoundEffect.Play("Button_PowerSelect");
        }

        return null;
    }
    //切换界面
    public void OpenMailButtonOnClick()
    {
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UIMessageCenter");
    }

    //切换界面
	private object ShowCarDetailButtonOnClick(object arg)
    {
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UIShowCarDetailInterface");
        return null;
    }

    //切换界面
	private object ShowGirlsButtonOnClick(object arg)
	{
		SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UIGirl");
		return null;
	}
	
	//切换界面
	private object OpenBuyCarInterface(object arg)
	{
        // There are three outcomes. With no cars the NoCar variant of the buy screen opens. If
        // cars are still buyable the normal buy screen opens. Otherwise a tip says there is
        // nothing more to buy. The button sound plays in all three cases.
        if (DataUserManager.Singleton().GetUserCarPort().GetCarCount() <= 0)
        {
            GoToBuyCarInterface(0, "UIBuyCarInterface_NoCar");
        }
        else
        {

            if (DataUserManager.Singleton().GetUserCarPort().GetCouldBuyCarCount() > 0)
            {
                GoToBuyCarInterface(0, "UIBuyCarInterface");
            }
            else
            {
                SendEvent(UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT") 
                                                                            , Localization.Get("UITIP_NOMORECAR")
                                                                            , new string[] { Localization.Get("UITIP_SUBMIT") }
                                                                            , null, null, null, true, true));
            }
        }
    
         SoundManager.Singleton().m_SoundEffect.Play("Button_BuyCar");
        return null;
	}

    #region "主界面按钮功能区"

    /// <summary>
    /// Must run before InitShowMoreIconPanel and ShowOthersButton, because both read the fields set
    /// here. Start calls it first for that reason.
    /// </summary>
    void InitShowButtonEffect()
    {
        tweenRotation = arrowSprite.GetComponent<TweenRotation>();
        fromRota = tweenRotation.from;
        toRota = tweenRotation.to;
        buttonsPanelTweenPos = buttonPanel.GetComponent<TweenPosition_Extern>();
        fromPos = buttonsPanelTweenPos.from;
        toPos = buttonsPanelTweenPos.to;
    }

    /// <summary>
    /// 初始化主UI界面更多按钮
    /// </summary>
    void InitShowMoreIconPanel()
    {
        // Snaps straight to the end state with no animation: the cached to-endpoints when the
        // panel is shown, the from-endpoints when hidden. The label is set to match.
        if (GlobalConst.isShowMoreIcon)
        {
            buttonsPanelTweenPos.gameObject.transform.localPosition = toPos;
            tweenRotation.gameObject.transform.localEulerAngles = toRota;
            m_MoreLabel.text = "隐藏";
        }
        else
        {
            buttonsPanelTweenPos.gameObject.transform.localPosition = fromPos;
            tweenRotation.gameObject.transform.localEulerAngles = fromRota;
            m_MoreLabel.text = "更多";
        }
    }

    //更多按钮
	private object ShowOthersButton(object arg)
	{
        // The tween is reset and given new endpoints before it plays. If the panel is shown, it
        // slides from x = 50 to x = 548 and becomes hidden; if hidden, it slides from 548 back to
        // 50 and becomes shown. The shared flag, the arrow rotation (0 or 180 degrees) and the
        // label flip with it.
        tweenRotation.ResetToBeginning();
        buttonsPanelTweenPos.ResetToBeginning();
		if(GlobalConst.isShowMoreIcon)
		{
            buttonsPanelTweenPos.from = new Vector3(50, 18, 0);
            buttonsPanelTweenPos.to = new Vector3(548, 18, 0);
            buttonsPanelTweenPos.PlayForward();
			GlobalConst.isShowMoreIcon = false;
			m_MoreArrow.localEulerAngles = new Vector3(0,0,0);
			m_MoreLabel.text = "更多";
            
            SoundManager.Singleton().m_SoundEffect.Play("UIMainInterface_HideMore");
		}
		else
		{
            buttonsPanelTweenPos.from = new Vector3(548, 18, 0);
            buttonsPanelTweenPos.to = new Vector3(50, 18, 0);
            buttonsPanelTweenPos.PlayForward();
			GlobalConst.isShowMoreIcon = true;
			m_MoreArrow.localEulerAngles = new Vector3(0,0,180);
			m_MoreLabel.text = "隐藏";

            SoundManager.Singleton().m_SoundEffect.Play("UIMainInterface_ShowMore");
		}
		return null;
	}

    private object OpenDailyRewardRaceInterface(object arg)
    {
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UIDailyRewardRacingInterface");
        SoundManager.Singleton().m_SoundEffect.Play("Button_PowerSelect");
        return null;
    }

    private object OpenRankInFriendsInterface(object arg)
    {
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UIRankInFriendsInterface");
        return null;
    }

    private object OpenInviteFriendsInterface(object arg)
    {
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UITencentInvite");
        return null;
    }

    private object OpenRewardCarInterface(object arg)
    {
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UIRewardCar");
        SoundManager.Singleton().m_SoundEffect.Play("Button_PowerSelect");
        return null;
    }

    private object OpenCrazyMenRaceInterface(object arg)
    {
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UICrazyMenRankInterface");
        SoundManager.Singleton().m_SoundEffect.Play("Button_PowerSelect");
        return null;
    }

    /// <summary>
    /// 是否于购买车辆界面
    /// </summary>
    /// <param name="index"></param>
    private void GoToBuyCarInterface(int index, object vObj)
    {
        // vObj must be a string screen name, or the cast throws. Only index 0 does anything. It
        // first raises a level-init event for the shop scene with fixed ID and type values, then
        // shows the named screen.
        string param = (string)vObj;
        if (index == 0)
        {
            DataLevelSendInfo sendInfo = new DataLevelSendInfo();
            sendInfo.ID = 1001;
            sendInfo.MainType = 12;
            sendInfo.SubType = 0;
            sendInfo.MapPrefab = "Scene_Shop";
            SendEvent(FightingEvent.EVENT_FIGHT_INIT_LEVEL, sendInfo);
            SendEvent(UIEvent.EVENT_UI_SHOW_UI, param);
        }
    }
    #endregion

    #region 主界面商城相关按钮

    //跳转到商城
    private object OpenShopButtonOnClick(object arg)
    {
        LogManager.Log("打开商城界面！");
        ShowUIInfo info = new ShowUIInfo();
        info.UIName = "UIShop";
        // The shop opens on its diamond tab, passed to the shop screen as a uint.
        info.pSender = Convert.ToUInt32(ShopType.Shop_Diamond);
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, info);
        return null;
    }

    //跳转到背包
    private object OpenPackgeButtonOnClick(object arg)
    {
        LogManager.Log("打开背包界面！");
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UIPack");
        return null;
    }

    private object OpenChatButtonOnClick(object arg)
    {
        LogManager.Log("打开聊天界面！");
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UIChat");
        return null;
    }

    #endregion

    #region 主界面消息提示

    private object ChangeTipSprite(object arg)
    {
        // The non-short-circuit | makes all three unread counts get queried every time. Any
        // nonzero count shows the badge and plays a scale-from animation over 0.5 seconds.
        bool haveMsg = EmailDataManager.Singleton().GetUnreadMailCount() > 0 | EmailDataManager.Singleton().GetUnreadFriendMailCount() > 0 | NoticeDataManager.Singleton().GetUnreadNoticeCount() > 0;

        if (haveMsg)
        {
            m_TipSprite.gameObject.SetActive(true);
            iTween.ScaleFrom(m_TipSprite.gameObject, Vector3.one, 0.5f);
        }
        else
        {
            m_TipSprite.gameObject.SetActive(false);
        }
        return null;
    }

    private bool HasNewTips()
    {
        // Same test as ChangeTipSprite, but || stops at the first nonzero count.
        if (EmailDataManager.Singleton().GetUnreadMailCount() > 0
            || EmailDataManager.Singleton().GetUnreadFriendMailCount() > 0
            || NoticeDataManager.Singleton().GetUnreadNoticeCount() > 0)
        {
            return true;
        }

        return false;
    }

    #endregion

    #region 主界面玩家信息提示

    private void OnClickReturn()
    {
        LogManager.Log("返回！");
        SendEvent(UIEvent.EVENT_UI_HIDE_UI, "UIBuyCarInterface");
    }

    public void OnClickPlayerName()
    {
        ShowUIInfo info = new ShowUIInfo();
        info.UIName = "UIPlayerDetailInfo";
        info.pSender = DataUserManager.Singleton().GetUserInfo().ID;
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, info);
    }

    public void DoubleClickDebugButton()
    {
        LogManager.Log("返回！");

        // The debug screen opens only when either the debug-result flag or logging is on.
        if (GlobalConst.IsDebugResult || LogManager.IsLog)
        {
            SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UIDebug");
        }
    }
    #endregion

    #region Switch Auto Diamond Text
    public void OnToggleChanged(GameObject Target)
    {
        // The toggle's GameObject name must be a decimal page index; int.Parse throws on any other
        // name. For example, a toggle named "2" selects position 2 in both the car port and the
        // page dots.
        m_CarPort.SetMovePos(int.Parse(Target.name));
        showPage.CurrentPage = int.Parse(Target.name);
        m_AttributesPanel.SwitchCar(m_CarPort.GetCurrentCar());
        DataUserManager.Singleton().GetUserCarPort().SwitchCar(m_CarPort.GetCurrentCar().m_CarConfig.TypeId);
    }
    #endregion

    void ChangeCar(int currentCar)
    {
         // Uses the same guards as the carousel buttons. It then jumps straight to the given
         // position instead of stepping one car.
         if (m_CarPort == null)
         {
             LogManager.LogError("m_CarPort is null！");
             return;
         }

         if (showPage == null)
         {
             LogManager.LogError("showPage is null！");
             return;
         }
         if (m_AttributesPanel == null)
         {
             LogManager.LogError("m_AttributesPanel is null！");
             return;
         }
         if (m_CarPort.GetCurrentCar() == null)
         {
             LogManager.LogError("m_CarPort.GetCurrentCar is null！");
             return;
         }
         if (m_CarPort.GetCurrentCar().m_CarConfig == null)
         {
             LogManager.LogError("m_CarPort.m_CarPort.GetCurrentCar().m_CarConfig is null！");
             return;
         }

         m_CarPort.SetMovePos(currentCar);
         showPage.CurrentPage = currentCar;
         m_AttributesPanel.SwitchCar(m_CarPort.GetCurrentCar());
         DataUserManager.Singleton().GetUserCarPort().SwitchCar(m_CarPort.GetCurrentCar().m_CarConfig.TypeId);
    }


    private object OnListenUpdateCarList(object pSender)
    {
        // During a relogin, car-list notifications are ignored and the carousel is left as it is.
        if (NetReLoginFlow.Singleton().GetIsRelogin())
        {
            return null;
        }

        // Only the page count and dot position are updated here. The car switch itself is deferred
        // to Update through this flag.
        mIsShowNewCar = true;
        showPage.PageCount = DataUserManager.Singleton().GetUserCarPort().GetCarCount();
        showPage.CurrentPage = m_CarPort.GetCurrentPos();

        return null;
    }

    /// <summary>
    /// Set by OnListenUpdateCarList and cleared by Update after one ChangeCar call.
    /// </summary>
    private bool mIsShowNewCar = false;


    /// <summary>
    /// 监听并响应赛车领取的请求（增加赛车图片显示与显示领取赛车属性）
    /// </summary>
    /// <param name="pSender">发送的参数（赛车相关</param>
    private object OnHandleBuyCarResult(object pSender)
    {
        LogManager.Log("获得新车！");
        return null;
    }

    // 任务完成通知（显示动效）
    private object OnHandleTaskUpdate(object pSender)
    {
        ShowTaskEffect();
        return null;
    }

    // 活动完成通知（显示动效）
    private object OnHandleActUpdate(object pSender)
    {
        ShowActEffect();
        return null;
    }

    // 显示免费抽奖次数
    // 没有时隐藏按钮
    private void ShowLotteryRemain()
    {
        // 是否有免费抽奖次数
        uint count = LotteryDataManager.instance.LotteryFreeCount;
        // A count of 0 hides the lottery button. For example, a count of 3 shows the label "3" and
        // starts LotteryAwoke at once, repeating every 5 seconds.
        bool visible = count != 0;
        m_lotteryObj.SetActive(visible);
        m_freeLotteryCount.text = count.ToString();


        // for 引导 显示免费次数动效
        if (visible) {
            InvokeRepeating("LotteryAwoke", 0f, 5f);
        }
    }

    // 抽奖按钮尖叫
    private void LotteryAwoke() {
        // Restarts the scale tween from its beginning so each repeat replays the whole pulse.
        var tween = m_lotteryObj.GetComponent<TweenScale_Extern>();
        if (tween != null) { 
            tween.ResetToBeginning();
            tween.enabled = true;
            tween.PlayForward();
        }
    }

    // 任务图标尖叫
    void ShowTaskEffect()
    {
        // The tween on m_taskEff runs only while the task data says an effect is needed. The
        // widget's alpha is reset to 1 first, so a stopped tween does not leave it faded.
        bool can = TaskDataManager.Instance.NeedPlayEffect();

        var tween = m_taskEff.GetComponent<TweenAlpha_Extern>();
        m_taskEff.GetComponent<UIWidget>().alpha = 1;
        if (tween != null)
        {
            tween.enabled = can;
        }

        // The badge shows the task list count and is hidden when the list is empty.
        int count = TaskDataManager.Instance.taskList.Count;
        m_taskTip.GetComponentInChildren<UILabel>().text = count.ToString();
        m_taskTip.SetActive(count > 0 );

        // The flag stops repeated task updates from stacking several 5-second TaskTween schedules.
        // When no effect is needed, the schedule is cancelled and the flag is cleared.
        if (can)
        {
            if (!taskTipPlaying)
            {
                taskTipPlaying = true;
                InvokeRepeating("TaskTween", 0f, 5f);
            }
        }
        else
        {
            taskTipPlaying = false;
            CancelInvoke("TaskTween");
        }
        
    }

    void TaskTween()
    {
        // Each tick replays the badge's scale pulse from the start and reactivates the optional
        // second effect before playing it.
        var tween = m_taskTip.GetComponent<TweenScale_Extern>();
        if (tween != null)
        {
            tween.ResetToBeginning();
            tween.enabled = true;
            tween.PlayForward();
        }

        if (m_taskEff2 != null)
        {
            m_taskEff2.SetActive(true);
            EffectHelper.play(m_taskEff2);
        }
    }

    /// <summary>
    /// 显示/隐藏未读邮件提醒
    /// </summary>
    /// <param name="arg"></param>
    /// <returns></returns>
    public object ChangeMessageTip(object arg)
    {
        // Always passes false, so this call only ever hides the unread-message tip.
        bool isShow = false;
        MessageTipController(isShow);
        return null;
    }

    /// <summary>
    /// 是否显示未读邮件提醒
    /// </summary>
    /// <param name="isShow"></param>
    void MessageTipController(bool isShow)
    {
        // A missing tip sprite is skipped without error.
        if (m_TipMessage != null)
        {
            m_TipMessage.gameObject.SetActive(isShow);
        }
    }

    #region 判断更多面板中是否添加气泡信息

    void HasNewTipsInPanel()
    {
        OnUpdateShow(null);
    }

    private object OnUpdateShow(object arg)
    {
        // When the extra-buttons panel is open, no further check is made.
        if (GlobalConst.isShowMoreIcon)
        {
            return null;
        }

        if (HasNewTips())
        {
        }
        return null;
    }

    #endregion

    #region 活动图标尖叫

    // 活动图标尖叫
    void ShowActEffect()
    {
        // The activity badge follows whether any activity reward is available.
        bool can = ActivityDataManager.Instance.HasReward();
        m_actTip.SetActive(can);


        // Follows the same schedule-once and cancel pattern as ShowTaskEffect, with a 5-second
        // interval.
        if (can)
        {
            if (!actTipPlaying)
            {
                actTipPlaying = true;
                InvokeRepeating("ActTween", 0f, 5f);
            }
        }
        else
        {
            actTipPlaying = false;
            CancelInvoke("ActTween");
        }

    }

    void ActTween()
    {
        // Replays the activity badge's scale pulse and the optional second effect on each tick.
        var tween = m_actTip.GetComponent<TweenScale_Extern>();
        if (tween != null)
        {
            tween.ResetToBeginning();
            tween.enabled = true;
            tween.PlayForward();
        }

        if (m_actEff2 != null)
        {
            m_actEff2.SetActive(true);
            EffectHelper.play(m_actEff2);
        }
    }
    #endregion

    private void InitRaceButton()
    {
    }
}
