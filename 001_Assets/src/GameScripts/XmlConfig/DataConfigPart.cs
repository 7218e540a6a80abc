/*
 * Loads part upgrade rows from the "item" element into a dictionary keyed by ID, logs each loaded
 * ID, then builds a copy of the rows sorted by ascending ID. Each row carries stat bonuses plus
 * level-up and star-up costs, and small predicates read its level-up cost type. Lookup is by ID
 * through getPartConfigInfo, and Purge empties the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class PartConfigInfo
{
    public uint ID;
    public uint AccelerationAdd;
    public uint AccelerationDecayAdd;
    public uint N2OAccelerationUpAdd;
    public uint N2OMaxSpeedUpAdd;
    public uint HPAdd;
    public uint N2OAdd;
    public uint LevelUp_EXP;
    public uint LevelUp_Resource_Type;
    public uint LevelUp_Resource_Value;
    public uint LevelUp_Param_ID;
    public uint StarsUp_Unit_ID;
    public uint StarsUp_Unit_Value;
    public uint StarsUp_Paper_ID;
    public uint StarsUp_Paper_Value;
    public uint NextID;

    /// <summary>
    /// Every attribute is required: an absent one reads as an empty string and XmlConvert.ToUInt32
    /// throws FormatException. A null element leaves all fields 0.
    /// </summary>
    public PartConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }

        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        AccelerationAdd = XmlConvert.ToUInt32(xe.GetAttribute("AccelerationAdd"));
        AccelerationDecayAdd = XmlConvert.ToUInt32(xe.GetAttribute("AccelerationDecayAdd"));
        N2OAccelerationUpAdd = XmlConvert.ToUInt32(xe.GetAttribute("N2OAccelerationUpAdd"));
        N2OMaxSpeedUpAdd = XmlConvert.ToUInt32(xe.GetAttribute("N2OMaxSpeedUpAdd"));
        HPAdd = XmlConvert.ToUInt32(xe.GetAttribute("HPAdd"));
        N2OAdd = XmlConvert.ToUInt32(xe.GetAttribute("N2OAdd"));
        LevelUp_EXP = XmlConvert.ToUInt32(xe.GetAttribute("LevelUp_EXP"));
        LevelUp_Resource_Type = XmlConvert.ToUInt32(xe.GetAttribute("LevelUp_Resource_Type"));
        LevelUp_Resource_Value = XmlConvert.ToUInt32(xe.GetAttribute("LevelUp_Resource_Value"));
        LevelUp_Param_ID = XmlConvert.ToUInt32(xe.GetAttribute("LevelUp_Param_ID"));
        StarsUp_Unit_ID = XmlConvert.ToUInt32(xe.GetAttribute("StarsUp_Unit_ID"));
        StarsUp_Unit_Value = XmlConvert.ToUInt32(xe.GetAttribute("StarsUp_Unit_Value"));
        StarsUp_Paper_ID = XmlConvert.ToUInt32(xe.GetAttribute("StarsUp_Paper_ID"));
        StarsUp_Paper_Value = XmlConvert.ToUInt32(xe.GetAttribute("StarsUp_Paper_Value"));
        NextID = XmlConvert.ToUInt32(xe.GetAttribute("NextID"));
    }

    /// <summary>
    /// A row whose LevelUp_EXP is 0 counts as maximum level.
    /// </summary>
    public bool isMaxLv()
    {
        return LevelUp_EXP == 0;
    }
    /// <summary>
    /// These three predicates compare LevelUp_Resource_Type with the fixed codes 3, 4 and 10. Any
    /// other code makes all three false.
    /// </summary>
    public bool isCostDiamond()
    {
        return LevelUp_Resource_Type == 3;
    }
    public bool isCostGold()
    {
        return LevelUp_Resource_Type == 4;
    }
    public bool isCostPhysical()
    {
        return LevelUp_Resource_Type == 10;
    }

}

public class PartConfigInfoSort : IComparer<PartConfigInfo>
{
    public int Compare(PartConfigInfo x, PartConfigInfo y)
    {
        // The uint subtraction wraps and the cast restores the sign. For IDs 3 and 5, 3 - 5 wraps
        // to 4294967294, which casts to -2, so 3 sorts first.
        return (int)(x.ID - y.ID);
    }
}

public class DataConfigPart : DataConfigBase
{
    
    private static DataConfigPart m_Instance;
    private Dictionary<uint, PartConfigInfo> infoDic = new Dictionary<uint, PartConfigInfo>();
    private List<PartConfigInfo> m_InfoList;

    public static DataConfigPart Singleton()
    {
        if(m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigPart>();
        }
        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("item").ChildNodes;
        
        foreach (XmlElement xe1 in nodeList)
        {
            PartConfigInfo childNode = new PartConfigInfo(xe1);
            // Add throws ArgumentException on a repeated ID, which stops the load partway with the
            // earlier rows already stored.
            infoDic.Add(childNode.ID, childNode);
        }

        foreach (PartConfigInfo config in infoDic.Values)
        {
            LogManager.Log("item id:" + config.ID);
        }

        // The list is a snapshot of the dictionary values, built only here.
        m_InfoList = new List<PartConfigInfo>(infoDic.Values);
        m_InfoList.Sort(new PartConfigInfoSort());
    }

    /// <summary>
    /// Returns null for an unknown ID.
    /// </summary>
    public PartConfigInfo getPartConfigInfo(uint typeId)
    {
       PartConfigInfo result = null;
       if(infoDic.TryGetValue(typeId,out result))
       {
           return result;
       }
       return null;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
