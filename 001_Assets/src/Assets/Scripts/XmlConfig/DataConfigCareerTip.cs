/*
 * Loads the CareerTips table into a dictionary keyed by level ID. Returns a level's tip row, or
 * null when the level has none.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigCareerTip : DataConfigBase
{
    private static DataConfigCareerTip m_Instance;
    private Dictionary<uint, CareerTipConfigInfo> infoDic = new Dictionary<uint, CareerTipConfigInfo>();

    public static DataConfigCareerTip Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigCareerTip>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        // The root node is CareerTips, which differs from the class name.
        XmlNodeList itemList = xmlDoc.SelectSingleNode("CareerTips").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            CareerTipConfigInfo cfgItem = new CareerTipConfigInfo(xmlNode);
            // A repeated level ID keeps the last row.
            infoDic[cfgItem.ID] = cfgItem;
        }
    }

    public CareerTipConfigInfo getConfigInfo(uint vID)
    {
        CareerTipConfigInfo info;
        infoDic.TryGetValue(vID, out info);
        return info;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
