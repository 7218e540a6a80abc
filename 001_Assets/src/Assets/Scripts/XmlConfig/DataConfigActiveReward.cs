/*
 * Loads the ActiveReward table into a dictionary keyed by row ID. Returns one row by ID, or the
 * count of distinct IDs.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigActiveReward : DataConfigBase
{
    private static DataConfigActiveReward m_Instance;
    private Dictionary<uint, ActiveRewardConfigInfo> infoDic = new Dictionary<uint, ActiveRewardConfigInfo>();

    public static DataConfigActiveReward Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigActiveReward>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        // SelectSingleNode gives null when the document has no ActiveReward root, and reading
        // ChildNodes then throws.
        XmlNodeList itemList = xmlDoc.SelectSingleNode("ActiveReward").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            ActiveRewardConfigInfo cfgItem = new ActiveRewardConfigInfo(xmlNode);
            // A repeated ID keeps only the last row.
            infoDic[cfgItem.ID] = cfgItem;
        }
    }

    public ActiveRewardConfigInfo GetConfigInfoWithID(uint vID)
    {
        ActiveRewardConfigInfo info;
        infoDic.TryGetValue(vID, out info);
        return info;
    }

    public int GetRewardCount()
    {
        // Counts distinct IDs, so a duplicated row counts once.
        return infoDic.Count;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
