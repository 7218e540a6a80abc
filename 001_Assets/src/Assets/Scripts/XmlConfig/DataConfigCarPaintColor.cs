/*
 * Loads the CarPaintColour table, parsing each row into a colour keyed by ID, and looks colours up
 * by ID.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigCarPaintColor : DataConfigBase
{
    private static DataConfigCarPaintColor m_Instance;
    private Dictionary<uint, CarColorConfigInfo> infoDic = new Dictionary<uint, CarColorConfigInfo>();

    public static DataConfigCarPaintColor Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigCarPaintColor>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        // The root name must match the XML root exactly as written here.
        XmlNodeList itemList = xmlDoc.SelectSingleNode("CarPaintColour").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            CarColorConfigInfo cfgItem = new CarColorConfigInfo(xmlNode);
            infoDic[cfgItem.ID] = cfgItem;
        }
    }

    public CarColorConfigInfo getConfigInfo(uint vID)
    {
        CarColorConfigInfo info;
        // An absent ID gives null rather than an exception.
        infoDic.TryGetValue(vID, out info);
        return info;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
