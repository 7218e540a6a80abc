/*
 * Orders cars by GetAllDistance, largest first; the same node compares equal without reading
 * distances.
 */
using System.Collections.Generic;

/// <summary>
/// 只按总距离（圈数折算在内）排序，跑得远的在前。
/// </summary>
public class GameCarSortorBaseOnlyDistance : IComparer<GameCarPathNode>
{
    public int Compare(GameCarPathNode x, GameCarPathNode y)
    {
        if (x == y)
        {
            return 0;
        }
        return y.GetAllDistance().CompareTo(x.GetAllDistance());
    }
}
