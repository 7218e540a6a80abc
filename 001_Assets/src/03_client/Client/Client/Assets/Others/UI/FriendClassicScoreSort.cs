/*
 * Orders friends by classicScore, highest first, by comparing y against x.
 */
using System.Collections.Generic;

/// <summary>
/// FriendClassicScoreSort, 好友排行: 按经典赛积分从高到低.
/// </summary>
public class FriendClassicScoreSort : IComparer<FriendInfo>
{
    public int Compare(FriendInfo x, FriendInfo y)
    {
        return y.classicScore.CompareTo(x.classicScore);
    }
}
