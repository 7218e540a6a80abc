/*
 * Loads tasks from the Task root into an ID dictionary, a full list in XML order and a second list
 * holding only tasks whose MainType is 1. Purge clears all three together.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigTask : DataConfigBase
{
    private static DataConfigTask m_Instance;
    private Dictionary<uint, TaskConfigInfo> infoDic = new Dictionary<uint, TaskConfigInfo>();
    /// <summary> 全部任务（表中顺序） </summary>
    public List<TaskConfigInfo> m_InfoList = new List<TaskConfigInfo>();
    /// <summary> 支线任务（表中顺序） </summary>
    public List<TaskConfigInfo> m_SubList = new List<TaskConfigInfo>();

    public static DataConfigTask Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigTask>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("Task").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            TaskConfigInfo cfgItem = new TaskConfigInfo(xmlNode);
            infoDic[cfgItem.ID] = cfgItem;
            m_InfoList.Add(cfgItem);
            // A matching task goes into m_SubList as well as m_InfoList, so both lists share the
            // same objects and a change through one is seen through the other.
            if (cfgItem.MainType == 1)
                m_SubList.Add(cfgItem);
        }
    }

    public TaskConfigInfo GetConfigInfo(uint ID)
    {
        TaskConfigInfo info;
        // Unknown IDs give null.
        infoDic.TryGetValue(ID, out info);
        return info;
    }

    public override void Purge()
    {
        infoDic.Clear();
        m_InfoList.Clear();
        m_SubList.Clear();
    }
}
