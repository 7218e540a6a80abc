/*
 * Loads the chapter gift table keyed by row ID and finds a chapter's reward row by scanning for
 * its chapter ID.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigChapterGift : DataConfigBase
{
    private static DataConfigChapterGift m_Instance;
    private Dictionary<uint, ChapterGiftConfigInfo> infoDic = new Dictionary<uint, ChapterGiftConfigInfo>();

    public static DataConfigChapterGift Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigChapterGift>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        // The root name must match the XML root exactly as written here.
        XmlNodeList itemList = xmlDoc.SelectSingleNode("ChaterGift").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            ChapterGiftConfigInfo cfgItem = new ChapterGiftConfigInfo(xmlNode);
            infoDic[cfgItem.ID] = cfgItem;
        }
    }

    /// <summary> 某章节集满星的奖励 </summary>
    public ChapterGiftConfigInfo GetGiftInfo(uint vChapterID)
    {
        // A linear scan that returns the first row for the chapter in enumeration order, or null
        // if the chapter has no reward.
        foreach (ChapterGiftConfigInfo info in infoDic.Values)
        {
            if (info.Chapter_ID == vChapterID)
                return info;
        }
        return null;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
