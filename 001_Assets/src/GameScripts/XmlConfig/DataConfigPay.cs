/*
 * Loads purchase packages from the "Pay" element into a list in document order. A package is found
 * either by item ID or by the diamond amount bought, and a money helper multiplies by 10 before
 * the diamond lookup. The list loads only while it is null or empty; Purge drops it so the next
 * OnReadNode loads again.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigPayInfo
{
    public uint PurchaseID;             // 道具ID (同商城里的当程购买为:钻石)
    public uint PurchaseValue;          // 道具值 (购买得钻石)
    public uint PresentValue;           // 赠送的钻石数量
    public string PurchaseDes;          // 购买介绍

    /// <summary>
    /// PurchaseValue and PresentValue are required and throw FormatException when absent.
    /// PurchaseID defaults to 0 and PurchaseDes to null.
    /// </summary>
    public DataConfigPayInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }

        if (xe.HasAttribute("PurchaseID"))
            PurchaseID = XmlConvert.ToUInt32(xe.GetAttribute("PurchaseID"));
        PurchaseValue = XmlConvert.ToUInt32(xe.GetAttribute("PurchaseValue"));
        PresentValue = XmlConvert.ToUInt32(xe.GetAttribute("PresentValue"));
        if (xe.HasAttribute("PurchaseDes"))
            PurchaseDes = xe.GetAttribute("PurchaseDes");
    }

    /// <summary>
    /// Bought plus gifted diamonds, so 60 bought and 6 gifted gives 66.
    /// </summary>
    public uint TotalValue { get { return PurchaseValue + PresentValue; } }

}

public class DataConfigPay : DataConfigBase
{
    private static DataConfigPay m_Instance;

    private List<DataConfigPayInfo> m_PayList;

    public static DataConfigPay Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigPay>();
        }
        return m_Instance;
    }
    public override void OnReadNode(XmlDocument xmlDoc)
    {
        // A non-empty list means the data is already loaded, so a second call keeps it unchanged.
        if ( m_PayList == null  ||  m_PayList.Count == 0 )
        {
            m_PayList = new List<DataConfigPayInfo>();
            XmlNodeList nodeList = xmlDoc.SelectSingleNode("Pay").ChildNodes;

            foreach (XmlElement xe1 in nodeList)
            {
                DataConfigPayInfo childNode = new DataConfigPayInfo(xe1);
                m_PayList.Add(childNode);
            }
        }
        
    }

    /// <summary>
    /// Returns the first package in document order whose PurchaseID matches. Returns null before
    /// loading or when nothing matches.
    /// </summary>
    public DataConfigPayInfo GetConfigByItemID(uint Item)
    {
        if (m_PayList == null)
        {
            return null;
        }
        for (int i = 0; i < m_PayList.Count; i++)
        {
            if (m_PayList[i].PurchaseID == Item)
                return m_PayList[i];
        }
        return null;
    }
    public DataConfigPayInfo DataConfigPayInfoByPayRMB(uint vRMB)
    {
        // An amount of 6 looks up a package whose PurchaseValue is 60.
        return DataConfigPayInfoByBuyDiamond(vRMB * 10);//1比10
    }
    /// <param name="vDiamond">钻石的数量</param>
    public DataConfigPayInfo DataConfigPayInfoByBuyDiamond(uint vDiamond)
    {
        if(m_PayList == null)
        {
            return null;
        }
        // Matches on PurchaseValue only, so gifted diamonds play no part. The first match in
        // document order wins, and null means none.
        for (int i = 0; i < m_PayList.Count; i++)
        {
            if (m_PayList[i].PurchaseValue == vDiamond)
            {
                return m_PayList[i];
            }
        }
        return null;
    }

    public override void Purge()
    {
        m_PayList.Clear();
        m_PayList = null;
    }
}
