/*
 * Loads the CostGift table keyed by gift ID. One query returns every gift of a given type sorted
 * by ID; the other returns a single gift by ID.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using zenvodor.app.item;

public class DataConfigCostGift : DataConfigBase
{
    private static DataConfigCostGift m_Instance;
    private Dictionary<uint, GiftConfigInfo> infoDic = new Dictionary<uint, GiftConfigInfo>();

    public static DataConfigCostGift Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigCostGift>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("CostGift").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            GiftConfigInfo cfgItem = new GiftConfigInfo(xmlNode);
            infoDic[cfgItem.ID] = cfgItem;
        }
    }

    /// <summary> 某类礼包（按ID排列） </summary>
    public List<GiftConfigInfo> GetGiftConfigInfo(ConfigRewardType vType)
    {
        List<GiftConfigInfo> list = new List<GiftConfigInfo>();
        foreach (GiftConfigInfo info in infoDic.Values)
        {
            // The enum value is cast to uint and compared with the stored gift type, so enum
            // values must equal the table's numbers.
            if (info.GiftType == (uint)vType)
                list.Add(info);
        }
        // Sorting a new list on each call fixes the order, which dictionary enumeration does not
        // guarantee.
        list.Sort((a, b) => a.ID.CompareTo(b.ID));
        return list;
    }

    public GiftConfigInfo GetGiftResourceValue(uint vID)
    {
        GiftConfigInfo info;
        // Returns the whole row, or the default value when the ID is absent.
        infoDic.TryGetValue(vID, out info);
        return info;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
