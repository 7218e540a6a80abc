/*
 * Stores fleet-level rows from the Team XML root under their ID, but GetConfigInfo searches by the
 * lv field instead of the key.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigFleetLv : DataConfigBase
{
    private static DataConfigFleetLv m_Instance;
    private Dictionary<uint, FleetLvConfigInfo> infoDic = new Dictionary<uint, FleetLvConfigInfo>();

    public static DataConfigFleetLv Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigFleetLv>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("Team").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            FleetLvConfigInfo cfgItem = new FleetLvConfigInfo(xmlNode);
            infoDic[cfgItem.ID] = cfgItem;
        }
    }

    public FleetLvConfigInfo GetConfigInfo(int vLv)
    {
        // Linear scan over all rows that returns the first whose lv equals vLv, or null. For
        // example, vLv 3 finds the row parsed from Lv="3".
        foreach (FleetLvConfigInfo info in infoDic.Values)
        {
            if (info.lv == vLv)
                return info;
        }
        return null;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
