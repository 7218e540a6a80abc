/*
 * Reads SubUnit rows from the XML into a dictionary keyed by ID, where a repeated ID keeps the
 * last node read. Rows are returned by ID through getSubUnitConfigInfo.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigSubUnit : DataConfigBase
{
    private static DataConfigSubUnit m_Instance;
    private Dictionary<uint, SubUnitConfigInfo> infoDic = new Dictionary<uint, SubUnitConfigInfo>();

    public static DataConfigSubUnit Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigSubUnit>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        // If the SubUnit root is missing, SelectSingleNode returns null and reading ChildNodes
        // throws.
        XmlNodeList itemList = xmlDoc.SelectSingleNode("SubUnit").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            SubUnitConfigInfo cfgItem = new SubUnitConfigInfo(xmlNode);
            infoDic[cfgItem.ID] = cfgItem;
        }
    }

    public SubUnitConfigInfo getSubUnitConfigInfo(uint ID)
    {
        SubUnitConfigInfo result;
        // An unknown ID returns null, so callers must check before using the row.
        if (infoDic.TryGetValue(ID, out result))
            return result;
        return null;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
