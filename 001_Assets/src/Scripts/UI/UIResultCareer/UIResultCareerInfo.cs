/*
 * Carries the data for the reward panel. It holds the reward list, optional rank-animation data
 * and the flags that decide where the panel leads next. madIndex stays -1 unless set.
 */
using System.Collections.Generic;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.item;

public class UIResultRewardInfo
{
    /// <summary>
    /// 副本奖励
    /// </summary>
    public List<RewardElemInfo> m_rewardInfoList;

    /// <summary>
    /// 排名信息
    /// </summary>
    public UIResultRankAnimationInfo m_RankInfo;

    public bool m_IsPVP = false;

    public bool m_IsCarTeam = false;

    public bool m_IsChapterReward = false;

    public bool m_Param = false;

    public bool m_distanceChallenge = false;

    public bool m_driftChallenge = false;

    public uint m_PassID;

    public bool m_isMadMan = false;
    public int madIndex = -1;

}
