/*
 * Orders achievement entries by Elem.type, smallest type first.
 */
using System.Collections.Generic;

/// <summary>
/// AchievementDataSort, 成就列表的顺序: 按成就类型.
/// </summary>
public class AchievementDataSort : IComparer<DataAchievementInfo>
{
    public int Compare(DataAchievementInfo x, DataAchievementInfo y)
    {
        return x.Elem.type.CompareTo(y.Elem.type);
    }
}
