/*
 * Loads the ClassicsReward distance tiers and keeps them both by ID and in a list sorted by
 * distance. Maps a distance run to the tier reached and the next tier.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigClassicsReward : DataConfigBase
{
    private static DataConfigClassicsReward m_Instance;
    private Dictionary<uint, DataConfigClassicsRewardInfo> infoDic = new Dictionary<uint, DataConfigClassicsRewardInfo>();
    /// <summary> 各档（按距离从近到远） </summary>
    public List<DataConfigClassicsRewardInfo> infoList = new List<DataConfigClassicsRewardInfo>();

    public static DataConfigClassicsReward Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigClassicsReward>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("ClassicsReward").ChildNodes;
        // Only the list is cleared here, so rereading does not duplicate tiers; the dictionary
        // simply overwrites by ID.
        infoList.Clear();
        foreach (XmlElement xmlNode in itemList)
        {
            DataConfigClassicsRewardInfo cfgItem = new DataConfigClassicsRewardInfo(xmlNode);
            infoDic[cfgItem.ID] = cfgItem;
            infoList.Add(cfgItem);
        }
        // GetInfoByValue relies on this ascending order to stop at the first tier not yet reached.
        infoList.Sort((a, b) => a.Rang.CompareTo(b.Rang));
    }

    /// <summary> 跑了vValue米拿到的那一档，vNext为下一档（没有为null） </summary>
    public DataConfigClassicsRewardInfo GetInfoByValue(uint vValue, out DataConfigClassicsRewardInfo vNext)
    {
        DataConfigClassicsRewardInfo result = null;
        vNext = null;
        // With tiers at 0, 500 and 1000 m: 700 returns the 500 tier with the 1000 tier as next;
        // 1000 returns the last tier with next null; a value below the first tier returns null
        // with the first tier as next.
        for (int i = 0; i < infoList.Count; i++)
        {
            if (infoList[i].Rang <= vValue)
            {
                result = infoList[i];
            }
            else
            {
                vNext = infoList[i];
                break;
            }
        }
        return result;
    }

    public override void Purge()
    {
        infoDic.Clear();
        infoList.Clear();
    }
}
