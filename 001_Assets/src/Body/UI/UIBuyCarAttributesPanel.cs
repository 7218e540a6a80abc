/*
 * Shows the shop details for one car: stat bars and labels, a rank badge, up to two price options
 * with buy buttons, and a purchase paid with honor. SwitchCar is the entry point. It stores the
 * car in currentCar, sets up the price widgets through InitAttributePanel, then fills the stats
 * either at once or after a short delay with a sliding animation. Button clicks arrive through the
 * parent UIBuyCarInterface, which OnEnable registers with. A purchase goes through CanBuyCar, then
 * BuyCar, which sends a shop request. The server's answer comes back as a market-result event,
 * handled by OnHandleBuyCarResult. Every click handler reads currentCar, so SwitchCar must have
 * run before any of them.
 */
using System;
using UnityEngine;

//商城中的车辆配置界面
public class UIBuyCarAttributesPanel : Controller
{    
    /// <summary>
    /// Each bar shows the car's stat divided by that stat's limit, and the label next to it shows
    /// the raw value.
    /// </summary>
    public UIProgressBar		m_AccelerationBar;
	public UILabel				m_AccelerationLabel;
	public UIProgressBar		m_SpeedBar;
	public UILabel				m_SpeedLabel;
    public UIProgressBar		m_No2Bar;
	public UILabel				m_No2Label;
	public UIProgressBar		m_HpBar;
	public UILabel				m_HpLabel;
	public UIProgressBar		m_MaxSpeedBar;
	public UILabel				m_MaxSpeedLabel;
	public UILabel				m_PreformanceScoreLabel;
    public UILabel              m_MaxUpdateLevelLabel;//主件改装上限   


    /// <summary>
    /// Widgets for the first price option: the currency icons, the cost text, the button caption
    /// and the button whose name identifies a click as option 0.
    /// </summary>
    public GameObject coinSprite;
    public GameObject diamondSprite;
    public GameObject cupSprite;
    public UILabel costLabel;
    public UILabel buttonLabel;
    public UILabel carNameLabel;//获得车辆的名字
    public UIButton buyButton;

    /// <summary>
    /// Widgets for the second price option, shown only when the car's cost arrays have two entries;
    /// this option has no cup icon.
    /// </summary>
    public GameObject coinSprite_1;
    public GameObject diamondSprite_1;
    public UILabel costLabel_1;
    public UILabel buttonLabel_1;
    public GameObject buyButton_1;

    /// <summary>
    /// Holds one child per rank badge; SwitchCar turns on only the child that matches the car's
    /// quality.
    /// </summary>
    public GameObject levelSprites;//显示车辆等级的子节点
                                   //更多信息按钮


    public UILabel showMoreInfoLabel;
    /// <summary>
    /// Clicking this toggles the radar graph through ShowMoreInfo.
    /// </summary>
    public GameObject showMoreInfoButton;

    /// <summary>
    /// 车辆配置图
    /// </summary>
    public UICarAttGraphView carGraphView;

    /// <summary>
    /// 记录车辆加速度提升的百分比
    /// </summary>
    private float m_PerChange_acceleration;
    /// <summary>
    /// 记录车辆0-100加速度提升的百分比
    /// </summary>
    private float m_PerChange_MaxSpeed;
    /// <summary>
    /// 记录车辆姿态控制提升的百分比
    /// </summary>
    private float m_PerChange_Controllability;
    /// <summary>
    /// 记录车辆车身坚固性提升的百分比
    /// </summary>
    private float m_PerCHnage_Solidness;
    /// <summary>
    /// 记录当前车辆档位提升的数目
    /// </summary>
    private int m_PerChange_Score;
    /// <summary>
    /// Tween on the badge shown last, replayed from its start each time the car changes.
    /// </summary>
    private TweenScale tweenScale;
    /// <summary>
    /// Car now on display; set only by SwitchCar and read by every handler below.
    /// </summary>
    private UICarPortCar currentCar;
    /// <summary>
    /// Fetched lazily from DataUserManager by whichever method needs it first.
    /// </summary>
    private DataUserCarPort carPort;
    /// <summary>
    /// Found in Awake two transforms up the hierarchy; used to register and unregister button
    /// callbacks.
    /// </summary>
    private UIBuyCarInterface m_Parent;
    /// <summary>
    /// Whether the radar graph is visible; the toggle label reads "-" while it is shown and "+"
    /// while it is hidden.
    /// </summary>
    bool isShowRadar = false;

