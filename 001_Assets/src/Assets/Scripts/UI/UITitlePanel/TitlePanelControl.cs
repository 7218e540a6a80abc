/*
 * Runs a title bar that shows the player's stamina bars, a stamina count or countdown, coin and
 * diamond totals, VIP level, name and portrait. OnEnable subscribes to server field-change,
 * shop-result, name and portrait events. It then seeds every label from the shared DataUserInfo
 * fetched in Awake and starts a 0.2-second repeating RefreshUserData, which slides the currency
 * labels according to the mode set through SteUpdateMode; OnDisable undoes both.
 * ShowPhysicalSprites picks the bar under recovery whenever stamina changes, and Update fills that
 * bar each frame. Button handlers open other views by sending UI events and forward messages to
 * the parent object.
 */
using System;
using UnityEngine;
using static zenvodor.protocol.ss2c;
using zenvodor.app.shop;


/// <summary>
/// The VIP label, name label, tweens and portrait texture are null-checked before use, so the panel
/// works without them. The stamina, coin, diamond and bar references are dereferenced directly and
/// must be assigned in the scene.
/// </summary>
public class TitlePanelControl : Controller
{
    /// <summary>
    /// 清除飘更新模式
    /// </summary>
    public const string UPDATE_MODE_NULL = "null";
    /// <summary>
    /// 加积分模式
    /// </summary>
    public const string UPDATE_MODE_PLUS = "add";
    /// <summary>
    /// 扣积分模式
    /// </summary>
    public const string UPDATE_MODE_MINUS = "minus";

    /// <summary>
    /// QQ空间名
    /// </summary>
    public UILabel m_QQNameLabel;
    /// <summary>
    /// VIP等级标签
    /// </summary>
    public UILabel m_VipLevelLabel;

    /// <summary>
    /// Read live by every handler and by the periodic refresh instead of taking values from event
    /// arguments. Unity runs Awake before OnEnable on the same object, so this is set before any
    /// subscription can fire.
    /// </summary>
    private DataUserInfo m_UserData;
    private bool m_user_update_flag = true;

    /// <summary>
    /// Each child carries a UIProgressBar, and child index i stands for stamina unit i+1, so the
    /// child count sets how many units are drawn.
    /// </summary>
    public GameObject m_PhysicalSprites;
    public UILabel m_PhysicalCountLabel;
    public UILabel m_GoldCoinCount;  //金币
    public UILabel m_DiamondsCount;  //钻石

    public Transform m_AttributeRoot;  //相关功能按钮根节点
    /// <summary>
    /// 金币彩光图标
    /// </summary>
    public UISprite m_goldIcon;
    /// <summary>
    /// 金币彩光动画
    /// </summary>
    public TweenScale_Extern m_goldTween;

    /// <summary>
    /// 钻石彩光图标
    /// </summary>
    public UISprite m_diamondIcon;
    /// <summary>
    /// 钻石彩光动画
    /// </summary>
    public TweenScale_Extern m_diamondTween;
   
    public GameObject returnButton;
    public UILabel textLabel;

    /// <summary>
    /// Holds one of the three UPDATE_MODE strings. RefreshUserData switches on those exact values,
    /// so any other string leaves the currency labels untouched while the stamina text still
    /// refreshes.
    /// </summary>
    private string m_update_mode = UPDATE_MODE_NULL;
    /// <summary>
    /// Set by ShowPhysicalSprites only to the bar whose index equals the stamina count, and never
    /// reset there; while it is null, ShowCurrentPhysical does nothing.
    /// </summary>
    private UIProgressBar currentBar;
    public GameObject vipSprite_1;
    /// <summary>
    /// Baseline values the labels last reached in add or minus mode. RefreshUserData moves a label
    /// only when the live value has passed its baseline in that mode's direction.
    /// </summary>
    private UInt64 m_before_gold = 0;
    private UInt64 m_before_diamond = 0;

    public UITexture m_PortraitTexture;

    // Use this for initialization
    void Awake()
    {
        m_UserData = DataUserManager.Singleton().GetUserInfo();
    }

    void Start()
    {
    }

