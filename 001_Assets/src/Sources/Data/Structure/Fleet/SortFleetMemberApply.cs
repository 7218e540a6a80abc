/*
 * Compares y with x, so later apply_time values sort first.
 */
using System.Collections.Generic;

/// <summary>
/// 申请列表排序: 申请时间新的在前
/// </summary>
public class SortFleetMemberApply : IComparer<FleetMemberInfo>
{
    public int Compare(FleetMemberInfo x, FleetMemberInfo y)
    {
        return y.apply_time.CompareTo(x.apply_time);
    }
}
