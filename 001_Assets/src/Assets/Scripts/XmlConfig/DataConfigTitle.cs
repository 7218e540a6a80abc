using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Loads titles from the Title root keyed by ID and maps a score to the highest title whose Value
/// threshold it reaches.
/// </summary>
public class DataConfigTitle : DataConfigBase
{
    private static DataConfigTitle m_Instance;
    private Dictionary<uint, TitleConfigInfo> infoDic = new Dictionary<uint, TitleConfigInfo>();

    public static DataConfigTitle Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigTitle>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("Title").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            TitleConfigInfo cfgItem = new TitleConfigInfo(xmlNode);
            infoDic[cfgItem.ID] = cfgItem;
        }
    }

    /// <summary> 积分vValue能得到的最高称号 </summary>
    public TitleConfigInfo GetInfoByValue(uint vValue)
    {
        TitleConfigInfo result = null;
        foreach (TitleConfigInfo info in infoDic.Values)
        {
            // With thresholds 0, 100 and 500, a vValue of 250 picks the title at 100. If every
            // threshold is above vValue the result stays null, and among equal thresholds the
            // first one enumerated is kept.
            if (info.Value <= vValue && (result == null || info.Value > result.Value))
                result = info;
        }
        return result;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
