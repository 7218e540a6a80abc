/*
 * Loads driving-skill records from the Driver XML root into an ID-keyed dictionary. In the same
 * pass it records the first node met for each MainType in m_MainTypeList. Lookups go by ID or by a
 * MainType and Level pair, and Purge empties both stores.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigDriver : DataConfigBase
{
    private static DataConfigDriver m_Instance;
    /// <summary>
    /// Keyed by ID; a later node with the same ID replaces the earlier one.
    /// </summary>
    private Dictionary<uint, DriverConfigInfo> infoDic = new Dictionary<uint, DriverConfigInfo>();
    /// <summary> 每种驾驶技能的第一级 </summary>
    public List<DriverConfigInfo> m_MainTypeList = new List<DriverConfigInfo>();

    public static DataConfigDriver Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigDriver>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("Driver").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            DriverConfigInfo cfgItem = new DriverConfigInfo(xmlNode);
            // On a duplicate ID the dictionary entry is replaced, but m_MainTypeList keeps
            // whichever object was added first.
            infoDic[cfgItem.ID] = cfgItem;
            if (m_MainTypeList.Find(p => p.MainType == cfgItem.MainType) == null)
            {
                m_MainTypeList.Add(cfgItem);
            }
        }
    }

    public DriverConfigInfo GetConfigInfo(uint ID)
    {
        DriverConfigInfo result;
        if (infoDic.TryGetValue(ID, out result))
            return result;
        return null;
    }

    public DriverConfigInfo GetConfigDriverWithType(uint MainType, uint Level)
    {
        // Linear scan that returns the first match seen while enumerating, or null if no row has
        // both values.
        foreach (DriverConfigInfo info in infoDic.Values)
        {
            if (info.MainType == MainType && info.Level == Level)
                return info;
        }
        return null;
    }

    public override void Purge()
    {
        infoDic.Clear();
        m_MainTypeList.Clear();
    }
}
