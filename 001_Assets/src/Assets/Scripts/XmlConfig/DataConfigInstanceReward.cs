/*
 * Keeps reward tiers from the InstanceReward root both in an ID dictionary and in a list in XML
 * order. Tiers are grouped by MainType and SubType, plus either ExType or Function_Type. The
 * queries filter the list by these keys, pick the best tier reached for a value, or walk forward
 * from one tier to a later one in the same group.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigInstanceReward : DataConfigBase
{
    private static DataConfigInstanceReward m_Instance;
    private Dictionary<uint, InstanceRewardConfigInfo> infoDic = new Dictionary<uint, InstanceRewardConfigInfo>();
    /// <summary>
    /// Holds every node in table order, duplicates included; the tier queries below depend on this
    /// order.
    /// </summary>
    private List<InstanceRewardConfigInfo> m_InfoList = new List<InstanceRewardConfigInfo>();

    public static DataConfigInstanceReward Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigInstanceReward>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("InstanceReward").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            InstanceRewardConfigInfo cfgItem = new InstanceRewardConfigInfo(xmlNode);
            infoDic[cfgItem.ID] = cfgItem;
            m_InfoList.Add(cfgItem);
        }
    }

    /// <summary> 某比赛类型、某关（扩展类型）的各档奖励 </summary>
    public List<InstanceRewardConfigInfo> GetRewardConfigInfo(uint vMainType, uint vExType)
    {
        // A new list on each call; it is empty, not null, when nothing matches.
        List<InstanceRewardConfigInfo> list = new List<InstanceRewardConfigInfo>();
        for (int i = 0; i < m_InfoList.Count; i++)
        {
            if (m_InfoList[i].MainType == vMainType && m_InfoList[i].ExType == vExType)
                list.Add(m_InfoList[i]);
        }
        return list;
    }

    public InstanceRewardConfigInfo GetRewardConfigInfoByExType(uint vMainType, uint vSubType, uint vExType)
    {
        for (int i = 0; i < m_InfoList.Count; i++)
        {
            InstanceRewardConfigInfo info = m_InfoList[i];
            if (info.MainType == vMainType && info.SubType == vSubType && info.ExType == vExType)
                return info;
        }
        return null;
    }

    /// <summary> 达成值vFunValue能拿到的最高一档奖励，一档都没达到为null </summary>
    public InstanceRewardConfigInfo getRewardInfo(uint vMainType, uint vSubType, uint vFunType, uint vFunValue)
    {
        InstanceRewardConfigInfo result = null;
        for (int i = 0; i < m_InfoList.Count; i++)
        {
            InstanceRewardConfigInfo info = m_InfoList[i];
            if (info.MainType != vMainType || info.SubType != vSubType || info.Function_Type != vFunType)
                continue;
            // Keeps the largest Function_Value not above vFunValue. With tiers 10, 20 and 30 and a
            // vFunValue of 25, the tier at 20 is returned; on equal values the earlier row wins.
            if (info.Function_Value <= vFunValue && (result == null || info.Function_Value > result.Function_Value))
                result = info;
        }
        return result;
    }

    /// <summary> 同一组奖励里排在vID之后第vStep档的奖励 </summary>
    public InstanceRewardConfigInfo GetNextLevelReward(uint vID, int vStep)
    {
        InstanceRewardConfigInfo cur;
        if (!infoDic.TryGetValue(vID, out cur))
            return null;
        // Position of the row found by ID; the search below starts just after it.
        int index = m_InfoList.IndexOf(cur);
        int found = 0;
        for (int i = index + 1; i < m_InfoList.Count; i++)
        {
            InstanceRewardConfigInfo info = m_InfoList[i];
            if (info.MainType == cur.MainType && info.SubType == cur.SubType && info.Function_Type == cur.Function_Type)
            {
                found++;
                // A vStep of 1 returns the next tier of the same group and 2 the one after that. A
                // vStep of zero or less never matches and yields null, as does running past the
                // end.
                if (found == vStep)
                    return info;
            }
        }
        return null;
    }

    public override void Purge()
    {
        infoDic.Clear();
        m_InfoList.Clear();
    }
}
