/*
 * Keeps client-side shop state and turns shop actions into network and UI events. Pending charge
 * bills live in one settings string of billNo_billNum pairs joined by '|'. getChargeBillList
 * parses that string, and removeChargeBillRecord rewrites it without one bill. The static
 * CUR_TENCENT_BILL_NO holds the bill whose server notice was last requested, so
 * removeCurChargeBillRacord drops that bill and then starts on the next one. Per-item purchase
 * counts arrive from the server in OnShopBuyCountInfo and are adjusted locally by updateBuyCount.
 * The laba and power purchases check the diamond balance against the first configured item of
 * their shop type, then show either a tip leading to the diamond shop or a confirmation whose OK
 * path sends the buy request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using zenvodor.app.shop;
public class ShopDataManager : DataUserBase
{
    /// <summary>
    /// Purchase counts keyed by shop item index. OnShopBuyCountInfo fills it from the server and
    /// updateBuyCount adjusts it locally.
    /// </summary>
    public Dictionary<uint, zenvodor.protocol.ss2c.ShopBuyNumInfo> m_shopBuyNumInfoDic = new Dictionary<uint, zenvodor.protocol.ss2c.ShopBuyNumInfo>();

    public static string USER_CHARGE = "user_charge";
    /// <summary>
    /// Bill whose server notice was last requested by checkTecentBillList; it is empty while none
    /// is in progress. Because the field is static, every instance shares it.
    /// </summary>
    public static string CUR_TENCENT_BILL_NO = string.Empty;

    /// <summary>
    /// Returns the instance held by DataUserManager, not a field of this class.
    /// </summary>
    public static ShopDataManager Singleton()
    {
        return DataUserManager.Singleton().GetShopManager();
    }

    // 获取用户充值配置数据
    public static string getUserChargeString()
    {
        // This is the string that getChargeBillList splits into bills.
        return DataUserManager.Singleton().GetUserInfo().bin_client_settings.client_settings.payBillMsg;
    }
    // 设置用户充值配置数据
    public static void setUserChargeString(string record)
    {
        // The value is stored through UIGuideManager.setPayBillMsg, while getUserChargeString
        // reads it from the user info's client settings.
        UIGuideManager.Singleton().setPayBillMsg(record);
    }
    //===================================================================
    // 添加充值订单记录 192874497_5555|2343234_5555
    public static void addChargeBillRecord(string billNo, string billNum)
    {
        string strRecord = string.Empty;
        strRecord = getUserChargeString();
        strRecord = billNo + "_" + billNum;
        LogManager.Log("添加订单：billNo = " + billNo + "  billNum = " + billNum);
        setUserChargeString(strRecord);
    }
    // 处理当前订单
    public static void removeCurChargeBillRacord()
    {
        List<UserChargeBillInfo> listBill = removeChargeBillRecord(CUR_TENCENT_BILL_NO);
        CUR_TENCENT_BILL_NO = string.Empty;
        checkTecentBillList(listBill);
    }
    // 查询腾讯订单数据
    public static void checkTecentBillList(List<UserChargeBillInfo> list)
    {
        // Only the first bill is sent; the others wait until removeCurChargeBillRacord removes
        // this one.
        if (list != null && list.Count > 0)
        {
            UserChargeBillInfo info = list[0];
            CUR_TENCENT_BILL_NO = info.billNo;
            // billNum must parse as a uint. Otherwise uint.Parse throws FormatException or
            // OverflowException, after CUR_TENCENT_BILL_NO has already been set.
            IxvoNoThirdParty.Singleton().ReqTencentPayNoticeServer(uint.Parse(info.billNum), true);
        }
    }
    // 删除 billNo 订单
    public static List<UserChargeBillInfo> removeChargeBillRecord(string billNo)
    {
        string strRecord = string.Empty;
        List<UserChargeBillInfo> tempList = getChargeBillList();
        List<UserChargeBillInfo> retList = new List<UserChargeBillInfo>();
        if (tempList != null)
        {
            if (tempList.Count > 0)
            {
                foreach (UserChargeBillInfo info in tempList)
                {
                    if (info.billNo != billNo)
                    {
                        // The first kept entry gets no leading '|', so the result keeps the format
                        // getChargeBillList reads.
                        if (strRecord == string.Empty)
                        {
                            strRecord = strRecord + info.billNo + "_" + info.billNum;
                        }
                        else
                        {
                            strRecord += "|" + info.billNo + "_" + info.billNum;
                        }
                        retList.Add(info);
                    }
                }
            }
        }
        LogManager.Log("删除订单：billNo = " + billNo + "|" + retList.Count + "|" + strRecord);
        setUserChargeString(strRecord);
        return retList;
    }

    // 查询订单列表
    public static List<UserChargeBillInfo> getChargeBillList()
    {
        List<UserChargeBillInfo> retList = new List<UserChargeBillInfo>();
        string strRecord = getUserChargeString();
        LogManager.Log("订单数据串：" + strRecord);
        if (strRecord != null && strRecord != string.Empty)
        {
            string[] arrayStr = strRecord.Split('|');
            if (arrayStr != null && arrayStr.Length > 0)
            {
                foreach (string str in arrayStr)
                {
                    string[] bill = str.Split('_');
                    // Entries that do not split into exactly two parts, such as "123" or "1_2_3",
                    // are skipped without a log.
                    if (bill != null && bill.Length == 2)
                    {
                        UserChargeBillInfo temp = new UserChargeBillInfo();
                        temp.billNo = bill[0];
                        temp.billNum = bill[1];
                        retList.Add(temp);
                    }
                }
            }
        }
        LogManager.Log("订单数量：" + retList.Count);
        return retList;
    }

    //===========================================================
    public override void SetIsInit(bool IsInit)
    {
        base.SetIsInit(IsInit);
    }
    private void OnEnable()
    {
        // Count lists are only received between OnEnable and OnDisable.
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_SHOP_ITEM_COUNT_LIST_INFO, new RegistFunction(OnShopBuyCountInfo));
    }
    private void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_SHOP_ITEM_COUNT_LIST_INFO, new RegistFunction(OnShopBuyCountInfo));
    }

    /// <summary>
    /// Merges the server list into m_shopBuyNumInfoDic. Each of the first repInfo.num entries
    /// replaces any entry with the same index, and indexes absent from the message keep their
    /// earlier counts.
    /// </summary>
    private object OnShopBuyCountInfo(object pSender)
    {
        zenvodor.protocol.ss2c.RepShopItemCountList repInfo = pSender as zenvodor.protocol.ss2c.RepShopItemCountList;
        for (int i = 0; i < repInfo.num; ++i)
        {
            zenvodor.protocol.ss2c.ShopBuyNumInfo info = repInfo.infoList[i];
            zenvodor.protocol.ss2c.ShopBuyNumInfo oldInfo;
            if (m_shopBuyNumInfoDic.Count > 0 && m_shopBuyNumInfoDic.TryGetValue((uint)info.index, out oldInfo))
            {
                m_shopBuyNumInfoDic[(uint)info.index] = info;
            }
            else
            {
                m_shopBuyNumInfoDic.Add((uint)info.index, info);
            }
        }

        return null;
    }
    //更新购买计数
    public void updateBuyCount(uint index, int newBuyNum)
    {
        zenvodor.protocol.ss2c.ShopBuyNumInfo info;
        if (m_shopBuyNumInfoDic.Count > 0 && m_shopBuyNumInfoDic.TryGetValue(index, out info))
        {
            info.count = (byte)(info.count + newBuyNum);
            m_shopBuyNumInfoDic[index] =info;
        }
        else
        {
            info = new zenvodor.protocol.ss2c.ShopBuyNumInfo();
            info.index = (byte)index;
            info.count = (byte)newBuyNum;
            m_shopBuyNumInfoDic.Add(index, info);
        }
    }

    //尝试获取计数
    public uint getShopBuyCount(uint index)
    {
        zenvodor.protocol.ss2c.ShopBuyNumInfo info;
        if (m_shopBuyNumInfoDic.TryGetValue( index, out info))
        {
            return info.count;
        }
        return 0;
    }
    #region 购买小喇叭
    /// <summary>
    /// Prices from the first entry of the Shop_Prop config list and sends no purchase. It returns
    /// false with no UI when that list is missing or empty. It returns false and shows a tip
    /// offering the diamond shop when diamonds fall short, and returns true otherwise.
    /// </summary>
    public bool canBuyLaba()
    {
        ArrayList list = DataConfigShop.Singleton().getShopInfoList((int)ShopType.Shop_Prop);
        // The quantity is fixed at one, so the price equals Buy_Resource_Value.
        int countNum = 1;
        if (list != null && list.Count>0)
        {
            ShopConfigInfo config = (ShopConfigInfo)list[0];
            if (DataUserManager.Singleton().GetUserInfo().DiamondCount < (ulong)(config.Buy_Resource_Value * countNum))
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("COMMON_BUY"),
                                                                                   Localization.Get("SHOP_0"),
                                                                                   new string[] { Localization.Get("COMMON_BUY") },
                                                                                   null,OnUITipButtonClicked2, null, true, true));
                return false;
            }
            else
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Repeats canBuyLaba's balance check, then asks for confirmation with SHOP_13, where "XX"
    /// becomes the price. Only pressing OK reaches OnUITipButtonClicked3, which re-reads the config
    /// and calls reqBuy with its ID. An empty config list does nothing.
    /// </summary>
    public void reqBuyLaba()
    {
        ArrayList list = DataConfigShop.Singleton().getShopInfoList((int)ShopType.Shop_Prop);
        int countNum = 1;
        if (list != null && list.Count > 0)
        {
            ShopConfigInfo config = (ShopConfigInfo)list[0];

            if (DataUserManager.Singleton().GetUserInfo().DiamondCount < (ulong)(config.Buy_Resource_Value * countNum))
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("COMMON_BUY"),
                                                                                   Localization.Get("SHOP_0"),
                                                                                   new string[] { Localization.Get("COMMON_BUY") },
                                                                                   null,OnUITipButtonClicked2, null, true, true));
                return;
            }


            string content = Localization.Get("SHOP_13");
            content = content.Replace("XX", ((int)(config.Buy_Resource_Value * countNum)).ToString());
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("SHOP_12"),
                                                                               content,
                                                                               new string[] { Localization.Get("COMMON_BUY") },
                                                                               null,OnUITipButtonClicked3, null, true, true));
        }
    }
    void OnUITipButtonClicked3(int index, object vObj)
    {
        LogManager.Log("点击了按钮" + index);
        if (index == (int)UITipShowInfo.MsgBoxIndex.MBI_Ok)
        {
            ArrayList list = DataConfigShop.Singleton().getShopInfoList((int)ShopType.Shop_Prop);
            if (list != null && list.Count > 0)
            {
                ShopConfigInfo config = (ShopConfigInfo)list[0];

                reqBuy(config.ID);
            }
        }
    }
    #endregion

     #region 购买体力
    /// <summary>
    /// The price doubles with each power purchase already made: cost = Buy_Resource_Value ×
    /// 2^buy_physical_count. With a value of 50 and 3 earlier purchases, the cost is 50 × 8 = 400
    /// diamonds.
    /// </summary>
    public void reqBuyPower()
    {
        ArrayList list = DataConfigShop.Singleton().getShopInfoList((int)ShopType.Shop_Power);
        //按购买此时确定需要增加的钻石量
        int countDe = DataUserManager.Singleton().GetUserInfo().buy_physical_count;
        int countNum = (int)UnityEngine.Mathf.Pow(2, countDe);
        if (list != null && list.Count > 0)
        {
            ShopConfigInfo config = (ShopConfigInfo)list[0];

            if (DataUserManager.Singleton().GetUserInfo().DiamondCount < (ulong)(config.Buy_Resource_Value * countNum))
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("COMMON_BUY"),
                                                                                   Localization.Get("SHOP_0"),
                                                                                   new string[] { Localization.Get("COMMON_BUY") },
                                                                                   null,OnUITipButtonClicked2, null, true, true));
                return;
            }


            string content = Localization.Get("SHOP_14");
            content = content.Replace("XX", ((int)(config.Buy_Resource_Value * countNum)).ToString());
            // "YY" is replaced by DataConfigGame.EnergyBuying.
            content = content.Replace("YY", DataConfigGame.EnergyBuying.ToString());
            // Unlike the laba confirmation, this passes the manager itself as the tip's delegate
            // argument and gives no callback.
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("COMMON_BUY"),
                                                                               content,
                                                                               new string[] { Localization.Get("COMMON_BUY") },
                                                                               this,null, null, true, true));
        }
    }
    /// <summary>
    /// Reached from the not-enough-diamonds tip. On OK it hides any open UIShop, then shows it
    /// again with Shop_Diamond as its argument; other buttons do nothing.
    /// </summary>
    void OnUITipButtonClicked2(int index, object vObj)
    {
        LogManager.Log("点击了按钮" + index);
        if (index == (int)UITipShowInfo.MsgBoxIndex.MBI_Ok)
        {
            ShowUIInfo showinfo = new ShowUIInfo();
            showinfo.UIName = "UIShop";
            showinfo.pSender = System.Convert.ToUInt32(ShopType.Shop_Diamond);
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIShop");
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showinfo);
        }
    }
    /// <summary>
    /// On OK it sends a physical-buy request with no fields set, serialised by ToBin first. It
    /// returns true for every index.
    /// </summary>
    public bool OnUITipButtonClicked(int index)
    {
        LogManager.Log("点击了按钮" + index);
        if (index == (int)UITipShowInfo.MsgBoxIndex.MBI_Ok)
        {
            zenvodor.protocol.c2ss.PhysicalBuyObject pb = new zenvodor.protocol.c2ss.PhysicalBuyObject();
            pb.ToBin();
            SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_BUY_PHYSICAL, pb);
        }
        return true;
    }
    #endregion

    #region 发送消息通用方法
    //购买钻石
    public void reqBuyDiamond(ShopConfigInfo info)
    {
        string mode = "mod,3," + AwardTool.ChangeValue(info.Gain_Resource_Value);
        zenvodor.protocol.c2ss.DebugCommand send_info = new zenvodor.protocol.c2ss.DebugCommand();
        byte[] content = System.Text.Encoding.UTF8.GetBytes(mode);
        send_info.content_len = (ushort)(content.Length + 1);
        Array.Copy(content, send_info.content, send_info.content_len - 1);
        send_info.content[send_info.content_len - 1] = System.Convert.ToByte('\0');
        Facade.Singleton().SendEvent(GameEvent.WebEvent.kMSGIDX_DEBUG_COMMAND, send_info);
    }

    //购买物品协议
    public void reqBuy(uint shopItemId,uint num = 1)
    {
        uint itemid = shopItemId % 1000;//获取具体的购买物品目录
        CommodityMainType mainType = (CommodityMainType)(shopItemId / 1000);
        zenvodor.protocol.c2ss.ShopBuyObject bd = new zenvodor.protocol.c2ss.ShopBuyObject();
        bd.type = mainType;
        bd.object_idx = itemid;
        bd.num = (byte)num;
        bd.ToBin();
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_MALL_BUY_TYPE, bd);
    }
    #endregion
    #region 购买需求和确认显示
    //返回货币名称
    public static string getCurrcyName(ResourceType type)
    {
        string strName = string.Empty;
        switch (type)
        {
            case ResourceType.Diamond:
                {
                    strName = Localization.Get("CURRENCY_DIAMOND");
                }
                break;
            case ResourceType.Gold:
                {
                    strName = Localization.Get("CURRENCY_GOLD");
                }
                break;
            case ResourceType.Power:
                {
                    strName = Localization.Get("CURRENCY_POWER");
                }
                break;
            case ResourceType.RMB:
                {
                    strName = Localization.Get("CURRENCY_RMB");
                }
                break;
            default:
                {
                    strName = Localization.Get("CURRENCY_DIAMOND");
                }
                break;
        }
        return strName;
    }

    /// <summary>
    /// For RMB the currency name comes before the amount; for every other type it comes after.
    /// Unmatched types use the diamond name.
    /// </summary>
    public static string getCostString(ResourceType type, int cost)
    {
        string curStr = string.Empty;
        switch (type)
        {
            case ResourceType.Diamond:
                {
                    curStr = AwardTool.ChangeValue((uint)cost) + Localization.Get("CURRENCY_DIAMOND");
                }
                break;
            case ResourceType.Gold:
                {
                    curStr = AwardTool.ChangeValue((uint)cost) + Localization.Get("CURRENCY_GOLD");
                }
                break;
            case ResourceType.Power:
                {
                    curStr = AwardTool.ChangeValue((uint)cost) + Localization.Get("CURRENCY_POWER");
                }
                break;
            case ResourceType.Honor:
                {
                    curStr = AwardTool.ChangeValue((uint)cost) + Localization.Get("CURRENCY_HONOR");
                }
                break;
            case ResourceType.RMB:
                {
                    curStr = Localization.Get("CURRENCY_RMB") + AwardTool.ChangeValue((uint)cost);
                }
                break;
            default:
                {
                    curStr = AwardTool.ChangeValue((uint)cost) + Localization.Get("CURRENCY_DIAMOND");
                }
                break;
        }
        return curStr;
    }
    #endregion
}
