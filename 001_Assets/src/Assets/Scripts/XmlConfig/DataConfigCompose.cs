/*
 * Loads the Compose table and indexes each rule by the item it consumes, so a lookup answers what
 * a given item can be composed into.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigCompose : DataConfigBase
{
    private static DataConfigCompose m_Instance;
    /// <summary> 原料物品ID → 合成规则 </summary>
    private Dictionary<uint, ComposeConfigInfo> infoDic = new Dictionary<uint, ComposeConfigInfo>();

    public static DataConfigCompose Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigCompose>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("Compose").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            ComposeConfigInfo cfgItem = new ComposeConfigInfo(xmlNode);
            // Keyed by Source_ID, not row ID, so two rules with the same source keep only the
            // last.
            infoDic[cfgItem.Source_ID] = cfgItem;
        }
    }

    public ComposeConfigInfo getConfigInfo(uint vID)
    {
        ComposeConfigInfo info;
        infoDic.TryGetValue(vID, out info);
        // Takes the source item ID; an item with no rule gives null.
        return info;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
