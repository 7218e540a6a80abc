/*
 * Loads the Campaign table into both an ID dictionary and a list in file order. The dictionary
 * gives lookup by ID and the list gives lookup by position.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigActivity : DataConfigBase
{
    private static DataConfigActivity m_Instance;
    private Dictionary<uint, ActivityConfigInfo> infoDic = new Dictionary<uint, ActivityConfigInfo>();
    public List<ActivityConfigInfo> m_InfoList = new List<ActivityConfigInfo>();

    public static DataConfigActivity Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigActivity>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("Campaign").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            ActivityConfigInfo cfgItem = new ActivityConfigInfo(xmlNode);
            // For a repeated ID, the dictionary keeps the last row while the list keeps every row,
            // so the two can differ in count.
            infoDic[cfgItem.ID] = cfgItem;
            m_InfoList.Add(cfgItem);
        }
    }

    public ActivityConfigInfo GetActivityConfigInfo(uint vID)
    {
        ActivityConfigInfo info;
        infoDic.TryGetValue(vID, out info);
        return info;
    }

    public ActivityConfigInfo GetInfoByIndex(int vIndex)
    {
        // Out-of-range indexes, including negative ones, return null instead of throwing.
        if (vIndex < 0 || vIndex >= m_InfoList.Count)
            return null;
        return m_InfoList[vIndex];
    }

    public override void Purge()
    {
        // Both collections are cleared together so that ID and index lookups stay in step.
        infoDic.Clear();
        m_InfoList.Clear();
    }
}
