/*
 * Holds email templates read from the Email XML root, keyed by ID, and hands them out one at a
 * time through GetInfo.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigEmail : DataConfigBase
{
    private static DataConfigEmail m_Instance;
    private Dictionary<uint, EamilConfigInfo> infoDic = new Dictionary<uint, EamilConfigInfo>();

    public static DataConfigEmail Singleton()
    {
        // Unity's null check also treats a destroyed component as null, so a new component is
        // added again. If no UserDataConfigInfo object can be found, AddComponent is called on
        // null and throws.
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigEmail>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("Email").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            EamilConfigInfo cfgItem = new EamilConfigInfo(xmlNode);
            infoDic[cfgItem.ID] = cfgItem;
        }
    }

    public EamilConfigInfo GetInfo(uint vID)
    {
        EamilConfigInfo info;
        // TryGetValue leaves info null for an unknown vID.
        infoDic.TryGetValue(vID, out info);
        return info;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
