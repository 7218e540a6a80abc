/*
 * Holds leaderboard entries and keeps one leaderboard's list sorted and numbered. RankItemInfo
 * stores a player's id, name, score, ranking and a mode-specific param payload. LevelRankInfo owns
 * the list, looks up entries by player id, score or index, and inserts or updates scores. After
 * each update it re-sorts with a comparer chosen from the competition and rule type, then rewrites
 * the ranking fields in list order. The ranking field is a stored number that is separate from a
 * list index, so callers must use the right lookup for each.
 */
using System;
using System.Collections.Generic;
using zenvodor.app.scene;
using UnityEngine;

//排行榜
public class RankItemInfo : IUserIdInterface {

    /// <summary>
    /// Backing field for char_idx. Writes go through the property so that poriraitID follows the
    /// id.
    /// </summary>
    private uint mChar_idx;
    public string name;
    public uint poriraitID;
    public uint ranking;
    public float score;
    /// <summary>
    /// Holds a per-mode payload. The Mass_Combat update stores uint[]{PVPScore, CarID}, and
    /// Vip_Training_Camp stores a float[6] of per-substation values.
    /// </summary>
    public object param = null;

    /// <summary>
    /// Assigning through char_idx also sets poriraitID to _id.
    /// </summary>
    public RankItemInfo(uint _id = 0, string _name = "", uint _ranking = 0, float _score = 0)
    {
        char_idx = _id;
        name = _name;
        ranking = _ranking;
        score = _score;

    }

    /// <summary>
    /// Sets poriraitID to Target's char_idx through the property, not to Target.poriraitID. The
    /// param reference is shared with Target, so arrays inside it are not duplicated.
    /// </summary>
    public RankItemInfo(RankItemInfo Target)
    {
        char_idx = Target.char_idx;
        name = Target.name;
        ranking = Target.ranking;
        score = Target.score;
        param = Target.param;
    }

    /// <summary>
    /// The setter also overwrites poriraitID, so any custom portrait id must be assigned after the
    /// id.
    /// </summary>
    public uint char_idx
    {
        get { return mChar_idx; }
        set
        {
            mChar_idx = value;
            poriraitID = value;
        }
    }

    #region IUserIdInterface 成员
    public uint GetUserId()
    {
        return char_idx;
    }
    public string GetPlayerName()
    {
        // A null or empty name falls back to a lookup by id in the player config.
        return string.IsNullOrEmpty(name) ? DataConfigPlayer.Singleton().GetPlayerName(name, char_idx) : name;
    }
    public float GetScore()
    {
        return score;
    }
    #endregion
}

public class LevelRankInfo
{

    /// <summary>
    /// Orders scores from low to high, for example 3.0 before 5.0. Nearly equal scores fall back to
    /// the lower char_idx first.
    /// </summary>
    public class RankInfoSortor : IComparer<RankItemInfo>
    {
        //升序
        public RankInfoSortor()
        {
        }

        public int Compare(RankItemInfo x, RankItemInfo y)
        {
            if (x.score - y.score > 0)
                return 1;

            if (Mathf.Approximately(x.score, y.score))
            {
                return LevelRankInfo.CompareResultWhenScoreTheSame(x.char_idx, y.char_idx);
            }
            else
                return -1;
        }
    }

    /// <summary>
    /// Orders scores from high to low. Ties still put the lower char_idx first.
    /// </summary>
    public class RankInfoSortor1 : IComparer<RankItemInfo>
    {
        //降序
        public RankInfoSortor1()
        {
        }

        public int Compare(RankItemInfo x, RankItemInfo y)
        {
            if (y.score - x.score > 0)
                return 1;

            if (Mathf.Approximately(x.score, y.score))
            {
                return LevelRankInfo.CompareResultWhenScoreTheSame(x.char_idx, y.char_idx);
            }
            else
                return -1;
        }
    }

    /// <summary>
    /// The same high-to-low ordering with the lower id first on ties, applied to fleet entries.
    /// </summary>
    public class CarTeamRankInfoSortor1 : IComparer<FleetRankInfo>
    {
        //降序
        public CarTeamRankInfoSortor1()
        {
        }

