/*
 * Loads lottery cost settings from a "TigerCost" XML document into one LotteryConfigInfoStyle per
 * row, and each row carries a prebuilt RewardElemInfo describing its cost. DataConfigLotteryStyle
 * stores the rows by ID for lookup and as a list sorted by ID for access by position. OnReadNode
 * must run before GetConfigByIndex, because m_InfoList is only created there.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using zenvodor.app.item;


public class LotteryConfigInfoStyle
{
    public uint ID;
    public uint Type;
    public uint Cost_Type;
    public uint Cost_ID;
    public uint Cost_Value;
    public uint Indiana_Count;
    public uint CD;
    public uint BagCheck;

    public RewardElemInfo reward_info = new RewardElemInfo();

    /// <summary>
    /// Every attribute is optional and defaults to zero. A present but non-numeric value makes
    /// XmlConvert.ToUInt32 throw.
    /// </summary>
    public LotteryConfigInfoStyle(XmlElement xe = null)
    {
        if (xe == null)
            return;

        if (xe.HasAttribute("ID"))
        {
            ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        }
        if (xe.HasAttribute("Type"))
        {
            Type = XmlConvert.ToUInt32(xe.GetAttribute("Type"));
        }
        if (xe.HasAttribute("Cost_Type"))
        {
            Cost_Type = XmlConvert.ToUInt32(xe.GetAttribute("Cost_Type"));
        }
        if (xe.HasAttribute("Cost_ID"))
        {
            Cost_ID = XmlConvert.ToUInt32(xe.GetAttribute("Cost_ID"));
        }
        if (xe.HasAttribute("Cost_Value"))
        {
            Cost_Value = XmlConvert.ToUInt32(xe.GetAttribute("Cost_Value"));
        }
        if (xe.HasAttribute("Indiana_Count"))
        {
            Indiana_Count = XmlConvert.ToUInt32(xe.GetAttribute("Indiana_Count"));
        }
        if (xe.HasAttribute("CD"))
        {
            CD = XmlConvert.ToUInt32(xe.GetAttribute("CD"));
        }
        if (xe.HasAttribute("BagCheck"))
        {
            BagCheck = XmlConvert.ToUInt32(xe.GetAttribute("BagCheck"));
        }

        // This is built only after all attributes are parsed, so the cost reward reflects
        // Cost_Type, Cost_ID and Cost_Value, and any missing one contributes zero.
        reward_info.type = AwardHandle.GetRewardType((ConfigRewardType)Cost_Type);
        reward_info.id = Cost_ID;
        reward_info.value = Cost_Value;
    }
}

public class DataConfigLotteryStyle : DataConfigBase
{
    private static DataConfigLotteryStyle m_Instance;
    private Dictionary<uint, LotteryConfigInfoStyle> infoDic = new Dictionary<uint, LotteryConfigInfoStyle>();
    public List<LotteryConfigInfoStyle> m_InfoList;

    public static DataConfigLotteryStyle Singleton()
    {
        if (m_Instance == null)
        {
            // Requires the UserDataConfigInfo GameObject to exist the first time this is called.
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigLotteryStyle>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("TigerCost").ChildNodes;

        foreach (XmlElement xmlNode in itemList)
        {

            LotteryConfigInfoStyle info = new LotteryConfigInfoStyle(xmlNode);
            // Dictionary.Add throws on a duplicate ID, which stops the rest of the document from
            // loading.
            infoDic.Add(info.ID, info);

        }

        m_InfoList = new List<LotteryConfigInfoStyle>(infoDic.Values);
        // The list is ordered by ascending ID via LotteryConfigInfoSortStyle.
        m_InfoList.Sort(new LotteryConfigInfoSortStyle());
    }

    public LotteryConfigInfoStyle GetConfigInfo(uint ID)
    {
        LotteryConfigInfoStyle result;
        if (infoDic.TryGetValue(ID, out result))
            return result;
        else return null;
    }

    public LotteryConfigInfoStyle GetConfigByIndex(int index)
    {
        // An out-of-range index returns null instead of throwing.
        if (index >= m_InfoList.Count || index < 0)
            return null;
        return m_InfoList[index];
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}

public class LotteryConfigInfoSortStyle : IComparer<LotteryConfigInfoStyle>
{
    public int Compare(LotteryConfigInfoStyle x, LotteryConfigInfoStyle y)
    {
        // The unsigned difference is cast to int, so ID 2 against 7 gives 4294967291, which
        // becomes -5.
        return (int)(x.ID - y.ID);
    }
}
