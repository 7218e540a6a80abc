/*
 * Reads the CarPaintGraph table into CarGraphConfigInfo entries keyed by ID and looks them up by
 * ID. The singleton is a component on "UserDataConfigInfo" and is created on first access.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class dataConfigCarPaintGraph : DataConfigBase
{
    private static dataConfigCarPaintGraph m_Instance;
    private Dictionary<uint, CarGraphConfigInfo> infoDic = new Dictionary<uint, CarGraphConfigInfo>();

    public static dataConfigCarPaintGraph Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<dataConfigCarPaintGraph>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("CarPaintGraph").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            CarGraphConfigInfo cfgItem = new CarGraphConfigInfo(xmlNode);
            // A repeated ID keeps the last row read.
            infoDic[cfgItem.ID] = cfgItem;
        }
    }

    public CarGraphConfigInfo getConfigInfo(uint vID)
    {
        CarGraphConfigInfo info;
        // An unknown ID returns null rather than throwing, so callers must check the result.
        infoDic.TryGetValue(vID, out info);
        return info;
    }

    public override void Purge()
    {
        // Empties the table in place, so every lookup returns null until the table is read again.
        infoDic.Clear();
    }
}
