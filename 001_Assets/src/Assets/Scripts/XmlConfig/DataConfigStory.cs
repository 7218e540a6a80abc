/*
 * Loads story entries from the CareerStory root keyed by ID. For a level instance ID, it answers
 * whether any story exists and which entries belong to it.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigStory : DataConfigBase
{
    private static DataConfigStory m_Instance;
    private Dictionary<uint, StoryConfigInfo> infoDic = new Dictionary<uint, StoryConfigInfo>();

    public static DataConfigStory Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigStory>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("CareerStory").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            StoryConfigInfo cfgItem = new StoryConfigInfo(xmlNode);
            infoDic[cfgItem.ID] = cfgItem;
        }
    }

    /// <summary> 某关卡的剧情（按表中顺序） </summary>
    public List<StoryConfigInfo> GetConfigInfoByInstID(uint vInstID)
    {
        List<StoryConfigInfo> list = new List<StoryConfigInfo>();
        // Collects every entry with this Inst_ID into a new list. The order follows dictionary
        // enumeration, and no match gives an empty list.
        foreach (StoryConfigInfo info in infoDic.Values)
        {
            if (info.Inst_ID == vInstID)
                list.Add(info);
        }
        return list;
    }

    public bool HasGameStory(uint vInstID)
    {
        // Stops at the first match, so it is cheaper than building the list just to test its
        // count.
        foreach (StoryConfigInfo info in infoDic.Values)
        {
            if (info.Inst_ID == vInstID)
                return true;
        }
        return false;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
