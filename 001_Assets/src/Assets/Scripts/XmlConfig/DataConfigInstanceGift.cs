/*
 * Reads InstanceGift rows keyed by ID and lets callers find the gift tied to a given level by
 * scanning Level_ID.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigInstanceGift : DataConfigBase
{
    private static DataConfigInstanceGift m_Instance;
    private Dictionary<uint, InstanceGiftConfigInfo> infoDic = new Dictionary<uint, InstanceGiftConfigInfo>();

    public static DataConfigInstanceGift Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigInstanceGift>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("InstanceGift").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            InstanceGiftConfigInfo cfgItem = new InstanceGiftConfigInfo(xmlNode);
            infoDic[cfgItem.ID] = cfgItem;
        }
    }

    public InstanceGiftConfigInfo GetInstanceGiftByLevelID(uint vLevelID)
    {
        // Returns the first row met whose Level_ID matches, or null. If several rows share a
        // level, which one comes back follows dictionary enumeration.
        foreach (InstanceGiftConfigInfo info in infoDic.Values)
        {
            if (info.Level_ID == vLevelID)
                return info;
        }
        return null;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
