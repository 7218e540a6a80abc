/*
 * Loads ranking and reward configuration from an XML document into RankDataInfo rows and answers
 * reward lookups by competition type, sub-type, score or rank. OnReadNode must run before any
 * lookup: it clears the shared row list and refills it from the children of the root "Rank"
 * element. Lookups pick rows by MainType and ExType, then compare the score or rank with each
 * row's RankUInt thresholds to choose a RewardValue entry, falling back to 0.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using zenvodor.app.scene;
using UnityEngine;

public class RankDataInfo
{
    public UInt32       MainType;
    public UInt32       ExType;
    public UInt32[]     RankUInt;
    public string[]     Rank;
    public UInt32[]     RewardType;
    public UInt32[]     RewardValue;
    public string[]     RankIntro;
    /// <summary>
    /// A null element leaves every field at its default, so the arrays stay null. An absent
    /// MainType or ExType attribute yields an empty string, which XmlConvert.ToUInt32 rejects with
    /// a FormatException.
    /// </summary>
    public RankDataInfo(XmlElement xe)
    {
        if (xe == null)
        {
            return;
        }

        MainType    = XmlConvert.ToUInt32(xe.GetAttribute("MainType"));
        ExType      = XmlConvert.ToUInt32(xe.GetAttribute("ExType"));
        RankUInt    = GetTargetIntData(xe.GetAttribute("Rank"));
        Rank        = new string[RankUInt.Length];
        for (int i = 0; i < Rank.Length; i++)
        {
            Rank[i] = RankUInt[i].ToString();
        }
        RewardType  = GetTargetIntData(xe.GetAttribute("RewardType"));
        RewardValue = GetTargetIntData(xe.GetAttribute("RewardValue"));
        RankIntro   = OtherTool.SplitToString(xe.GetAttribute("RankIntro"), '|');
    }

    /// <summary>
    /// Finds the bracket (previous threshold, current threshold] holding vRank. With RankUInt
    /// {1,3,10}, a value of 2 returns 1 because 1 &lt; 2 &lt;= 3, while 0 or 11 matches nothing and
    /// falls through to the last index, 2.
    /// </summary>
    public int IndexByRankValue(int vRank)
    {
        int orderIndex = 0;
        UInt32 RankNear = 0;
        
        for (int i = 0; i < RankUInt.Length; i++)
        {
            orderIndex = (i - 1);
            if (orderIndex < 0)
            {
                RankNear = 0;
            }
            else
            {
                RankNear = RankUInt[orderIndex];
            }

            if (RankNear < vRank && vRank <= RankUInt[i])
            {
                return i;
            }
        }
        return (RankUInt.Length - 1);
    }
    /// <summary>
    /// Each comma-separated part goes through Convert.ToUInt32, so an empty or non-numeric part
    /// throws instead of being skipped.
    /// </summary>
    private UInt32[] GetTargetIntData(string temp)
    {
        List<UInt32> vDic = new List<UInt32>();
        string[] tempData = temp.Split(',');
        for (int i = 0; i < tempData.Length; i++)
            vDic.Add(Convert.ToUInt32(tempData[i]));
        return vDic.ToArray();
    }

    private string[] GetStringData(string temp)
    {
        return temp.Split(',');
    }
}

public class DataConfigRank : DataConfigBase
{
    static DataConfigRank m_Instance;
    List<RankDataInfo> dicInfo = new List<RankDataInfo>();
    public DataConfigRank()
    { }

    /// <summary>
    /// Lazily adds the component to the scene object named "UserDataConfigInfo"; that object has to
    /// exist when this is first called.
    /// </summary>
    public static DataConfigRank Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigRank>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNode root = xmlDoc.SelectSingleNode("Rank");
        XmlNodeList list = root.ChildNodes;

        // Clearing first makes a repeated read replace the rows instead of appending duplicates.
        dicInfo.Clear();

        // The loop casts every child node to XmlElement, so the root may hold only element
        // children.
        foreach (XmlElement node in list)
        {
            RankDataInfo info = new RankDataInfo(node);
            dicInfo.Add(info);
        }
    }

    public RankDataInfo GetTargetRank(CompetitionType mainType, UInt32 exType)
    {
        // Returns only the first matching row, or null when none matches.
        RankDataInfo data = dicInfo.Find(p=>p.MainType == (UInt32)mainType && p.ExType == exType);
        return data;
    }

    public List<RankDataInfo> GetTargetRanks(CompetitionType mainType, UInt32 exType)
    {
        List<RankDataInfo> ranks = new List<RankDataInfo>();
        foreach (RankDataInfo item in dicInfo)
        {
            if ((int)item.MainType == (int)mainType && item.ExType == exType)
            {
                ranks.Add(item);
            }
        }
        return ranks;
    }

    public UInt32 GetRewardByScore(CompetitionType mainType, UInt32 exType, UInt32 score)
    {
        //通过总积分获取奖励
        List<RankDataInfo> rankInfo = GetTargetRanks(mainType, exType);
        if(rankInfo == null || rankInfo.Count == 0)
        {
            return 0;
        }

        // A row matches when its single value equals the score, or when its two values form an
        // inclusive range. For example, {100,199} with a score of 150 returns that row's first
        // RewardValue.
        for (int i = 0; i < rankInfo.Count; i++)
        {
            if (rankInfo[i].Rank.Length == 1 && score == rankInfo[i].RankUInt[0])
            {
                return rankInfo[i].RewardValue[0];
            }
            if (rankInfo[i].RankUInt.Length == 2 && (score >= rankInfo[i].RankUInt[0] && score <= rankInfo[i].RankUInt[1]))
            {
                return rankInfo[i].RewardValue[0];
            }
        }

        return 0;
    }

    public UInt32 GetNextRewardByScore(CompetitionType mainType, UInt32 exType, UInt32 score, out UInt32 nextScore)
    {
        //通过总积分获取奖励
        List<RankDataInfo> rankInfo = GetTargetRanks(mainType, exType);
        if(rankInfo == null || rankInfo.Count == 0)
        {
            nextScore = 0;
            return 0;
        }

        int index = 0;
        for (; index < rankInfo.Count; index++)
        {
            if (rankInfo[index].Rank.Length == 1 && score == rankInfo[index].RankUInt[0])
            {
                break;
            }
            if (rankInfo[index].RankUInt.Length == 2 && (score >= rankInfo[index].RankUInt[0] && score <= rankInfo[index].RankUInt[1]))
            {
                break;
            }
        }

        // Steps back to the row before the match. With ranges [0,99], [100,199] and [200,299], a
        // score of 150 matches index 1 and reports row 0. A match at index 0 stays at 0, and no
        // match leaves index at Count, which becomes the last row.
        index = index == 0 ? index : index - 1;
        nextScore = rankInfo[index].RankUInt[0];
        return rankInfo[index].RewardValue[0];
    }

    public UInt32 GetRankReward(CompetitionType mainType, UInt32 exType, UInt32 rank)
    {
        //通过排名获取奖励
        RankDataInfo rankInfo = GetTargetRank(mainType, exType);
        if (rankInfo == null || rank == 0)
        {
            return 0;
        }

        // Matches ranks exactly, except that the last entry also covers any rank above the
        // second-to-last value. With {1,2,3,10}, rank 2 gets the second reward, and ranks 5 or 15
        // get the fourth.
        for (int i = 0; i < rankInfo.RankUInt.Length; i++)
        {
            if (i == rankInfo.RankUInt.Length - 1 
                && i != 0 
                && rank > rankInfo.RankUInt[rankInfo.RankUInt.Length - 2])
            {
                return rankInfo.RewardValue[rankInfo.RankUInt.Length - 1];
            }

            if(rank == rankInfo.RankUInt[i])
            {
                return rankInfo.RewardValue[i];
            }
        }

        return 0;
    }

    public UInt32 GetRewardByRank(CompetitionType mainType, UInt32 exType, UInt32 rank)//通过排名获取奖励
    {
        //通过排名获取奖励
        RankDataInfo rankInfo = GetTargetRank(mainType, exType);
        if (rankInfo == null || rank == 0)
        {
            return 0;
        }

        // Returns the first entry whose threshold the rank does not exceed. With {"1","3","10"},
        // rank 2 gives index 1, and rank 11 gives 0.
        for (int i = 0; i < rankInfo.Rank.Length; i++)
        {
            if (rank <= int.Parse(rankInfo.Rank[i]))
            {
                return rankInfo.RewardValue[i];
            }
        }

        return 0;
    }

    public override void Purge()
    {
        // Once purged, the lookups find no rows and return 0 until OnReadNode runs again.
        dicInfo.Clear();
    }
}
