/*
 * Routes shop recharge requests. Pay posts the iOS bill event when the iOS portal singleton
 * exists, and the generic bill event otherwise. payTencent looks up the shop config, records the
 * current Tencent bill number with the config's resource value, then posts the Tencent pay event.
 * An unknown product id makes it return without recording or sending anything.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 商城充值：向渠道(Portal)请求订单并付款；腾讯渠道的充值先存订单，再调起腾讯SDK付款（付款成功后由TencentPayMgr通知服务器查账）
/// </summary>
public class PayDataManager : DataUserBase
{
    /// <summary>
    /// Set only by the constructor, so Instance stays null until an object is built, and it holds
    /// the last one built.
    /// </summary>
    private static PayDataManager m_Instance = null;
    public static PayDataManager Instance
    {
        get
        {
            return m_Instance;
        }
    }
    public PayDataManager()
    {
        m_Instance = this;
    }

    /// <summary> 发送交易请求：渠道的Portal取订单号后调起SDK付款(iPhone包由App Store付款)，结果由SDK回调 </summary>
    public void Pay(uint vShopID)
    {
        LogManager.Log("请求充值：shopID=" + vShopID);
        if (PlatformsPortal_iOS.Singleton() != null)
        {
            SendEvent(GameEvent.SysEvent.kMSGIDX_REQ_BILL_IOS, vShopID);    // iPhone包: App Store付款
            return;
        }
        SendEvent(GameEvent.SysEvent.kMSGIDX_REQ_BILL, vShopID);
    }

    /// <summary> 腾讯渠道取得订单号后：保存当前订单并调起SDK付款 </summary>
    public void payTencent(uint vProductID)
    {
        ShopConfigInfo config = DataConfigShop.Singleton().getShopConfigInfo(vProductID);
        if (config == null)
            return;
        ShopDataManager.addChargeBillRecord(ShopDataManager.CUR_TENCENT_BILL_NO, config.Buy_Resource_Value.ToString());
        SendEvent(GameEvent.EventTencent.Event_Tencent_REQ_Pay, config.Buy_Resource_Value);
    }
}
