/*
 * Keeps shop entries from the ShopExchangeRule root in an ID dictionary and in a list in XML
 * order. Lookups go by ID, by list position or by shop type, and the nested sorter orders entries
 * by Slot.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigShop : DataConfigBase
{
    private static DataConfigShop m_Instance;
    private Dictionary<uint, ShopConfigInfo> infoDic = new Dictionary<uint, ShopConfigInfo>();
    private List<ShopConfigInfo> m_InfoList = new List<ShopConfigInfo>();

    /// <summary> 按商品在礼包中的位置排序 </summary>
    public class ShopInfoSorter : IComparer
    {
        public int Compare(object x, object y)
        {
            // Sorts ascending by Slot: Slot 3 against Slot 5 gives -2, so the first entry sorts
            // ahead.
            return (x as ShopConfigInfo).Slot - (y as ShopConfigInfo).Slot;
        }
    }

    public static DataConfigShop Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigShop>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("ShopExchangeRule").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            ShopConfigInfo cfgItem = new ShopConfigInfo(xmlNode);
            infoDic[cfgItem.ID] = cfgItem;
            m_InfoList.Add(cfgItem);
        }
    }

    public ShopConfigInfo getShopConfigInfo(uint ID)
    {
        ShopConfigInfo result;
        if (infoDic.TryGetValue(ID, out result))
            return result;
        return null;
    }

    /// <summary> 商品在表中的序号 </summary>
    public int getShopConfigInfoIndex(uint ID)
    {
        // Index in table order, or -1 when no entry has this ID; with duplicate IDs the first
        // position is returned.
        return m_InfoList.FindIndex(p => p.ID == ID);
    }

    /// <summary> 某一商店（Exchange_Type）的全部商品 </summary>
    public ArrayList getShopInfoList(int ShopType)
    {
        // A new untyped ArrayList in table order, which suits ArrayList.Sort with ShopInfoSorter.
        // Callers cast each element back to ShopConfigInfo.
        ArrayList list = new ArrayList();
        for (int i = 0; i < m_InfoList.Count; i++)
        {
            if (m_InfoList[i].Exchange_Type == ShopType)
                list.Add(m_InfoList[i]);
        }
        return list;
    }

    public override void Purge()
    {
        infoDic.Clear();
        m_InfoList.Clear();
    }
}
