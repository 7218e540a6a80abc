/*
 * Reads tips from the Tips root keyed by ID and, on request, selects those whose Type is 1.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigTip : DataConfigBase
{
    private static DataConfigTip m_Instance;
    private Dictionary<uint, TipConfigInfo> infoDic = new Dictionary<uint, TipConfigInfo>();

    public static DataConfigTip Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigTip>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("Tips").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            TipConfigInfo cfgItem = new TipConfigInfo(xmlNode);
            infoDic[cfgItem.ID] = cfgItem;
        }
    }

    /// <summary> 聊天框里随机显示的提示 </summary>
    public List<TipConfigInfo> getChatTipList()
    {
        List<TipConfigInfo> list = new List<TipConfigInfo>();
        // Scans every tip on each call and returns a new list. It is empty, not null, when no tip
        // has Type 1, so callers indexing into it must check the count first.
        foreach (TipConfigInfo info in infoDic.Values)
        {
            if (info.Type == 1)
                list.Add(info);
        }
        return list;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
