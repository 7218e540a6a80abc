/*
 * Loads VIP rows from the VIP root keyed by ID and treats that ID as the VIP level. It exposes the
 * highest key and a lookup by level.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigVip : DataConfigBase
{
    private static DataConfigVip m_Instance;
    private Dictionary<uint, VipConfigInfo> infoDic = new Dictionary<uint, VipConfigInfo>();

    public static DataConfigVip Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigVip>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("VIP").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            VipConfigInfo cfgItem = new VipConfigInfo(xmlNode);
            infoDic[cfgItem.ID] = cfgItem;
        }
    }

    /// <summary> 最高VIP等级 </summary>
    public uint maxLv
    {
        get
        {
            uint max = 0;
            // Scans the keys on every read; an empty table gives 0.
            foreach (uint lv in infoDic.Keys)
            {
                if (lv > max)
                    max = lv;
            }
            return max;
        }
    }

    public VipConfigInfo GetConfigInfo(int vLv)
    {
        VipConfigInfo info;
        // A negative vLv wraps to a large uint here; for example, -1 becomes 4294967295, so unless
        // such a key exists the result is null.
        infoDic.TryGetValue((uint)vLv, out info);
        return info;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
