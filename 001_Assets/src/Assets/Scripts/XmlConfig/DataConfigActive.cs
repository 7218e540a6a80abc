/*
 * Loads the Active table into a dictionary keyed by row ID. Answers lookups by ID and reports how
 * many distinct IDs were loaded.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigActive : DataConfigBase
{
    private static DataConfigActive m_Instance;
    private Dictionary<uint, ActiveConfigInfo> infoDic = new Dictionary<uint, ActiveConfigInfo>();

    public static DataConfigActive Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigActive>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("Active").ChildNodes;
        // Each child of the root is cast to XmlElement, so an XML comment inside the root throws
        // an InvalidCastException.
        foreach (XmlElement xmlNode in itemList)
        {
            ActiveConfigInfo cfgItem = new ActiveConfigInfo(xmlNode);
            // Indexer assignment, so a repeated ID replaces the earlier row instead of throwing.
            infoDic[cfgItem.ID] = cfgItem;
        }
    }

    public ActiveConfigInfo GetConfigInfoWithID(uint vID)
    {
        ActiveConfigInfo info;
        // A missing ID leaves info at its default rather than throwing.
        infoDic.TryGetValue(vID, out info);
        return info;
    }

    public int GetActiveCount()
    {
        return infoDic.Count;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