        public int Compare(FleetRankInfo x, FleetRankInfo y)
        {
            if (y.score - x.score > 0)
                return 1;

            if (Mathf.Approximately(x.score, y.score))
            {
                return LevelRankInfo.CompareResultWhenScoreTheSame(x.char_idx, y.char_idx);
            }
            else
                return -1;
        }
    }


    public uint ID = 0;
    public float receiveTime;
    /// <summary>
    /// The list order is the display order after sorting. Each entry's ranking is rewritten to
    /// match by RefreshRank and the update methods.
    /// </summary>
    public List<RankItemInfo> m_RankDataList = new List<RankItemInfo>();
    /// <summary>
    /// The stored competitionType chooses the sort in RefreshRank and turns on the per-substation
    /// handling in the second UpdateRankWithValue. ruleType picks the direction for Trial_Car and
    /// Mass_Combat.
    /// </summary>
    public CompetitionType competitionType;
    public InstanceRuleType ruleType;

    public LevelRankInfo()
    {
    }

    /// <summary>
    /// Returns the entry's stored ranking, not its index. It returns -1 with a warning when the
    /// player is absent.
    /// </summary>
    public int GetRankWithID(uint PlayerID)
    {
        for (int i = 0; i < m_RankDataList.Count; i++)
        {
            if (m_RankDataList[i].char_idx == PlayerID)
                return (int)(m_RankDataList[i].ranking);
        }
        LogManager.LogWarning("排行榜没有找到玩家排名 :" + PlayerID);
        return -1;
    }

    /// <summary>
    /// When the player is absent, the out flag is set to true and the last index is returned, or 0
    /// for an empty list. Callers must check the flag before trusting the position.
    /// </summary>
    public int GetPosWithID(uint PlayerID, out bool vCanNotFind)
    {
        for (int i = 0; i < m_RankDataList.Count; i++)
        {
            if (m_RankDataList[i].char_idx == PlayerID)
            {
                vCanNotFind = false;
                return i;
            }
        }

        int ret = m_RankDataList.Count - 1;
        if (ret < 0)
        {
            ret = 0;
        }

        vCanNotFind = true;
        LogManager.LogWarning("Can not find player：" + PlayerID);
        return  ret;
    }

