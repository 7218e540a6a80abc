using System.Collections.Generic;

/// <summary>
/// 名次排序：圈数多的在前，同圈时本圈跑得远的在前。
/// </summary>
public class GameCarSortor : IComparer<GameCarPathNode>
{
    public int Compare(GameCarPathNode x, GameCarPathNode y)
    {
        if (x == y)
        {
            return 0;
        }
        // each car's distance on its lap, read every time: GetAllDistance (the lap label, the rank by distance) uses it
        float tDistanceX = x.GetDistance();
        float tDistanceY = y.GetDistance();
        if (x.mCurrentLap != y.mCurrentLap)
        {
            return y.mCurrentLap.CompareTo(x.mCurrentLap);
        }
        return tDistanceY.CompareTo(tDistanceX);
    }
}
