using System.Collections.Generic;

/// <summary>
/// FriendCupSort, 好友排行: 按奖杯数从高到低.
/// </summary>
public class FriendCupSort : IComparer<FriendInfo>
{
    public int Compare(FriendInfo x, FriendInfo y)
    {
        return y.cup.CompareTo(x.cup);
    }
}
