/*
 * Loads the Achievement table into a list in file order and records each distinct main type in
 * first-seen order. Both lookups scan the list linearly: one finds the row for a main type and
 * stage, the other gathers all stages of a type. The instance is a component added on first
 * request to the scene object named UserDataConfigInfo, so that object must exist by then.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigAchievement : DataConfigBase
{
    private static DataConfigAchievement m_Instance;
    public List<AchievementConfigInfo> m_InfoList = new List<AchievementConfigInfo>();
    //成就主类型（按表中出现的顺序）
    public List<uint> m_typeList = new List<uint>();

    public static DataConfigAchievement Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigAchievement>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("Achievement").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            AchievementConfigInfo cfgItem = new AchievementConfigInfo(xmlNode);
            m_InfoList.Add(cfgItem);
            // Contains is a linear check; it keeps the type list free of duplicates while
            // preserving table order.
            if (!m_typeList.Contains(cfgItem.MainType))
                m_typeList.Add(cfgItem.MainType);
        }
    }

    /// <summary> 某类成就的第vProgress阶 </summary>
    public AchievementConfigInfo GetAchievementConfigInfo(uint vMainType, uint vProgress)
    {
        for (int i = 0; i < m_InfoList.Count; i++)
        {
            if (m_InfoList[i].MainType == vMainType && m_InfoList[i].Progress == vProgress)
                return m_InfoList[i];
        }
        // Null when no row has that type and stage.
        return null;
    }

    /// <summary> 某类成就的全部阶段，按阶段排列 </summary>
    public List<AchievementConfigInfo> GetMainTypeList(uint vMainType)
    {
        List<AchievementConfigInfo> list = new List<AchievementConfigInfo>();
        for (int i = 0; i < m_InfoList.Count; i++)
        {
            if (m_InfoList[i].MainType == vMainType)
                list.Add(m_InfoList[i]);
        }
        // Sorts a fresh list, so m_InfoList keeps file order. Rows with equal stage have no
        // guaranteed order.
        list.Sort((x, y) => x.Progress.CompareTo(y.Progress));
        return list;
    }

    public override void Purge()
    {
        // OnReadNode only appends, so both lists must be cleared before the table is read again,
        // or rows repeat.
        m_InfoList.Clear();
        m_typeList.Clear();
    }
}