    /// <summary>
    /// Scans from the end and returns the last index whose score exceeds Value. For example, with
    /// scores [9, 7, 5] and a Value of 6, it returns 1. It returns -1 if no score exceeds Value.
    /// </summary>
    public int GetRankWithValue(float Value)
    {
        for (int i = (m_RankDataList.Count - 1); i >= 0; i--)
        {
            if (m_RankDataList[i].score > Value)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Works as a bounds-checked index read and returns null when Rank is outside the list.
    /// </summary>
    public RankItemInfo GetValueWithRank(int Rank)
    {
        for (int i = (m_RankDataList.Count - 1); i >= 0; i--)
        {
            if (i == Rank)
                return m_RankDataList[i];
        }
        return null;
    }

    /// <summary>
    /// Starts six places above the player's position and adds entries until the list passes seven.
    /// For example, a player at index 10 of 20 gives a start of 4 and adds indices 4 to 11. A
    /// missing player is placed at the last index.
    /// </summary>
    public List<RankItemInfo> GetRankShowInfo(uint Player, int Count = 7)
    {
        List<RankItemInfo> tmpList = new List<RankItemInfo>();

        bool vNotFind;
        int tmpPos = GetPosWithID(Player, out vNotFind);

        int startPos = Mathf.Clamp(tmpPos - 6, 0, this.m_RankDataList.Count);
        for (int i = startPos; (i < this.m_RankDataList.Count && tmpList.Count <= 7); i++)
        {
            tmpList.Add(this.m_RankDataList[i]);
        }
        return tmpList;
    }


    public RankItemInfo RankItemInfoByPlayerID(uint PlayerID)
    {
        for (int i = 0; i < m_RankDataList.Count; i++)
        {
            if (m_RankDataList[i].char_idx == PlayerID)
                return m_RankDataList[i];
        }
        return null;
    }

    /// <summary>
    /// An empty list returns early. Otherwise it sorts with the stored types and numbers the
    /// rankings 1 to n in list order.
    /// </summary>
    public void RefreshRank()
    {
        if (m_RankDataList.Count == 0)
        {
            return;
        }
        SortRank(competitionType, ruleType);
        for (uint i = 1; i <= m_RankDataList.Count; i++)
        {
            m_RankDataList[(int)(i - 1)].ranking = i;
        }
    }


    /// <summary>
    /// Ignores everything except Mass_Combat. The list is sorted with the stored ruleType, not with
    /// SubType.
    /// </summary>
    public void UpdateRankWithValue(uint PlayerID, uint CarID, uint PVPScore, string Name, uint PicID, float Value, CompetitionType MainType, EGameRuleType SubType, int subStationID = 0)
    {
        if (MainType != CompetitionType.Mass_Combat)
            return;
        RankItemInfo TargetItem = null;
        for (int j = 0; j < m_RankDataList.Count; j++)
        {
            if (m_RankDataList[j].char_idx == PlayerID)
            {
                TargetItem = m_RankDataList[j];
                // Drift, Race and Shoot keep the higher value, and Pursue keeps the lower. The
                // score and param change only when the new value is better.
                switch (SubType)
                {
                    case EGameRuleType.Mad_Drift:
                        if (Value > TargetItem.score)
                        {
                            TargetItem.score = (float)Math.Round(Value, 2);
                            TargetItem.param = new uint[] { PVPScore, CarID };
                        }
                        break;
                    case EGameRuleType.Mad_Race:
                        if (Value > TargetItem.score)
                        {
                            TargetItem.score = (float)Math.Round(Value, 2);
                            TargetItem.param = new uint[] { PVPScore, CarID };
                        }
                        break;
                    case EGameRuleType.Mad_Shoot:
                        if (Value > TargetItem.score)
                        {
                            TargetItem.score = (float)Math.Round(Value, 2);
                            TargetItem.param = new uint[] { PVPScore, CarID };
                        }
                        break;
                    case EGameRuleType.Mad_Pursue:
                        if (Value < TargetItem.score)
                        {
                            TargetItem.score = (float)Math.Round(Value, 2);
                            TargetItem.param = new uint[] { PVPScore, CarID };
                        }
                        break;
                    // An unlisted subtype for an existing player returns at once, with no sorting
                    // or renumbering.
                    default:
                        return;
                }
                break;
            }
        }
        // A new player is appended with a ranking of Count + 1 and always takes the given value,
        // whatever the subtype.
        if (TargetItem == null)
        {
            TargetItem = new RankItemInfo(0, string.Empty, 0, 0);
            // PicID is assigned after this line because setting char_idx overwrites poriraitID.
            TargetItem.char_idx = PlayerID;
            TargetItem.ranking = (uint)m_RankDataList.Count + 1;
            TargetItem.name = Name;
            TargetItem.score = (float)Math.Round(Value, 2);
            TargetItem.param = new uint[] { PVPScore, CarID };
            TargetItem.poriraitID = PicID;
            m_RankDataList.Add(TargetItem);
        }
        //排序,重新整合排名
        uint startRanking = 0;
        // Reads the first entry's ranking before sorting, so the numbering keeps its base. The
        // catch leaves 0 for an empty list.
        try
        {
            startRanking = m_RankDataList[0].ranking;
        }
        catch (Exception)
        {

        }
        LogManager.Log("rankCount:" + m_RankDataList.Count);
        // Here MainType is always Mass_Combat, so the direction comes from the stored ruleType
        // field.
        SortRank(MainType, ruleType);
        // Renumbers entries consecutively from startRanking. For example, a base of 1 with three
        // entries gives 1, 2, 3. A player added to an empty list first gets 1 from Count + 1.
        for (int i = 0; i < m_RankDataList.Count; i++)
        {
            m_RankDataList[i].ranking = (uint)i + startRanking;
        }
    }

    /// <summary>
    /// An existing player's score is overwritten unconditionally, rounded to two decimals, whether
    /// it rises or falls.
    /// </summary>
    public void UpdateRankWithValue(uint PlayerID, string Name, float Value, CompetitionType completitionType, int subStationID = 0)
    {
        RankItemInfo TargetItem = null;
        for (int j = 0; j < m_RankDataList.Count; j++)
        {
            if (m_RankDataList[j].char_idx == PlayerID)
            {
                TargetItem = m_RankDataList[j];
                TargetItem.score = (float)Math.Round(Value, 2);
                break;
            }
        }
        if (TargetItem == null)
        {
            TargetItem = new RankItemInfo(0, string.Empty, 0, 0);
            TargetItem.char_idx = PlayerID;
            TargetItem.ranking = (uint)m_RankDataList.Count + 1;
            TargetItem.name = Name;
            TargetItem.score = (float)Math.Round(Value, 2);
            // This check reads the stored competitionType field, while the sort later uses the
            // completitionType parameter.
            if (this.competitionType == CompetitionType.Vip_Training_Camp)
            {
                TargetItem.param = new float[6];
            }
            m_RankDataList.Add(TargetItem);
        }
        // Keeps the highest value per substation slot and sets the score to the sum of all six
        // slots. For example, slots [10, 0, 0, 0, 0, 0] with a Value of 12 at slot 0 become 12,
        // and the score becomes 12. This replaces the score written earlier in this method.
        if (this.competitionType == CompetitionType.Vip_Training_Camp)
        {
            float[] time = TargetItem.param as float[];
            if (Value > time[subStationID])
            {
                time[subStationID] = (float)Math.Round(Value, 2);
            }
            TargetItem.score = 0;
            for (int i = 0; i < time.Length; i++)
            {
                TargetItem.score += time[i];
            }
            TargetItem.param = time;
        }
        //排序,重新整合排名
        uint startRanking = 0;
        try
        {
            startRanking = m_RankDataList[0].ranking;
        }
        catch (Exception)
        {

        }
        LogManager.Log("rankCount:" + m_RankDataList.Count);
        SortRank(completitionType, ruleType);
        for (int i = 0; i < m_RankDataList.Count; i++)
        {
            m_RankDataList[i].ranking = (uint)i + startRanking;
        }
    }

    /// <summary>
    /// Picks a low-to-high or high-to-low comparer by type and rule. Types not listed here leave
    /// the list order unchanged.
    /// </summary>
    private void SortRank(CompetitionType competitionType, InstanceRuleType ruleType = InstanceRuleType.INVALID)
    {
        if (competitionType == CompetitionType.Aggressive_Component ||
                competitionType == CompetitionType.Competition_Team||
                competitionType == CompetitionType.Arena_Battle)
        {
            m_RankDataList.Sort(new RankInfoSortor());
            return;
        }
        if (competitionType == CompetitionType.Arena_Team || 
            competitionType == CompetitionType.Vip_Training_Camp)
        {
            m_RankDataList.Sort(new RankInfoSortor1());
            return;
        }
        if (competitionType == CompetitionType.Trial_Car)
        {
        LogManager.Log("InstanceRuleType:" + ruleType.ToString());
            if (ruleType == InstanceRuleType.Trial_Car_RaceOut)
            {
                m_RankDataList.Sort(new RankInfoSortor());
                
            }
            else
            {
                m_RankDataList.Sort(new RankInfoSortor1());
            }

            return;
        }
        if (competitionType == CompetitionType.Mass_Combat)
        {
            if (ruleType == InstanceRuleType.Multi_1VS5_Pursue)
            {
                m_RankDataList.Sort(new RankInfoSortor());

            }
            else
            {
                m_RankDataList.Sort(new RankInfoSortor1());
            }
            return;
        }
    }

    /// <summary>
    /// Compares ids from low to high and returns 0 only when both ids are the same.
    /// </summary>
    public static int CompareResultWhenScoreTheSame(uint vX, uint vY)
    {
        if (vX > vY)
            return 1;
        else if (vX < vY)
            return -1;
        else
            return 0;
    }
}
