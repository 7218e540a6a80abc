/*
 * Loads the Career table into a list of chapters in file order. There is no ID index, so callers
 * search or index the list themselves.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigChapter : DataConfigBase
{
    private static DataConfigChapter m_Instance;
    public List<ChapterInfo> allChapterInfo = new List<ChapterInfo>();
    public static DataConfigChapter Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigChapter>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("Career").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            // Rows are appended without clearing, so reading again before Purge repeats every
            // chapter.
            allChapterInfo.Add(new ChapterInfo(xmlNode));
        }
    }

    public override void Purge()
    {
        allChapterInfo.Clear();
    }
}
