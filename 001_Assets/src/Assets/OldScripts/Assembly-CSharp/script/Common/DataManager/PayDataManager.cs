using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 充值记录：记下每笔完成的商城充值；腾讯渠道的充值先存订单，再通知服务器去腾讯查账
/// </summary>
public class PayDataManager : DataUserBase
{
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

    //本次登录完成的充值（商城ID）
    public List<uint> m_PayList = new List<uint>();

    /// <summary> 记下一笔完成的充值 </summary>
    public void Pay(uint vShopID)
    {
        m_PayList.Add(vShopID);
        ShopConfigInfo config = DataConfigShop.Singleton().getShopConfigInfo(vShopID);
        LogManager.Log("充值完成：shopID=" + vShopID + (config != null ? " " + config.ShopName + " x" + config.Buy_Resource_Value : string.Empty));
    }

    /// <summary> 腾讯渠道付款后：保存当前订单并通知服务器查账 </summary>
    public void payTencent(uint vProductID)
    {
        ShopConfigInfo config = DataConfigShop.Singleton().getShopConfigInfo(vProductID);
        if (config == null)
            return;
        ShopDataManager.addChargeBillRecord(ShopDataManager.CUR_TENCENT_BILL_NO, config.Buy_Resource_Value.ToString());
        IxvoNoThirdParty.Singleton().ReqTencentPayNoticeServer(config.Buy_Resource_Value);
        Pay(vProductID);
    }
}