    //在ShwitchCar函数ciz设置为false     标志是不是第一次进来
    bool isFirst = true;

    /// <summary>
    /// Registers for the three buttons and the market result; both purchase button IDs share one
    /// callback, which tells them apart by object name. isFirst is reset here, so the first
    /// SwitchCar after each enable fills the stats without a delay.
    /// </summary>
    void OnEnable()
    {
        m_Parent.RegistFunctionWithButtonID(ButtonID.UIMainInterface.CarModificationButton, CarModificationButtonOnClick);
        m_Parent.RegistFunctionWithButtonID(ButtonID.UIMainInterface.BuyCarButton_2, CarModificationButtonOnClick);
        m_Parent.RegistFunctionWithButtonID(ButtonID.UIMainInterface.honorBuyCarButton, OnClickBuyCarByHonor);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_MARKET_RESULT, OnHandleBuyCarResult);

        isFirst = true;
    }

    /// <summary>
    /// Removes exactly the four registrations made in OnEnable, so callbacks do not pile up when
    /// the panel is shown again.
    /// </summary>
    void OnDisable()
    {
        m_Parent.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.CarModificationButton, CarModificationButtonOnClick);
        m_Parent.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.BuyCarButton_2, CarModificationButtonOnClick);
        m_Parent.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.honorBuyCarButton, OnClickBuyCarByHonor);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_MARKET_RESULT, OnHandleBuyCarResult);
    }

    /// <summary>
    /// Runs before OnEnable, so m_Parent is set before OnEnable uses it; this depends on the
    /// UIBuyCarInterface sitting exactly two levels above this object.
    /// </summary>
    void Awake()
    {
        m_Parent = transform.parent.parent.GetComponent<UIBuyCarInterface>();
        m_Parent.InitButtonMessage(transform);
        // isShowRadar starts false, so the graph starts hidden and the label starts as "+".
        carGraphView.setVisible(isShowRadar);
        if (isShowRadar)
        {
            showMoreInfoLabel.text = "-";
        }
        else {
            showMoreInfoLabel.text = "+";
        }
        UIEventListener.Get(showMoreInfoButton).onClick = ShowMoreInfo;

    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Flips the radar flag, updates the label to match, then applies the new visibility to the
    /// graph.
    /// </summary>
    void ShowMoreInfo(GameObject arg)
    {
        if (isShowRadar)
        {
            isShowRadar = false;
            showMoreInfoLabel.text = "+";
        }
        else
        {
            isShowRadar = true;
            showMoreInfoLabel.text = "-";
        }
        carGraphView.setVisible(isShowRadar);
    }

    /// <summary>
    /// 处理购买车辆的返回消息
    /// </summary>
    /// <param name="pSend"></param>
    /// <returns></returns>
    object OnHandleBuyCarResult(object pSend)
    {        
        // Result code 0 means success and 2 means not enough coins or diamonds, as the log lines
        // say; any other code shows a general failure tip.
        var info = pSend as zenvodor.protocol.ss2c.ShopHandleResult;
        if (info.err_type == (zenvodor.app.shop.ShopError)0)
        {
            // Hides both price options because the car is now owned; the same car is then made the
            // user's active car before the new-car screen opens.
            coinSprite.SetActive(false);
            diamondSprite.SetActive(false);
            costLabel.gameObject.SetActive(false);
            buyButton.gameObject.SetActive(false);

            coinSprite_1.SetActive(false);
            diamondSprite_1.SetActive(false);
            costLabel_1.gameObject.SetActive(false);
            buyButton_1.SetActive(false);

            DataUserManager.Singleton().GetUserCarPort().SwitchCar(currentCar.m_CarConfig.TypeId);

            ShowUIInfo t_Info = new ShowUIInfo();
            t_Info.UIName = "UIGetNewCarInterface";
            // The new-car screen receives the car's config as its sender.
            t_Info.pSender = currentCar.m_CarConfig;

            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, t_Info);

            LogManager.Log("车辆购买成功！");
        }
        else if (info.err_type == (zenvodor.app.shop.ShopError)2)
        {
            // Each failure tip has a single confirm button and no callback, so closing it does
            // nothing more.
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("SHOP_21"), new string[] { Localization.Get("UITIP_SUBMIT") }, null, null));
            LogManager.Log("金币或者钻石不足！");
        }
        else
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("SHOP_8"), new string[] { Localization.Get("UITIP_SUBMIT") }, null, null));
            LogManager.Log("参数出错，操作失败！");
        }

        return null;
    }

    /// <summary>
    /// Handles both purchase buttons. A click whose object name matches buyButton is option 0; any
    /// other click counts as option 1.
    /// </summary>
    object CarModificationButtonOnClick(object arg)
    {
        LogManager.Log((arg as GameObject).name);

        int index;
        if ((arg as GameObject).name == buyButton.name)
        {
            index = 0;
        }
        else
        {
            index = 1;
        }

        // Stops when the car has no parameters, because CanBuyCar and BuyCar both read its m_Info.
        if (currentCar.m_CarParmmeter == null)
        {
            Debug.LogError("没有获取到当前的车辆信息");
            return null;
        }

        if (carPort == null)
        {
            carPort = DataUserManager.Singleton().GetUserCarPort();
        }

        // CanBuyCar shows its own tip before returning false, so this branch only logs.
        if (!CanBuyCar(index))
        {
            LogManager.Log("不能购买该车辆！");

            return null;
        }
        else
        {
            // The first argument 0 is what BuyCar checks for confirmation; the option index goes
            // in as vObj and picks the shop ID, so option 1 buys the Honor_Shop_ID item.
            BuyCar(0, index);
        }

        return null;
    }

    /// <summary>
    /// 是否能够购买该车辆
    /// </summary>
    /// <param name="index">操作选项</param>
    /// <returns></returns>
    private bool CanBuyCar(int index)
    {
        // A user who owns no cars pays the GreenHand cost whichever button was pressed. Otherwise
        // the cost is read at the option index; for example, the second button reads CostType[1]
        // and CostValue[1].
        int costType;
        int costValue;
        if (DataUserManager.Singleton().GetUserCarPort().GetCarCount() <= 0)
        {
            costType = (int)currentCar.m_CarParmmeter.m_Info.GreenHand_Cost_Type;          
            costValue = (int)currentCar.m_CarParmmeter.m_Info.GreenHand_Cost_Value;            
        }
        else
        {
            costType = currentCar.m_CarParmmeter.m_Info.CostType[index];          
            costValue = currentCar.m_CarParmmeter.m_Info.CostValue[index];
        }

        // When coins are short, a user with no cars gets a single confirm tip. Everyone else gets
        // a tip whose buy button calls GoToShop with Type_Coin as its argument.
        if (costType == (int)Constants.Mall_Type.Type_Coin)//金币
        {
            if (costValue > (int)DataUserManager.Singleton().GetUserInfo().CoinCount)
            {
				//判断是否为新手
				if ( DataUserManager.Singleton().GetUserCarPort().GetCarCount() <= 0 )
				{
            		SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("UITIP_GREENHAND_MONEY_TIPS"), new string[] { Localization.Get("UITIP_SUBMIT")}, null, null));
					return false;
				}
                else
				{
                	SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("SHOP_21"), new string[] { Localization.Get("COMMON_BUY")}, null, GoToShop, (int)Constants.Mall_Type.Type_Coin));
					return false;
				}
            }
        }
        else if (costType == (int)Constants.Mall_Type.Type_Diamond)//钻石
        {
            // Same check for diamonds; here GoToShop receives Type_Diamond, so it opens the
            // diamond shop page.
            if (costValue > (int)DataUserManager.Singleton().GetUserInfo().DiamondCount)
            {
				//判断是否为新手
				if ( DataUserManager.Singleton().GetUserCarPort().GetCarCount() <= 0 )
				{
            		SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("UITIP_GREENHAND_MONEY_TIPS"), new string[] { Localization.Get("UITIP_SUBMIT")}, null, null));
					return false;
				}
				else
				{
            		SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("SHOP_0"), new string[] { Localization.Get("COMMON_BUY")}, null, GoToShop, (int)Constants.Mall_Type.Type_Diamond));
					return false;
				}
            }
        }
        else if (costType == (int)Constants.Mall_Type.Type_Sacle)//补充钻石(点击按钮，进入商城补充钻石界面)
        {
            ShowUIInfo t_Info = new ShowUIInfo();
            t_Info.UIName = "UIShop";
            t_Info.pSender = Convert.ToUInt32(ShopType.Shop_Diamond);
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, t_Info);
        }
        else
        {
            // Any other cost type, including Type_Condition, blocks the purchase without a tip.
            return false;
        }



        return true;
    }
    
    /// <summary>
    /// 购买车辆
    /// </summary>
    /// <param name="vObj">自定义参数</param>
    /// <param name="index">操作选项</param>
    private void BuyCar(int index, object vObj)
    {
        // Acts only when index is 0. vObj must hold a boxed int, since the cast unboxes it: 0
        // picks mShopID and any other value picks Honor_Shop_ID.
        if (index == 0)
        {
            uint ShopId;
            if ((int)vObj == 0)
            {
                ShopId = currentCar.m_CarParmmeter.m_Info.mShopID;
            }
            else
            {
                ShopId = currentCar.m_CarParmmeter.m_Info.Honor_Shop_ID;
            }

            LogManager.Log("商品ID：" + ShopId);

            // Requests one unit; the outcome arrives later through OnHandleBuyCarResult.
            ShopDataManager.Singleton().reqBuy(ShopId, 1);

            LogManager.Log("购买车辆！");
        }
    }

    /// <summary>
    /// 切换车辆
    /// </summary>
    /// <param name="newCar">新的车辆</param>
    public void SwitchCar(UICarPortCar newCar)
    {
        currentCar = newCar;

        // The price widgets are set up before the stats so that they match the new car straight
        // away, even while the delayed stat fill is pending.
        InitAttributePanel();

        // Invoke finds the method by its name string, so renaming InitCarAttributeBySlide would
        // quietly stop it from running.
        if (isFirst)
        {
            InitCarAttribute();
            isFirst = false;
        }
        else
        {
            Invoke("InitCarAttributeBySlide", 0.3f);
        }





        // Maps quality to a child index, and the child order is not the quality order. Quality 1
        // uses child 2, 2 uses 1, 3 uses 0, 4 to 6 use 3 to 5, and anything else uses 1. For
        // example, quality 3 shows child 0.
        int levelIndex = 0;
        switch (currentCar.m_CarParmmeter.m_Info.Quality)
        {
            case 1:
                levelIndex = 2;
                //c
                break;
            case 2:
                //b
                levelIndex = 1;
                break;
            case 3:
                //a
                levelIndex = 0;
                break;
            case 4:
                //s
                levelIndex = 3;
                break;
            case 5:
                //ss
                levelIndex = 4;
                break;
            case 6:
                //sss
                levelIndex = 5;

                break;
            default:
                levelIndex = 1;
                break;
        }

        m_MaxUpdateLevelLabel.text = "主件改装上限 " + currentCar.m_CarParmmeter.m_Info.MainUnit_Level_Rang + "级";

        // Only the matching child stays active. If levelIndex is not below childCount, every badge
        // is hidden. The active child needs a TweenScale component for the replay to work.
        for (int i = 0; i < levelSprites.transform.childCount; i++)
        {
            var child = levelSprites.transform.GetChild(i).gameObject;
            if (i == levelIndex)
            {
                child.SetActive(true);

                tweenScale = child.GetComponent<TweenScale>();
                tweenScale.ResetToBeginning();
                tweenScale.PlayForward();
            }
            else
            {
                child.SetActive(false);
            }
        }   
        // The graph receives the new car whether or not it is visible, so toggling it later shows
        // current data.
        carGraphView.setCarInfo(currentCar.m_CarParmmeter);

    }

    /// <summary>
    /// 初始化车辆属性
    /// </summary>
    /// <SpeedBar>车辆的属性</SpeedBar>
    private void InitCarAttribute()
    {
        // Sets each value directly. For example, a max speed of 240 with a limit of 300 gives a
        // bar of 0.8. Integer labels drop the fraction, while the 0-to-100 time is rounded to two
        // places with decimal.Round, which uses banker's rounding by default.
        if (currentCar.m_CarParmmeter == null)
        {
            return;
        }

        m_AccelerationBar.value = currentCar.m_CarParmmeter.GetUIAcceleration() / currentCar.m_CarParmmeter.GetLimitAcceleration();
        m_AccelerationLabel.text = (float)decimal.Round((decimal)(currentCar.m_CarParmmeter.GetTimeWithSpeed(100)), 2) + "";


        m_SpeedBar.value = currentCar.m_CarParmmeter.GetMaxSpeed() / currentCar.m_CarParmmeter.GetLimitSpeed();
        m_SpeedLabel.text = ((int)currentCar.m_CarParmmeter.GetMaxSpeed()).ToString();

        m_No2Bar.value = currentCar.m_CarParmmeter.GetNo2SpeedUp() / currentCar.m_CarParmmeter.GetLimitN2OAcceleration();
        m_No2Label.text = ((int)currentCar.m_CarParmmeter.GetNo2SpeedUp()).ToString();

        m_HpBar.value = currentCar.m_CarParmmeter.GetMaxHP() / currentCar.m_CarParmmeter.GetLimitHP();
        m_HpLabel.text = ((int)currentCar.m_CarParmmeter.GetMaxHP()).ToString();

        m_MaxSpeedBar.value = currentCar.m_CarParmmeter.GetNo2MaxSpeed(1) / currentCar.m_CarParmmeter.GetLimitN2OMaxSpeedUp();
        m_MaxSpeedLabel.text = ((int)currentCar.m_CarParmmeter.GetNo2MaxSpeed(1)).ToString();

        m_PreformanceScoreLabel.text = currentCar.m_CarParmmeter.GetScore().ToString();

    }

    /// <summary>
    /// 初始化车辆属性，带滑动效果
    /// </summary>
    /// <SpeedBar>车辆的属性</SpeedBar>
    private void InitCarAttributeBySlide()
    {

        // Runs 0.3 seconds after SwitchCar and reads currentCar at run time. If the car is
        // switched twice within that gap, both queued calls show the latest car.
        if (currentCar.m_CarParmmeter == null)
        {
            return;
        }

        // Each bar restarts at 0.07 and slides to its target with SlideTo; the number labels count
        // up the same way, but the acceleration time is set directly.
        m_AccelerationBar.value = 0.07f;
        m_AccelerationBar.SlideTo(currentCar.m_CarParmmeter.GetUIAcceleration() / currentCar.m_CarParmmeter.GetLimitAcceleration(),4);
		m_AccelerationLabel.text = (float)decimal.Round((decimal)(currentCar.m_CarParmmeter.GetTimeWithSpeed(100)), 2) + "";

		m_SpeedBar.value = 0.07f;
		m_SpeedBar.SlideTo(currentCar.m_CarParmmeter.GetMaxSpeed() / currentCar.m_CarParmmeter.GetLimitSpeed(),4);
        m_SpeedLabel.SlideTo( (int)currentCar.m_CarParmmeter.GetMaxSpeed(),(10));
		
		m_No2Bar.value = 0.07f;
		m_No2Bar.SlideTo(currentCar.m_CarParmmeter.GetNo2SpeedUp() / currentCar.m_CarParmmeter.GetLimitN2OAcceleration(),4);
        m_No2Label.SlideTo((int)currentCar.m_CarParmmeter.GetNo2SpeedUp(),(10));
		
		m_HpBar.value = 0.07f;
		m_HpBar.SlideTo(currentCar.m_CarParmmeter.GetMaxHP() / currentCar.m_CarParmmeter.GetLimitHP(),4);
        m_HpLabel.SlideTo((int)currentCar.m_CarParmmeter.GetMaxHP(),(10));
		
		m_MaxSpeedBar.value = 0.07f;
		m_MaxSpeedBar.SlideTo(currentCar.m_CarParmmeter.GetNo2MaxSpeed(1) / currentCar.m_CarParmmeter.GetLimitN2OMaxSpeedUp(),4);
        m_MaxSpeedLabel.SlideTo((int)currentCar.m_CarParmmeter.GetNo2MaxSpeed(1),(10));
		
        // The score also slides here, while InitCarAttribute sets it as text.
        m_PreformanceScoreLabel.SlideTo(currentCar.m_CarParmmeter.GetScore(),(10));
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    private void InitAttributePanel()
    {
        // Builds the cost arrays. A user with no cars gets one-element arrays from the GreenHand
        // cost, so the second price option is hidden for them.
        if (carPort==null)
        {
			carPort = DataUserManager.Singleton().GetUserCarPort();
        }

        int[] costType;
        int[] costValue;
		if (DataUserManager.Singleton().GetUserCarPort().GetCarCount() <= 0)
        {
			costType = new int[1];
			costValue = new int[1];

			costType[0] = (int)currentCar.m_CarParmmeter.m_Info.GreenHand_Cost_Type;
            costValue[0] = (int)currentCar.m_CarParmmeter.m_Info.GreenHand_Cost_Value;
        }
		else
		{
			costType = currentCar.m_CarParmmeter.m_Info.CostType;
			costValue = currentCar.m_CarParmmeter.m_Info.CostValue;
		}

        carNameLabel.text = currentCar.m_CarParmmeter.m_Info.Name;
        costLabel.pivot = UIWidget.Pivot.Center;


        //判断是否已经拥有
        if (carPort.GetIsOwnCar(currentCar.m_CarParmmeter.mCarID))
        {
            coinSprite.SetActive(false);
            diamondSprite.SetActive(false);
			cupSprite.SetActive(false);
            costLabel.gameObject.SetActive(false);
            buyButton.transform.gameObject.SetActive(false);

            coinSprite_1.SetActive(false);
            diamondSprite_1.SetActive(false);
            costLabel_1.gameObject.SetActive(false);
            buyButton_1.SetActive(false);
        }
        //杯数不足不能购买
        else if (currentCar.m_CarParmmeter.m_Info.UnlockType == 1 && currentCar.m_CarParmmeter.m_Info.UnlockValue > DataUserManager.Singleton().GetUserInfo().cup)
        {
            coinSprite.SetActive(false);
            diamondSprite.SetActive(false);
			cupSprite.SetActive(false);
            buyButton.gameObject.SetActive(false);

            coinSprite_1.SetActive(false);
            diamondSprite_1.SetActive(false);
            costLabel_1.gameObject.SetActive(false);
            buyButton_1.SetActive(false);

            costLabel.gameObject.SetActive(true);
            string tips = Localization.Get("SHOP_30");
            tips = tips.Replace("{0}", currentCar.m_CarParmmeter.m_Info.UnlockValue.ToString());
            costLabel.text = tips;
        }
        else
        {            
            costLabel.gameObject.SetActive(true);
            // The cost label and the first button are turned on here, and the branches below
            // choose the icon and caption.
            costLabel.text = AwardTool.ChangeValue((uint)costValue[0], 3);
            buyButton.transform.gameObject.SetActive(true);

            //第一个购买类型
            if (costType[0] == (int)Constants.Mall_Type.Type_Coin)//金币
            {
                coinSprite.SetActive(true);
                diamondSprite.SetActive(false);
				cupSprite.SetActive(false);
                buttonLabel.text = "购买";
            }
            else if (costType[0] == (int)Constants.Mall_Type.Type_Diamond)//钻石
            {
                coinSprite.SetActive(false);
                diamondSprite.SetActive(true);
				cupSprite.SetActive(false);
                buttonLabel.text = "购买";
            }
            else if (costType[0] == (int)Constants.Mall_Type.Type_Sacle)//补充钻石(点击按钮，进入商城补充钻石界面)
            {
                coinSprite.SetActive(false);
                diamondSprite.SetActive(true);
				cupSprite.SetActive(false);
                buttonLabel.text = "充值";
            }            
            else if (costType[0] == (int)Constants.Mall_Type.Type_Condition)//普通礼包购买条件（玩家等级条件），例如：购买本礼包时，需要玩家等级达到XXX级。
            {
                coinSprite.SetActive(false);
				diamondSprite.SetActive(false);
				cupSprite.SetActive(false);
                buyButton.gameObject.SetActive(false);

                string tips = Localization.Get("UITIP_CONDITION");
                tips = tips.Replace("{0}", DataConfigLevel.Singleton().GetLevelInfoByID((uint)costValue[0]).ExType.ToString());

                costLabel.pivot = UIWidget.Pivot.Left;
                costLabel.text = tips;
            }
            else
            {
                coinSprite.SetActive(false);
                diamondSprite.SetActive(false);
				costLabel.gameObject.SetActive(false);
				cupSprite.SetActive(false);

                LogManager.Log("购买车辆的货币类型错误！");
            }

            //第二个购买方式
            if (costType.Length == 2)
            {
                coinSprite_1.SetActive(true);
                diamondSprite_1.SetActive(true);

                costLabel_1.gameObject.SetActive(true);
                buyButton_1.SetActive(true);

                costLabel_1.text = AwardTool.ChangeValue((uint)costValue[1], 3);

                if (costType[1] == (int)Constants.Mall_Type.Type_Coin)//金币
                {
                    coinSprite_1.SetActive(true);
                    diamondSprite_1.SetActive(false);

                    buttonLabel_1.text = "购买";
                }
                else if (costType[1] == (int)Constants.Mall_Type.Type_Diamond)//钻石
                {
                    coinSprite_1.SetActive(false);
                    diamondSprite_1.SetActive(true);

                    buttonLabel_1.text = "购买";
                }
                else if (costType[1] == (int)Constants.Mall_Type.Type_Sacle)//补充钻石(点击按钮，进入商城补充钻石界面)
                {
                    coinSprite_1.SetActive(false);
                    diamondSprite_1.SetActive(true);

                    buttonLabel_1.text = "充值";
                }
                else if (costType[1] == (int)Constants.Mall_Type.Type_Condition)//普通礼包购买条件（玩家等级条件）
                {
                    coinSprite_1.SetActive(false);
                    diamondSprite_1.SetActive(false);
                    buyButton_1.gameObject.SetActive(false);

                    string tips = Localization.Get("UITIP_CONDITION");
                    tips = tips.Replace("{0}", DataConfigLevel.Singleton().GetLevelInfoByID((uint)costValue[1]).ExType.ToString());

                    costLabel_1.pivot = UIWidget.Pivot.Left;
                    costLabel_1.text = tips;
                }
            }
            else
            {
                // With one cost entry, the whole second option is hidden.
                coinSprite_1.SetActive(false);
                diamondSprite_1.SetActive(false);
                costLabel_1.gameObject.SetActive(false);
                buyButton_1.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 判断车辆是否解锁
    /// </summary>
    /// <param name="carInfo">车辆信息</param>
    /// <returns></returns>
    private bool IsCarUnlock(CarConfigInfo carInfo)
    {
        // An owned car counts as unlocked; this check reads currentCar's ID rather than carInfo.
        if (carPort == null)
        {
            carPort = DataUserManager.Singleton().GetUserCarPort();
        }

        if (carPort.GetIsOwnCar(currentCar.m_CarParmmeter.mCarID))
        {
            return true;
        }

        // Quality 2 or lower is always unlocked. Higher qualities need an owned car exactly one
        // quality below; for example, quality 4 needs an owned quality 3 car.
        if (carInfo.Quality <= 2)
        {
            return true;
        }

        foreach (ulong guid in carPort.m_CarPortInfo.Keys)
        {
            CarConfigInfo carConfig = DataConfigCar.Singleton().getCarConfigInfo(carPort.m_CarPortInfo[guid].m_CarID);
            if (carConfig.Quality == carInfo.Quality - 1)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 获得车辆的等级
    /// </summary>
    /// <param name="qua">车辆的品级</param>
    /// <returns></returns>
    private string GetCarLevel(int qua)
    {
        // Turns quality 1 to 6 into rank text from C to SSS; any other value gives an empty
        // string.
        switch (qua)
        {
            case 1:
                return "C级";
            case 2:
                return "B级";
            case 3:
                return "A级";
            case 4:
                return "S级";
            case 5:
                return "SS级";
            case 6:
                return "SSS级";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// 跳转到商城界面
    /// </summary>
    protected void GoToShop(int index, object vObj)
    {
        // Used as a tip callback, where index 0 is the tip's first button. vObj is the Mall_Type
        // passed by CanBuyCar: 3 opens the diamond page and any other value opens the gold page.
        if (index == 0)
        {
            LogManager.Log("进入商城！");

            ShowUIInfo t_Info = new ShowUIInfo();
            t_Info.UIName = "UIShop";
            t_Info.pSender = Convert.ToUInt32((int)vObj == 3 ? ShopType.Shop_Diamond : ShopType.Shop_Gold);
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, t_Info);
        }
    }

    /// <summary>
    /// 荣誉购买车辆
    /// </summary>
    object OnClickBuyCarByHonor(object arg)
    {
        // Builds a confirm dialog for an honor purchase. The title carries the car's name, the
        // first line the honor price from the shop config, and the second line the user's honor.
        // The leading spaces indent the text under a left pivot.
        LogManager.Log("荣誉换购！");

        string t_PopTitle = Localization.Get("SHOP_26");
        t_PopTitle = t_PopTitle.Replace("{0}", currentCar.m_CarParmmeter.m_Info.Name);
        string t_PopDesc1 = "                      " + Localization.Get("SHOP_27");
        t_PopDesc1 = t_PopDesc1.Replace("{0}", DataConfigShop.Singleton().getShopConfigInfo(currentCar.m_CarParmmeter.m_Info.Honor_Shop_ID).Buy_Resource_Value.ToString());
        string t_PopDesc = "                       " + Localization.Get("SHOP_28");
        // When honor is short, the second line is wrapped in the color markup [f95074]...[-] so it
        // stands out.
        if (DataUserManager.Singleton().GetUserInfo().honor < DataConfigShop.Singleton().getShopConfigInfo(currentCar.m_CarParmmeter.m_Info.Honor_Shop_ID).Buy_Resource_Value)
        {
            t_PopDesc = "[f95074]" + t_PopDesc.Replace("{0}", DataUserManager.Singleton().GetUserInfo().honor.ToString()) + "[-]";
        }
        else
        {
            t_PopDesc = t_PopDesc.Replace("{0}", DataUserManager.Singleton().GetUserInfo().honor.ToString());
        }

        // The dialog's one buy button calls BuyCarByHonor.
        UITipShowInfo t_Info = new UITipShowInfo(t_PopTitle, t_PopDesc1 + "\n" + t_PopDesc, new string[] { Localization.Get("COMMON_BUY") }, null, BuyCarByHonor);
        t_Info.m_Pivot = UIWidget.Pivot.Left;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, t_Info);
        return null;
    }

    /// <summary>
    /// Checks honor again when the user confirms, rather than trusting the dialog's earlier check.
    /// If it is short, a tip is shown; otherwise the honor shop item is requested, and the server's
    /// answer comes back through OnHandleBuyCarResult.
    /// </summary>
    void BuyCarByHonor(int index, object vObj)
    {
        //确认购买
        if (index == 0)
        {
            //荣誉不足
            if (DataUserManager.Singleton().GetUserInfo().honor < DataConfigShop.Singleton().getShopConfigInfo(currentCar.m_CarParmmeter.m_Info.Honor_Shop_ID).Buy_Resource_Value)
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("SHOP_25"), new string[] { Localization.Get("UITIP_SUBMIT") }, null, null));
                return;
            }

            LogManager.Log("商品ID：" + currentCar.m_CarParmmeter.m_Info.Honor_Shop_ID);
            ShopDataManager.Singleton().reqBuy(currentCar.m_CarParmmeter.m_Info.Honor_Shop_ID, 1);
            LogManager.Log("购买车辆！");
        }
    }
}