    void Update()
    {
        // Runs every frame so the recovering bar tracks PhysicalPercent smoothly, independent of
        // the 0.2-second text refresh.
        ShowCurrentPhysical();
    }

    void OnEnable()
    {
        // Event ids are offsets added to the field-change base: offsets 40 and 7 both rebuild the
        // stamina bars, 4 feeds coin sounds and 9 feeds VIP display.
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 40u, OnHandlePhysicalChange);
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 7u, OnHandlePhysicalChange);
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 4u, OnHandleProperty);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_PYHSICAL_OPT_RESULT, OnShopResultInfo);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL, OnHandleReceiveNameFromPortal);
        RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_QUERY_USERINFO, OnHandleRepTencentUserInfo);
		RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
        // The VIP change is registered with RegistListen and removed with the matching
        // UnRegistListen in OnDisable, unlike the others.
        RegistListen(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 9u, OnHandleVipChange);

        //初始化数值
        ShowPhysicalSprites();
        // Resetting the mode keeps an add or minus mode from a previous activation from carrying
        // over. The labels snap to current values here, and the baselines set just below equal
        // what is shown, so add and minus modes begin with nothing to animate.
        m_update_mode = UPDATE_MODE_NULL;
        m_PhysicalCountLabel.text = ShowPhysical((int)m_UserData.PhysicalCount);
		m_GoldCoinCount.text = m_UserData.CoinCount.ToString();
		m_DiamondsCount.text = m_UserData.DiamondCount.ToString();
        m_before_gold = m_UserData.CoinCount;
        m_before_diamond = m_UserData.DiamondCount;

        if (m_VipLevelLabel != null)
        {
            // VIP level 0 greys the icon and hides the number; any other level restores colour and
            // shows it.
            if (m_UserData.VipLevel == 0)
            {
                vipSprite_1.GetComponent<UIWidget>().m_IsGray = true;
                m_VipLevelLabel.gameObject.SetActive(false);
            }
            else
            {
                vipSprite_1.GetComponent<UIWidget>().m_IsGray = false;
                m_VipLevelLabel.gameObject.SetActive(true);
            }
            m_VipLevelLabel.text = m_UserData.VipLevel.ToString();
        }
        if (m_QQNameLabel != null)
        {
            // The name is shortened through OtherTool.GetNewString with 10 here, while
            // OnHandleReceiveNameFromPortal passes 12.
            m_QQNameLabel.text = OtherTool.GetNewString(m_UserData.UserName, 10);
        }

        //定时更新订阅用户的面板
        InvokeRepeating("RefreshUserData", 0.0f, 0.2f);
      
    }

    /// <summary>
    /// Mirrors OnEnable so no handler or repeating refresh runs on an inactive panel; CancelInvoke
    /// by method name stops the repeat started there.
    /// </summary>
    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 40u, OnHandlePhysicalChange);
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 7u, OnHandlePhysicalChange);
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 4u, OnHandleProperty);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_MARKET_RESULT, OnShopResultInfo);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_PYHSICAL_OPT_RESULT, OnShopResultInfo);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL, OnHandleReceiveNameFromPortal);
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_QUERY_USERINFO, OnHandleRepTencentUserInfo);
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
        UnRegistListen(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 9u, OnHandleVipChange);

        //关闭定时更新订阅用户的面板
        CancelInvoke("RefreshUserData");   
    }

    #region 事件响应处理方法

    /// <summary>
    /// 从副本传名字过来
    /// </summary>
    /// <param name="arg"></param>
    /// <returns></returns>
    private object OnHandleReceiveNameFromPortal(object arg)
    {
        // Ignores the argument and looks the name up in DataConfigPlayer by user ID. m_QQNameLabel
        // is used without a null check, so it must be assigned whenever this event can arrive.
        m_QQNameLabel.text = OtherTool.GetNewString(DataConfigPlayer.Singleton().GetPlayerName(m_UserData.ID), 12);
        return null;
    }

    /// <summary>
    /// Repeats the VIP branch from OnEnable using the value already stored in m_UserData; the event
    /// argument is not read.
    /// </summary>
    private object OnHandleVipChange(object pSender)
    {
        LogManager.Log("Change VIP Level!" + m_UserData.VipLevel);
        if (m_VipLevelLabel != null)
        {
            if (m_UserData.VipLevel == 0)
            {
                vipSprite_1.GetComponent<UIWidget>().m_IsGray = true;
                m_VipLevelLabel.gameObject.SetActive(false);
            }
            else
            {
                vipSprite_1.GetComponent<UIWidget>().m_IsGray = false;
                m_VipLevelLabel.gameObject.SetActive(true);
            }
            m_VipLevelLabel.text = m_UserData.VipLevel.ToString();
        }
        return null;
    }

    /// <summary>
    /// 处理玩家体力变化
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    private object OnHandlePhysicalChange(object pSender)
    {
        LogManager.Log("更新标题栏体力状态：oldPhysicalValue = " + m_UserData.PhysicalCount);
        // Only the bars are rebuilt here; the stamina text catches up on the next RefreshUserData
        // tick.
        ShowPhysicalSprites();
        return null;
    }

    private object OnHandleProperty(object pSender)
    {
        // pSender must be a boxed UInt64 holding the old coin value, and m_UserData must already
        // hold the new one. Example: old 100 and new 150 plays Buy_Coin only in null mode, so a
        // gain is silent in add or minus mode. New 80 plays Cost_Coin in every mode, and equal
        // values play nothing.
        UInt64 oldValue = (UInt64)pSender;
        UInt64 newValue = m_UserData.CoinCount;

        if (newValue > oldValue)
        {
            if (m_update_mode == UPDATE_MODE_NULL)  
            {  
                SoundManager.Singleton().m_SoundEffect.Play("Buy_Coin");
            }
        }
        else if (newValue < oldValue)
        {
            SoundManager.Singleton().m_SoundEffect.Play("Cost_Coin");
        }
        return null;
    }

    private object OnShopResultInfo(object pSender)
    {
        // Expects a PyhiscalOptResult payload. A result code not listed below still sends a tip,
        // with an empty string.
        PyhiscalOptResult msg = pSender as PyhiscalOptResult;
        string resultString = string.Empty;
        switch (msg.result)
        {
            case PyhiscalOptResultType.PYHISCAL_AREADY_FULL:            //体力已满
                resultString = Localization.Get("SHOP_18",true);
                break;
            case PyhiscalOptResultType.PYHISCAL_BUY_OPT_RESULT_ERR://体力修改未知错误
                resultString = Localization.Get("SHOP_19", true);
                break;
            case PyhiscalOptResultType.PYHISCAL_NOT_ENOUGH:             //钻石不足
                resultString = Localization.Get("SHOP_16", true);
                break;
            case PyhiscalOptResultType.PYHISCAL_OPT_SUCCESSFUL:
                resultString = Localization.Get("SHOP_20", true);
                break;
            default:
                break;
        }
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIPTEXT, new UITipTextShowInfo(resultString, 2f));
        return null;
    }
    #endregion

    /// <summary>
    /// 定时刷新数值
    /// </summary>
    private void RefreshUserData()
    {
        // Rewritten every tick so the mm:ss countdown advances even when no event arrives.
        m_PhysicalCountLabel.text = ShowPhysical((int)m_UserData.PhysicalCount);
        switch (m_update_mode)
        {
            case UPDATE_MODE_NULL:
                // In null mode both labels slide toward the live values in either direction, and
                // the baselines are left as they are.
                m_GoldCoinCount.SlideTo((long)m_UserData.CoinCount, 10);
                m_DiamondsCount.SlideTo((long)m_UserData.DiamondCount, 10);
                break;
            case UPDATE_MODE_PLUS:  //增加金币模式
                // Add mode animates only increases. Example: baseline 100 and live 150 slide the
                // label. Once its text parses to 150, the baseline becomes 150 and the calls stop.
                // A drop to 90 is ignored until the mode changes. Parsing requires the label to
                // hold plain digits.
                if (m_before_gold < m_UserData.CoinCount)
                {
                    m_GoldCoinCount.SlideTo((long)m_UserData.CoinCount, 10);
                    if (UInt64.Parse(m_GoldCoinCount.text) == m_UserData.CoinCount)
                    {
                        m_before_gold = m_UserData.CoinCount;
                    }
                }
                if (m_before_diamond < m_UserData.DiamondCount)
                {
                    m_DiamondsCount.SlideTo((long)m_UserData.DiamondCount, 10);
                    if (UInt64.Parse(m_DiamondsCount.text) == m_UserData.DiamondCount)
                    {
                        m_before_diamond = m_UserData.DiamondCount;
                    }
                }

                break;
            case UPDATE_MODE_MINUS:  //减少金币模式
                // Minus mode mirrors add mode: only values below the baseline slide, and the
                // baseline catches up once the label text equals the live value.
                if (m_before_gold > m_UserData.CoinCount)
                {
                    m_GoldCoinCount.SlideTo((long)m_UserData.CoinCount, 10);
                    if (UInt64.Parse(m_GoldCoinCount.text) == m_UserData.CoinCount)
                    {
                        m_before_gold = m_UserData.CoinCount;
                    }
                }
                if (m_before_diamond > m_UserData.DiamondCount)
                {
                    m_DiamondsCount.SlideTo((long)m_UserData.DiamondCount, 10);
                    if (UInt64.Parse(m_DiamondsCount.text) == m_UserData.DiamondCount)
                    {
                        m_before_diamond = m_UserData.DiamondCount;
                    }
                }
                break;   
        }  
    }

    /// <summary>
    /// Builds the stamina text with a fixed cap of 5. Below 5 it returns a mm:ss countdown, or an
    /// empty string once the auto-recovery count has reached its maximum. At exactly 5 it returns
    /// "5", and above 5 it shows the excess, capped at +99. Examples: 3 with 125 s left gives
    /// "2:05"; 12 gives "+7"; 104 and 105 both give "+99".
    /// </summary>
    private string ShowPhysical(int count)
    {
        string resu = string.Empty;
        if (count < 5)
        {
            if (m_UserData.physicalAutoRecoverCount >= m_UserData.physicalMaxRecoveryCount)
            {
                resu = string.Empty;
            }
            else
            {
                // Minutes come from dividing the countdown by 60 before truncating, and seconds
                // from truncating first and then taking the remainder by 60.
                int minute = (int)(m_UserData.CurrentCountDownTime / 60);
                int second = (int)m_UserData.CurrentCountDownTime % 60;
                string str = minute + ":";
                // Pads one-digit seconds so 65 s reads "1:05", not "1:5".
                if (second < 10)
                {
                    str = str + "0" + second;
                }
                else
                {
                    str += second;
                }
                resu = str;
            }            
        }
        else if (count == 5)
        {
            resu = "5";
        }
        else if (count > 5 && (count - 5 < 100))
        {
            resu = "+" + (count - 5);
        }
        else
        {
            resu = "+99";
        }
        return resu;
    }

    /// <summary>
    /// 设置Lable文本
    /// </summary>
    /// <param name="vText"></param>
    public void OnReceiveMsgSetText(string vText)
    {
        textLabel.text = vText;
    }

    /// <summary>
    /// 返回按钮
    /// </summary>
    public void OnClickReturn()
    {
        // Forwards the click to the parent. DontRequireReceiver lets the parent lack an
        // OnClickReturn method without an error, but transform.parent must exist.
        transform.parent.SendMessage("OnClickReturn", null, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// 跳转到VIP界面
    /// </summary>
    public void VipOnClick()
    {
        LogManager.Log("打开成就界面！");
        // Opens the UIProfile view with UIProfile.TAG_VIP as its argument, through the generic
        // show-UI event.
        ShowUIInfo showUIInfo = new ShowUIInfo();
        showUIInfo.UIName = "UIProfile";
        showUIInfo.pSender = UIProfile.TAG_VIP;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
    }

    /// <summary>
    /// 添加体力按钮事件
    /// </summary>
    public void OnClickAddPhysical()
    {
        LogManager.Log("购买体力！");

        // The click does anything, sound included, only when the enclosing UIBase lists UIShop as
        // a child UI.
        UIBase uiBase = OtherTool.GetComponentInParent("UIBase", transform) as UIBase;
        if (uiBase != null && uiBase.m_Property.GetIsContainsChildUI("UIShop"))
        {
            SoundManager.Singleton().m_SoundEffect.Play("Button_Normal");
            // When stamina is already at or above DataConfigGame.EnergyBuying, a one-button tip
            // with the SHOP_16 text appears and no purchase is requested.
            if (m_UserData.PhysicalCount >= DataConfigGame.EnergyBuying)
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("SHOP_16", true), new string[] { Localization.Get("COMMON_KNOW", true) }, null, null, null, true, true));
                return;
            }
            // After the purchase request the parent is told through OnAddPhysical.
            // OnShopResultInfo turns physical-operation result events into a text tip.
            ShopDataManager.Singleton().reqBuyPower();

            transform.parent.SendMessage("OnAddPhysical", null, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// 添加金币按钮事件
    /// </summary>
    public void OnClickAddGold()
    {
        // Clicks are ignored, by GameObject name, while the current UI is the settings view or the
        // player detail view.
        if (UIManager.Singleton().GetCurrentUI().gameObject.name == "UIGameSettingMainUI" || UIManager.Singleton().GetCurrentUI().gameObject.name == "UIPlayerDetailInfo")
        {
            return;
        }

        LogManager.Log("购买金币！");

        UIBase uiBase = OtherTool.GetComponentInParent("UIBase", transform) as UIBase;
        if (uiBase != null && uiBase.m_Property.GetIsContainsChildUI("UIShop"))
        {
            SoundManager.Singleton().m_SoundEffect.Play("ButtonOpenCoinInter");

            ShowUIInfo showUIInfo = new ShowUIInfo();
            showUIInfo.UIName = "UIShop";
            // Opens the same UIShop view as OnClickAddDiamod; the two differ only in this pSender
            // value (1u here, 5u there), the sound and the parent message name.
            showUIInfo.pSender = 1u;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);

            transform.parent.SendMessage("OnAddGold", null, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// 设置按钮事件
    /// </summary>
    public void OnClickSettingButton()
    {
        LogManager.Log("打开设置界面！");

        UIBase uiBase = OtherTool.GetComponentInParent("UIBase", transform) as UIBase;
        // Gated on the enclosing UIBase listing UIGameSettingMainUI as a child UI, and opened with
        // UISetting.TAG_Sound.
        if (uiBase != null && uiBase.m_Property.GetIsContainsChildUI("UIGameSettingMainUI"))
        {
            SoundManager.Singleton().m_SoundEffect.Play("ButtonOpenSettingInter");

            ShowUIInfo showUIInfo = new ShowUIInfo();
            showUIInfo.UIName = "UIGameSettingMainUI";
            showUIInfo.pSender = UISetting.TAG_Sound;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
        }
    }

    /// <summary>
    /// 添加钻石按钮事件
    /// </summary>
    public void OnClickAddDiamod()
    {
        if (UIManager.Singleton().GetCurrentUI().gameObject.name == "UIGameSettingMainUI" || UIManager.Singleton().GetCurrentUI().gameObject.name == "UIPlayerDetailInfo")
        {
            return;
        }

        LogManager.Log("购买钻石！");

        UIBase uiBase = OtherTool.GetComponentInParent("UIBase", transform) as UIBase;
        if (uiBase != null && uiBase.m_Property.GetIsContainsChildUI("UIShop"))
        {
            SoundManager.Singleton().m_SoundEffect.Play("ButtonOpenDiamondInter");

            ShowUIInfo showUIInfo = new ShowUIInfo();
            showUIInfo.UIName = "UIShop";
            showUIInfo.pSender = 5u;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);

            transform.parent.SendMessage("OnAddDiamod", null, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// 返回按钮显隐显示
    /// </summary>
    /// <param name="vVisible"></param>
    private void OnSetRetunButtonVisible(bool vVisible)
    {
        // returnButton is already a GameObject, so .gameObject returns the same object.
        returnButton.gameObject.SetActive(vVisible);
    }

    /// <summary>
    /// 设置标题位置
    /// </summary>
    /// <param name="offset_pos"></param>
    private void OnSetTitlePanelPosition(Vector2 offset_pos)
    {
        // Adds to the current local position rather than setting it, so calls accumulate: (0,0)
        // shifted by (10,-5) twice ends at (20,-10). z is untouched.
        Vector3 pos = textLabel.transform.localPosition;
        pos.x += offset_pos.x;
        pos.y += offset_pos.y;
        textLabel.transform.localPosition = pos;
    }

    /// <summary>
    /// 显示体力条
    /// </summary>
    private void ShowPhysicalSprites()
    {
        
        // Example with five bars and stamina 3: bars 0-2 fill with effects off, and bar 3 becomes
        // currentBar at 0. Its thumb effect shows only while auto recovery is below its maximum,
        // and bar 4 is empty. With stamina at or above the bar count, no bar is picked and
        // currentBar keeps its previous value.
        for (int i = 0; i < m_PhysicalSprites.transform.childCount; i++)
        {
            UIProgressBar bar = m_PhysicalSprites.transform.GetChild(i).gameObject.GetComponent<UIProgressBar>();
            if ((i + 1) <= m_UserData.PhysicalCount)
            {
                bar.value = 1;
                bar.thumb.FindChild("effect").gameObject.SetActive(false);
                bar.transform.FindChild("Effect_Full").gameObject.SetActive(false);
            }
            else if ((int)m_UserData.PhysicalCount == i)
            {
                bar.value = 0;
                currentBar = bar;
                bar.transform.FindChild("Effect_Full").gameObject.SetActive(false);
                if (m_UserData.physicalAutoRecoverCount < m_UserData.physicalMaxRecoveryCount)
                {
                    bar.thumb.FindChild("effect").gameObject.SetActive(true);
                }
                else
                {
                    bar.thumb.FindChild("effect").gameObject.SetActive(false);
                }
            }
            else
            {
                bar.value = 0;
                bar.thumb.FindChild("effect").gameObject.SetActive(false);
                bar.transform.FindChild("Effect_Full").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 显示玩家体力百分比
    /// </summary>
    private void ShowCurrentPhysical()
    {
        // Nothing to fill until ShowPhysicalSprites has picked a bar.
        if (currentBar == null)
        {
            return;
        }
        // Same cap of 5 as ShowPhysical; at or above it no partial fill is drawn.
        if (m_UserData.PhysicalCount >= 5)
        {
            return;
        }
        currentBar.value = m_UserData.PhysicalPercent;
        // Values of 0.997 or more count as full, swapping the moving thumb effect for Effect_Full.
        // The next ShowPhysicalSprites call turns Effect_Full off again.
        if (currentBar.value >= 0.997f)
        {
            currentBar.thumb.FindChild("effect").gameObject.SetActive(false);
            currentBar.transform.FindChild("Effect_Full").gameObject.SetActive(true);
        }
    }    

    /// <summary>
    /// 控制数值的显示方式
    /// </summary>
    /// <param name="mode"> 设置模式 </param>
    /// <param name="updateNow"> 立即更新一次 </param>
    public void SteUpdateMode(string mode, bool updateNow = false)
    {
        // Switching to null makes the next tick slide straight to live values. updateNow applies
        // the mode at once instead of waiting up to 0.2 s for the repeating refresh.
        m_update_mode = mode;
        if (updateNow) RefreshUserData();
    }

    /// <summary>
    /// 播放金币扩散动画
    /// </summary>
    public void PlayGoldScale(bool playSound = true)
    {
        if (m_goldTween != null)
        {
            // Enabling, then resetting before playing forward, makes each call restart the pulse
            // from the beginning even mid-play. playSound adds Buy_Coin, while PlayDiamondScale
            // plays no sound.
            m_goldTween.enabled = true;
            m_goldTween.ResetToBeginning();
            m_goldTween.PlayForward();
            if (playSound)
            {
                SoundManager.Singleton().m_SoundEffect.Play("Buy_Coin");
            }
        }
    }

    /// <summary>
    /// 播放钻石扩散动画
    /// </summary>
    public void PlayDiamondScale()
    {
        if (m_diamondTween != null)
        {
            m_diamondTween.enabled = true;
            m_diamondTween.ResetToBeginning();
            m_diamondTween.PlayForward();
        }
    }

    /// <summary>
    /// Returns true only when the field was unassigned and a PortraitTexture object is found below
    /// this one. If m_PortraitTexture is already set, it returns false, so SetPortraitWithPic then
    /// loads nothing.
    /// </summary>
    private bool _FindPortraitTexture()
    {
        if (m_PortraitTexture == null)
        {
            GameObject tPortraitTexture = GameObjectTool.FindClosestGameObjectBranchDown("PortraitTexture", gameObject);
            if (tPortraitTexture != null)
            {
                m_PortraitTexture = tPortraitTexture.GetComponent<UITexture>();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 设置头像的显示
    /// </summary>
    public void SetPortraitWithPic()
    {
       
        if (_FindPortraitTexture())
        {
            // The openId from the login result is the key into the cached person info; an empty id
            // stops here.
            string tOpenId = TencentUserDataMgr.Singleton().m_TencentLoginResult.openId;
            if (string.IsNullOrEmpty(tOpenId)) return;
            LogManager.Log("SetPortraitWithPic:" + tOpenId);
            PersonInfo tPersonInfo;
            // A missing cache entry means no request is made; OnHandleRepTencentUserInfo retries
            // when the user-info reply arrives.
            if (TencentUserDataMgr.Singleton().m_OpenId2PersonInfo.TryGetValue(tOpenId, out tPersonInfo))
            {
                SetTextureWithTencentUserInfoDetail(DataUserManager.Singleton().GetUserInfo().ID, tPersonInfo.pictureSmall);
            }
        }
        
    }

    public void SetTextureWithTencentUserInfoDetail(uint userId, string picUrl)
    {
        // The request is keyed by the current user ID, the same ID OnHandleLoadedPortrait later
        // passes to GetPortraitFile to fetch the finished texture.
        PortraitData tPortraitData = new PortraitData();
        tPortraitData.m_iDataId = userId;
        tPortraitData.m_sLoadURL = picUrl;
        LoadingPortraitToLocation.Singleton().LoadingPicture(tPortraitData);
    }

    private object OnHandleRepTencentUserInfo(object vArg)
    {
        // Runs on the user-info reply. Unlike SetPortraitWithPic, it neither checks for an empty
        // openId nor calls _FindPortraitTexture before requesting the small picture.
        string tOpenId = TencentUserDataMgr.Singleton().m_TencentLoginResult.openId;
        LogManager.Log("OnHandleRepTencentUserInfo:" + tOpenId);
        PersonInfo tPersonInfo;
        if (TencentUserDataMgr.Singleton().m_OpenId2PersonInfo.TryGetValue(tOpenId, out tPersonInfo))
        {
            SetTextureWithTencentUserInfoDetail(DataUserManager.Singleton().GetUserInfo().ID, tPersonInfo.pictureSmall);
        }
        return null;
    }

    object OnHandleLoadedPortrait(object vArg)
    {
        Texture2D tTexture = GetPortraitFile.Singleton().GetWithId(DataUserManager.Singleton().GetUserInfo().ID);
        // Both the fetched texture and the target widget must exist; otherwise the event is
        // ignored.
        if (tTexture != null && m_PortraitTexture != null)
        {
            m_PortraitTexture.mainTexture = tTexture;
            // Scheduled by name after 5 seconds; a second load within that time schedules another
            // clear without cancelling the first.
            Invoke("PortraitTextureSetNull", 5);//OnLoadFinish里面会Destroy掉前一次的图片Texture占用的资源，所以这里要清一下
        }
        return null;
    }

    void PortraitTextureSetNull()
    {
        // Dropping the reference after the delay requires m_PortraitTexture to still be assigned
        // when it runs.
        m_PortraitTexture.mainTexture = null;
    }
}
