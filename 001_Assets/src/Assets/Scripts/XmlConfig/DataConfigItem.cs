/*
 * Loads item definitions from the Item XML root keyed by ID. It offers lookup by ID or a filtered
 * list by MainType and SubType.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigItem : DataConfigBase
{
    private static DataConfigItem m_Instance;
    private Dictionary<uint, ItemConfigInfo> infoDic = new Dictionary<uint, ItemConfigInfo>();

    public static DataConfigItem Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigItem>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("Item").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            ItemConfigInfo cfgItem = new ItemConfigInfo(xmlNode);
            // A later node with a repeated ID overwrites the earlier one.
            infoDic[cfgItem.ID] = cfgItem;
        }
    }

    public ItemConfigInfo getItemConfigInfo(uint ID)
    {
        ItemConfigInfo result;
        if (infoDic.TryGetValue(ID, out result))
            return result;
        return null;
    }

    public List<ItemConfigInfo> getItemConfigInfoByType(uint MainType, uint SubType)
    {
        List<ItemConfigInfo> result = new List<ItemConfigInfo>();
        // Builds a fresh list on each call by scanning every item; an empty list, never null,
        // means no match.
        foreach (ItemConfigInfo info in infoDic.Values)
        {
            if (info.MainType == MainType && info.SubType == SubType)
                result.Add(info);
        }
        return result;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
