/*
 * Loads main-unit upgrade rows from a MainUnit XML node and serves them either by ID or by car,
 * unit type and level. DataConfigMainUnitInfo turns one element's attributes into typed fields.
 * DataConfigMainUnit is a component attached lazily to the UserDataConfigInfo object. It fills its
 * dictionary in OnReadNode and empties it in Purge, so lookups return null until a read has run.
 */
using System.Xml;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class DataConfigMainUnitInfo
{
    public uint ID;
    public uint CarID;
    public uint MainUnitType;
    public string UnitName;
    public string Tex;
    public uint Level;

    public float AccelerationAdd;
    public float AccelerationDecayAdd;
    public float N2OAccelerationUpAdd;
    public float N2OMaxSpeedUpAdd;
    public float HPAdd;
    public float N2OAdd;
    public float N2OMaxSpeedUpAdd_Value;

    public int LevelUp_Resource_Type; //升级消耗物品种类
    public int LevelUp_Resource_Value;//升级消耗物品数量
    public int LevelUp_Param_ID;      //升级消耗ID

    public uint NextLevelID;
    public int Morale;

    /// <summary>
    /// With no element, every field keeps its default. Otherwise each attribute below is required,
    /// and a missing or non-numeric value makes its parse throw, which aborts the whole read.
    /// </summary>
    public DataConfigMainUnitInfo(XmlElement xe = null)
    {
        if (xe == null)
            return;
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        CarID = XmlConvert.ToUInt32(xe.GetAttribute("CarID"));
        MainUnitType = XmlConvert.ToUInt32(xe.GetAttribute("MainUnitType"));
        UnitName = xe.GetAttribute("UnitName");
        Tex = xe.GetAttribute("Tex");
        Level = XmlConvert.ToUInt32(xe.GetAttribute("Level"));


        // Floats are parsed with the invariant culture, so a value like 1.5 reads the same
        // whatever the device locale is.
        AccelerationAdd = float.Parse(xe.GetAttribute("AccelerationAdd"), CultureInfo.InvariantCulture);
        AccelerationDecayAdd = float.Parse(xe.GetAttribute("AccelerationDecayAdd"), CultureInfo.InvariantCulture);
        N2OAccelerationUpAdd = float.Parse(xe.GetAttribute("N2OAccelerationUpAdd"), CultureInfo.InvariantCulture);
        N2OMaxSpeedUpAdd = float.Parse(xe.GetAttribute("N2OMaxSpeedUpAdd"), CultureInfo.InvariantCulture);
        HPAdd = float.Parse(xe.GetAttribute("HPAdd"), CultureInfo.InvariantCulture);
        N2OAdd = float.Parse(xe.GetAttribute("N2OAdd"), CultureInfo.InvariantCulture);
        N2OMaxSpeedUpAdd_Value = float.Parse(xe.GetAttribute("N2OMaxSpeedUpAdd_Value"), CultureInfo.InvariantCulture);

        LevelUp_Resource_Type = int.Parse(xe.GetAttribute("LevelUp_Resource_Type"));
        LevelUp_Resource_Value = int.Parse(xe.GetAttribute("LevelUp_Resource_Value"));
        LevelUp_Param_ID = int.Parse(xe.GetAttribute("LevelUp_Param_ID"));

        NextLevelID = XmlConvert.ToUInt32(xe.GetAttribute("NextLevelID"));
        Morale = int.Parse(xe.GetAttribute("Morale"));
    }
}

public class DataConfigMainUnit : DataConfigBase
{
    private static DataConfigMainUnit m_Instance;
    private Dictionary<uint, DataConfigMainUnitInfo> infoDic = new Dictionary<uint, DataConfigMainUnitInfo>();

    /// <summary>
    /// Requires a scene object named UserDataConfigInfo. The first call attaches this component to
    /// it, and later calls reuse that instance.
    /// </summary>
    public static DataConfigMainUnit Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigMainUnit>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("MainUnit").ChildNodes;

        foreach (XmlElement xmlNode in itemList)
        {
            DataConfigMainUnitInfo cfgItem = new DataConfigMainUnitInfo(xmlNode);
            // Indexer assignment is used, so a repeated ID replaces the earlier row instead of
            // throwing.
            infoDic[cfgItem.ID] = cfgItem;
        }
    }

    public DataConfigMainUnitInfo getMainUnitConfigInfo(uint Id)
    {
        DataConfigMainUnitInfo result;
        if (infoDic.TryGetValue(Id, out result))
            return result;
        else return null;
    }

    public DataConfigMainUnitInfo getMainUnitConfigInfo(uint CarID, uint MainType, uint Level)
    {
        // Linear scan over every row. If several rows match, the one returned follows dictionary
        // enumeration order.
        foreach (uint id in infoDic.Keys)
        {
            if (infoDic[id].CarID == CarID && infoDic[id].MainUnitType == MainType && infoDic[id].Level == Level)
                return infoDic[id];
        }
        return null;
    }
    public override void Purge()
    {
        infoDic.Clear();
    }
}
