/*
 * Loads PVP reward rows from the "PVPReward" element of an XML document into a dictionary keyed by
 * ID, and answers lookups by a (MainType, SubType) pair. Singleton attaches one instance as a
 * component to the scene object named "UserDataConfigInfo" on first use. OnReadNode must run
 * before lookups return anything, and Purge empties the table.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class PVPRewardConfigInfo
{
    public uint ID;
    public uint MainType;
    public uint SubType;

    public uint Reward_Type;
    public uint Reward_Value;
    public uint RW_Type;
    public uint RW_ID;
    public uint RW_Value;

    /// <summary>
    /// A null element leaves every field at 0. Each attribute is required: a missing one reads as
    /// an empty string, which XmlConvert.ToUInt32 rejects with a FormatException.
    /// </summary>
    public PVPRewardConfigInfo(XmlElement xe = null)
    {
        if(xe == null)
        {
            return;
        }

        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        MainType = XmlConvert.ToUInt32(xe.GetAttribute("MainType"));
        SubType = XmlConvert.ToUInt32(xe.GetAttribute("SubType"));
        Reward_Type = XmlConvert.ToUInt32(xe.GetAttribute("Reward_Type"));
        Reward_Value = XmlConvert.ToUInt32(xe.GetAttribute("Reward_Value"));
        RW_Type = XmlConvert.ToUInt32(xe.GetAttribute("RW_Type"));
        RW_ID = XmlConvert.ToUInt32(xe.GetAttribute("RW_ID"));
        RW_Value = XmlConvert.ToUInt32(xe.GetAttribute("RW_Value"));
    }
}


public class DataConfigPVPReward : DataConfigBase
{
    private static DataConfigPVPReward m_Instance;
    
    private Dictionary<uint, PVPRewardConfigInfo>  infoDic = new Dictionary<uint, PVPRewardConfigInfo>();

    public static DataConfigPVPReward Singleton()
    {
        if(m_Instance == null)
        {
            // GameObject.Find returns null when no object has that name, so this line throws if
            // the scene lacks it.
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigPVPReward>();
        }
        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("PVPReward").ChildNodes;

        foreach (XmlElement xe1 in nodeList)
        {
            PVPRewardConfigInfo childNode = new PVPRewardConfigInfo(xe1);
            // Assigning through the indexer means a repeated ID replaces the earlier row instead
            // of throwing.
            infoDic[childNode.ID] = childNode;
        }
    }

    /// <summary>
    /// Scans every row linearly, and if several rows share the pair, which one wins depends on
    /// dictionary enumeration order. Returns 0 when none matches, the same value as a row whose
    /// Reward_Value is 0.
    /// </summary>
    public uint GetPVPRewardValue(uint mainType,uint subType)
    {
        foreach(var item in infoDic.Values)
        {
            if(item.MainType == mainType && item.SubType == subType)
            {
                return item.Reward_Value;
            }
        }
        return 0;
    }

    /// <summary>
    /// Same scan as GetPVPRewardValue, but returns the whole row, or null when no row matches.
    /// </summary>
    public PVPRewardConfigInfo getPvpRewardInfo(uint mainType,uint subType)
    {
        foreach (var item in infoDic.Values)
        {
            if (item.MainType == mainType && item.SubType == subType)
            {
                return item;
            }
        }
        return null;
    }
    
    public override void Purge()
    {
        infoDic.Clear();
    }
}
