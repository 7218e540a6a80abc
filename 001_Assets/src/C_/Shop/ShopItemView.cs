/*
 * Shows one shop entry and decides what a buy click does. Init, run from Start, maps each price in
 * shop list 5 to a one-based byte that the save-money request sends. setInfo stores the entry and
 * fillInfo draws its name, icon, price, strike line and tip. OnEnable registers BuyButtonOnClick
 * for the buy button and OnDisable removes it. That handler picks a path by Exchange_Type,
 * Buy_Resource_Type and ID: it opens "UIShopBuyMater", opens a tip dialog whose button callback
 * goes on with the purchase, or, for pay type 1, starts a real-money payment directly.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Security.Cryptography;
using static zenvodor.protocol.c2ss;

public class ShopItemView : UIBase {
	// Use this for initialization
	void Start() {
        Init();
	}

    public UILabel m_labelName;
    public UILabel m_labelPrice;
    public UIButton m_btnBuy;
    
    public GameObject m_lineObj;

    public GameObject m_tipObj;
    public UILabel m_tipLabel;
    /// <summary>
    /// Keys are Buy_Resource_Value of list-5 entries and values are their one-based sorted
    /// position; for sorted prices 6, 30, 98 the map is 6→1, 30→2, 98→3, and a repeated price keeps
    /// the later position.
    /// </summary>
    public Dictionary<uint, byte> m_Num2GoldType = new Dictionary<uint,byte>();
    /// <summary>
    /// 投递付费请求，表示当前有支付非道具订单
    /// 防止同时保存多个
    /// </summary>
    public bool m_ReqIAP = false;

    /// <summary>
    /// Also clears m_ReqIAP, so after Init the next pay-type-1 click sends the save-money request
    /// again.
    /// </summary>
    public void Init()
    {
        m_ReqIAP = false;
        ArrayList list = DataConfigShop.Singleton().getShopInfoList(5);
        
        // The sorter decides the order, so changing it changes the byte sent for each price.
        list.Sort(new DataConfigShop.ShopInfoSorter());

        for (int i = 0; i < list.Count; i++)
        {
            ShopConfigInfo info = list[i] as ShopConfigInfo;
            // Positions start at 1 so that 0, which TryGetValue yields for an unknown price, stays
            // apart from real entries.
            m_Num2GoldType[info.Buy_Resource_Value] = (byte)(i + 1);
        }
        
        m_lineObj.SetActive(false);
    }

    /// <summary>
    /// Called with ShopType.Shop_Diamond only when the player confirms the not-enough-diamonds
    /// dialog; if it is null, that confirm does nothing.
    /// </summary>
    public RegistFunction callBackFun;

    public UITexture m_icon;
    private void OnEnable()
    {
        // Button messages are set up before the handler is registered; the matching unregister in
        // OnDisable keeps the handler bound only while this view is active.
        InitButtonMessage(transform);
        RegistFunctionWithButtonID(ButtonID.UIShopBtnID.BuyBtn, BuyButtonOnClick);
    }

    private void OnDisable()
    {
        UnRegistFunctionWithButtonID(ButtonID.UIShopBtnID.BuyBtn, BuyButtonOnClick);
    }
    private ShopConfigInfo m_info;

    public ShopConfigInfo getInfo()
    {
        return m_info;
    }

    /// <summary>
    /// A null entry hides the view but keeps the previous m_info, so getInfo still returns the old
    /// entry.
    /// </summary>
    public void setInfo(ShopConfigInfo info)
    {
        if (info == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        this.gameObject.SetActive(true);
        m_info = info;
        
        fillInfo();
    }

    /// <summary>
    /// 填充信息
    /// </summary>
    private void fillInfo()
    {
        if (m_info == null)
            return;
        // Gold and diamond rewards use the shop icon set, and items at or above ITEM_START_ID use
        // the item config; for any other type, or an item without config, the label and icon keep
        // what the previous entry left.
        if (m_info.Gain_Resource_Type == (uint)ResourceType.Resource_Gold)
        {
            m_labelName.text = AwardTool.ChangeValue(m_info.Gain_Resource_Value) + Localization.Get("CURRENCY_GOLD");
            m_icon.mainTexture = ResourcesManager.Singleton().LoadShopIconTexture(m_info.Icon);

        }
        else if (m_info.Gain_Resource_Type == (uint)ResourceType.Resource_Diamond)
        {
            m_labelName.text = AwardTool.ChangeValue(m_info.Gain_Resource_Value) + Localization.Get("CURRENCY_DIAMOND");
            m_icon.mainTexture = ResourcesManager.Singleton().LoadShopIconTexture(m_info.Icon);
        }else
        if (m_info.Gain_Resource_Type >= (uint)AppItemId.ITEM_START_ID)
        {
            ItemConfigInfo info = DataConfigItem.Singleton().getItemConfigInfo(m_info.Gain_Resource_Type);
            if (info != null)
            {
                m_labelName.text = info.Name + "x" + AwardTool.ChangeValue(m_info.Gain_Resource_Value);
                m_icon.mainTexture = ResourcesManager.Singleton().LoadIconItemTexture(info.Icon);
            }
        }
        // With Change_ID above 0, the strike line is shown and the price label gets two lines: the
        // cost of the entry that Change_ID names first, then this entry's own cost.
        if (m_info.Change_ID > 0)
        {
            m_lineObj.SetActive(true);

            ShopConfigInfo scInfo = DataConfigShop.Singleton().getShopConfigInfo(m_info.Change_ID);
            string oldCost = "";
            oldCost += ShopDataManager.getCostString((ResourceType)scInfo.Buy_Resource_Type, (int)scInfo.Buy_Resource_Value);
            oldCost = oldCost + "\n" + ShopDataManager.getCostString((ResourceType)m_info.Buy_Resource_Type, (int)m_info.Buy_Resource_Value);

            m_labelPrice.text = oldCost;
        }else{
            m_lineObj.SetActive(false);
            m_labelPrice.text = ShopDataManager.getCostString((ResourceType)m_info.Buy_Resource_Type, (int)m_info.Buy_Resource_Value);
        }


        // Resizes the icon to its texture's native size, which can differ for each entry.
        m_icon.MakePixelPerfect();
       
        // The tip badge is shown only when Flag_Intro is neither null nor empty.
        if (m_info.Flag_Intro != null && m_info.Flag_Intro != string.Empty)
        {
            m_tipObj.SetActive(true);
            m_tipLabel.text = m_info.Flag_Intro;
        }
        else
        {
            m_tipObj.SetActive(false);
        }
    }


    //点击购买按钮后的处理函数
    private object BuyButtonOnClick(object arg)
    {
        // Exchange type 7, or 8 with any pay type other than 5, opens the material purchase UI
        // with this entry as sender and skips every check below.
        if (m_info.Exchange_Type == 7 || (m_info.Exchange_Type == 8 && m_info.Buy_Resource_Type != 5))
        {//兑换碎片不走reqbuy
            ShowUIInfo uiInfo = new ShowUIInfo();
            uiInfo.UIName = "UIShopBuyMater";
            uiInfo.pSender = m_info;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, uiInfo);

            return null;
        }

        if (m_info.Buy_Resource_Type == 5)
        { // 荣誉值兑道具
            // Honor below the price shows a tip whose single button is handled by
            // OnUITipButtonClicked4; otherwise the same material purchase UI opens.
            if (DataUserManager.Singleton().GetUserInfo().honor < m_info.Buy_Resource_Value)
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("COMMON_BUY"),
                                                                                      Localization.Get("SHOP_23"),
                                                                                      new string[] { Localization.Get("UITIP_SUBMIT") },
                                                                                      null,
                                                                                      OnUITipButtonClicked4,
                                                                                      null,
                                                                                      true,
                                                                                      true)
                                                                                      );
            }
            else
            {
                ShowUIInfo uiInfo = new ShowUIInfo();
                uiInfo.UIName = "UIShopBuyMater";
                uiInfo.pSender = m_info;
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, uiInfo);
            }
           
            return null;
        }


        // The thousands digit of the ID groups the entry, e.g. ID 3005 gives 3 and skips the
        // diamond check, while ID 2010 gives 2 and is checked.
        uint type = m_info.ID / 1000;
        string str = string.Empty;
        // Diamonds are compared with Buy_Resource_Value for every pay type that reaches here, pay
        // type 1 included.
        if (type != 3 && DataUserManager.Singleton().GetUserInfo().DiamondCount < m_info.Buy_Resource_Value)
        {//钻石不足

                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("COMMON_BUY"),
                                                              Localization.Get("SHOP_0"),
                                                              new string[] { Localization.Get("COMMON_BUY") },
                                                              null,
                                                              OnUITipButtonClicked2,
                                                              null,
                                                              true,
                                                              true)
                                                              );
                
            return null;
        }


        if (m_info.Buy_Resource_Type == 1)
        {//rmb支付

            // BUY_RMB_START is sent on every pay-type-1 click, while the save-money request below
            // goes out only once until Init clears m_ReqIAP.
            SendEvent(GameEvent.EventShop.BUY_RMB_START, null);

            if (!m_ReqIAP)
            {
                m_ReqIAP = true;
                byte eType;
                // For a price that is not in the map, eType stays 0.
                m_Num2GoldType.TryGetValue(m_info.Buy_Resource_Value, out eType);

                zenvodor.protocol.c2ss.ReqSaveMoneyCount data = new zenvodor.protocol.c2ss.ReqSaveMoneyCount();
                data.gold_type = eType;
                SendEvent((uint)GameEvent.WebEvent.kMSGIDX_REQ_SAVE_MONEY_COUNT, data);
            }
            
            //发送交易记录
            PayDataManager.Instance.Pay(m_info.ID);

        }
        else
        {
            // The cost is wrapped in NGUI colour markup so it shows green, and confirming goes to
            // OnUITipButtonClicked1.
            str = "是否花费[00ff00]" + ShopDataManager.getCostString((ResourceType)m_info.Buy_Resource_Type, (int)m_info.Buy_Resource_Value)  + "[-]购买？";

            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("COMMON_BUY"),
                                                              str,
                                                              new string[] { Localization.Get("COMMON_BUY") },
                                                              null,
                                                              OnUITipButtonClicked1,
                                                              null,
                                                              true,
                                                              true)
                                                              );
        }

        return null;
    }


    //设置按钮售卖状态
    public void setBtnGray(bool b = true)
    {
        // Only pay-type-1 entries follow the argument; any other entry, or a view with no entry
        // yet, stays enabled, and calling with no argument enables the button.
        if (m_info != null && m_info.Buy_Resource_Type == 1)
        {
            m_btnBuy.SetEnable(b);
        }
        else
        {
            m_btnBuy.SetEnable(true);
        }
    }

    private void OnUITipButtonClicked4(int index, object vObj)
    {

        LogManager.Log("点击了按钮" + index);

        // The tip has one button, so index 0 is its confirm.
        if (index == 0)
        {
            if (DataUserManager.Singleton().GetUserInstance().IsRaceOpen(7))
            {
                // A level is started from fixed settings only when the current scene is the shop
                // or player scene; from other scenes the selection UI opens without it.
                if (GameSceneManager.Singleton().mCurrentLevel.name == "Scene_Shop" || GameSceneManager.Singleton().mCurrentLevel.name == "Scene_Player")
                {
                    DataLevelSendInfo infoT = new DataLevelSendInfo();
                    infoT.ID = 1001;
                    infoT.MainType = 12;
                    infoT.SubType = 0;
                    infoT.MapPrefab = "Scene_0_1";
                    SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, infoT);
                }
                // The main interface is hidden before the race mode selection UI is shown.
                SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIMainInterface");
                ShowUIInfo uiInfo = new ShowUIInfo();
                uiInfo.UIName = "UIOnlineRaceModelSelection";
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, uiInfo);
            }
            else
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"),
                                                            Localization.Get("在线赛暂未开启"),
                                                            new string[] { "确定" },
                                                            null,
                                                            null,
                                                            null,
                                                            true,
                                                            true)
                                                            );
            }
        }
    }


    //钻石不足？跳转至购买钻石检查
    private void OnUITipButtonClicked2(int index, object vObj)
    {

        LogManager.Log("点击了按钮" + index);

        if (index == 0)
        {
            if (callBackFun != null)
            {
                callBackFun(ShopType.Shop_Diamond);
            }
        }
    }

    private void OnUITipButtonClicked1(int index, object vObj)
    {

        LogManager.Log("点击了按钮" + index);

        if (index == 0)
        {

            // Entries whose ID divided by 1000 is 3 are not bought on confirm; all others request
            // one unit through reqBuy.
            uint type = m_info.ID / 1000;
            if (type != 3)
            {//普通订单
                ShopDataManager.Singleton().reqBuy(m_info.ID, 1);
            }
        }
    }

    private void OnUITipButtonClicked3(int index, object vObj)
    {

        LogManager.Log("点击了按钮" + index);

        // Confirming passes the current entry to reqBuyDiamond.
        if (index == 0) 
        {
            ShopDataManager.Singleton().reqBuyDiamond(m_info);
        }
    }
}
