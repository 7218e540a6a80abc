/*
 * Orders friends by pvp_score, highest first, since y is compared against x.
 */
using System.Collections.Generic;

/// <summary>
/// FriendPVPScoreSort, 好友排行: 按在线赛积分从高到低.
/// </summary>
public class FriendPVPScoreSort : IComparer<FriendInfo>
{
    public int Compare(FriendInfo x, FriendInfo y)
    {
        return y.pvp_score.CompareTo(x.pvp_score);
    }
}
