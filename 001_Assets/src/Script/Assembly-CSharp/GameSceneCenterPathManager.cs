/*
 * Answers navigation queries against a looped road centre line taken from the PathCenterAutoCreate
 * on the same object. The queries cover the nearest node, the sideways offset, projected
 * positions, path length and the position a given distance along the line. Every node lookup goes
 * through GetIndex, so any integer, negative or past the end, lands on the loop. The queries index
 * CenterPath directly and assume Awake has run and GetIsInit is true.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 道路中心线导航：读取同一物体上 PathCenterAutoCreate 生成的中心线与各车道路径。
/// 路径首尾相连，下标越界时绕回。
/// </summary>
public class GameSceneCenterPathManager : MonoBehaviour
{
    private static GameSceneCenterPathManager m_Instance;
    private PathCenterAutoCreate m_PathData;

    public static GameSceneCenterPathManager Singleton()
    {
        return m_Instance;
    }

    void Awake()
    {
        m_Instance = this;
        m_PathData = GetComponent<PathCenterAutoCreate>();
    }

    void OnDestroy()
    {
        // A newer manager that has already replaced the instance stays registered.
        if (m_Instance == this)
        {
            m_Instance = null;
        }
    }

    public bool GetIsInit()
    {
        // GetIndex takes a modulo by the node count, so on an empty centre line the queries would
        // throw DivideByZeroException.
        return m_PathData != null && m_PathData.CenterPath.Count > 0;
    }

    /// <summary>
    /// 道路中心线
    /// </summary>
    public List<Vector3> GetRoadPath()
    {
        return m_PathData.CenterPath;
    }

    /// <summary>
    /// 各车道路径
    /// </summary>
    public List<StructRoadCenterPath> GetCenterPath()
    {
        return m_PathData.RoadCenterList;
    }

    /// <summary>
    /// 随机一条方向相符的车道，没有时返回 -1
    /// </summary>
    public int GetRandomCenterIndex(bool IsRevert)
    {
        // Collects the lanes whose IsRevert matches, then picks one uniformly; Random.Range(int,
        // int) never returns its upper bound.
        List<int> tmpList = new List<int>();
        for (int i = 0; i < m_PathData.RoadCenterList.Count; ++i)
        {
            if (m_PathData.RoadCenterList[i].IsRevert == IsRevert)
            {
                tmpList.Add(i);
            }
        }
        if (tmpList.Count <= 0)
        {
            return -1;
        }
        return tmpList[Random.Range(0, tmpList.Count)];
    }

    private int GetIndex(int Index)
    {
        int tmpCount = m_PathData.CenterPath.Count;
        // In C#, % keeps the dividend's sign. With 10 nodes, -3 % 10 is -3, and adding 10 gives 7;
        // 23 gives 3.
        Index %= tmpCount;
        if (Index < 0)
        {
            Index += tmpCount;
        }
        return Index;
    }

    public Vector3 GetNodePosWithIndex(int Index)
    {
        return m_PathData.CenterPath[GetIndex(Index)];
    }

    /// <summary>
    /// 离目标最近的中心线节点，SearchRange 小于等于 0 时搜索全部
    /// </summary>
    public int GetClosetNodeIndex(Vector3 Pos, int StartIndex, int SearchRange)
    {
        // The window may run past either end and wraps. Start 1 with range 3 on 10 nodes scans
        // -2..4, which is nodes 8, 9, 0, 1, 2, 3, 4.
        int tmpFrom = StartIndex - SearchRange;
        int tmpTo = StartIndex + SearchRange;
        if (SearchRange <= 0)
        {
            tmpFrom = 0;
            tmpTo = m_PathData.CenterPath.Count - 1;
        }
        // Squared distances keep the same order without a square root. Because the comparison is
        // strict, a tie keeps the node scanned first.
        int tmpResult = GetIndex(StartIndex);
        float tmpMin = float.MaxValue;
        for (int i = tmpFrom; i <= tmpTo; ++i)
        {
            float tmpDistance = (GetNodePosWithIndex(i) - Pos).sqrMagnitude;
            if (tmpDistance < tmpMin)
            {
                tmpMin = tmpDistance;
                tmpResult = GetIndex(i);
            }
        }
        return tmpResult;
    }

    //节点 From 到 To 方向的左侧
    private Vector3 GetLeftDirector(Vector3 Director)
    {
        Director.y = 0;
        // Height is dropped, then crossed with up. A forward of (0,0,1) gives (-1,0,0), which is
        // left in Unity's axes; a vertical or zero direction gives zero.
        return Vector3.Cross(Director, Vector3.up).normalized;
    }

    /// <summary>
    /// 目标偏离 From→To 线段的横向距离（左正右负）
    /// </summary>
    public float GetDistanceWithIndex(int FromIndex, int ToIndex, Vector3 Pos)
    {
        Vector3 tmpFrom = GetNodePosWithIndex(FromIndex);
        Vector3 tmpDirector = GetNodePosWithIndex(ToIndex) - tmpFrom;
        // Node at the origin, To at (0,0,10) and Pos at (-2,0,5) give 2: positive on the left,
        // negative on the right, with height ignored.
        return Vector3.Dot(Pos - tmpFrom, GetLeftDirector(tmpDirector));
    }

    /// <summary>
    /// 目标在 From→To 线段上的投影，向前 ForwardDistance、向左 Distance 处的位置
    /// </summary>
    public Vector3 GetAroundPosWithDistance(int FromIndex, int ToIndex, Vector3 Pos, float Distance, float ForwardDistance)
    {
        Vector3 tmpFrom = GetNodePosWithIndex(FromIndex);
        Vector3 tmpDirector = GetNodePosWithIndex(ToIndex) - tmpFrom;
        Vector3 tmpForward = tmpDirector.normalized;
        // The projection is onto the whole line, not clamped to the segment. The forward step
        // keeps the segment's slope, while the sideways step is flat.
        Vector3 tmpProject = tmpFrom + tmpForward * Vector3.Dot(Pos - tmpFrom, tmpForward);
        return tmpProject + tmpForward * ForwardDistance + GetLeftDirector(tmpDirector) * Distance;
    }

    /// <summary>
    /// 中心线从 FromIndex 到 ToIndex 的路程，ToIndex 在 FromIndex 之前时为负
    /// </summary>
    public float GetDistanceWithTwoIndex(int FromIndex, int ToIndex)
    {
        // Indices are sorted, the segment lengths are summed, and the sign is restored. The loop
        // is not wrapped first: on 10 nodes, From 9 To 1 sums segments 1→9 and returns that sum
        // negated.
        int tmpFrom = Mathf.Min(FromIndex, ToIndex);
        int tmpTo = Mathf.Max(FromIndex, ToIndex);
        float tmpDistance = 0;
        for (int i = tmpFrom; i < tmpTo; ++i)
        {
            tmpDistance += Vector3.Distance(GetNodePosWithIndex(i), GetNodePosWithIndex(i + 1));
        }
        return FromIndex <= ToIndex ? tmpDistance : -tmpDistance;
    }

    /// <summary>
    /// 目标在 From→To 线段上的投影沿中心线前进 Distance（负数后退）处的位置；
    /// CurrentDir 为该处前方的节点，NextDir 为再下一个节点
    /// </summary>
    public Vector3 GetNextPosWithDistance(int FromIndex, int ToIndex, Vector3 Pos, float Distance, out Vector3 CurrentDir, out Vector3 NextDir)
    {
        Vector3 tmpFrom = GetNodePosWithIndex(FromIndex);
        Vector3 tmpForward = (GetNodePosWithIndex(ToIndex) - tmpFrom).normalized;
        // The walk starts from Pos projected onto the From→To line.
        Vector3 tmpPos = tmpFrom + tmpForward * Vector3.Dot(Pos - tmpFrom, tmpForward);
        int tmpIndex = FromIndex;
        if (Distance >= 0)
        {
            Vector3 tmpNext = GetNodePosWithIndex(tmpIndex + 1);
            // Example: 3 to the next node, Distance 5 and a next segment of 10. Subtracting 3
            // leaves 2, which is stepped along the next segment. Because the test is strict,
            // landing exactly on a node stops short of passing it.
            while (Vector3.Distance(tmpPos, tmpNext) < Distance)
            {
                Distance -= Vector3.Distance(tmpPos, tmpNext);
                tmpPos = tmpNext;
                ++tmpIndex;
                tmpNext = GetNodePosWithIndex(tmpIndex + 1);
            }
            tmpPos += (tmpNext - tmpPos).normalized * Distance;
        }
        else
        {
            // Backwards, the walk goes to node tmpIndex first, then to earlier nodes, until the
            // remainder fits.
            Distance = -Distance;
            Vector3 tmpLast = GetNodePosWithIndex(tmpIndex);
            while (Vector3.Distance(tmpPos, tmpLast) < Distance)
            {
                Distance -= Vector3.Distance(tmpPos, tmpLast);
                tmpPos = tmpLast;
                --tmpIndex;
                tmpLast = GetNodePosWithIndex(tmpIndex);
            }
            tmpPos += (tmpLast - tmpPos).normalized * Distance;
        }
        // These are the two nodes ahead of the segment the result lies on, both wrapped by
        // GetIndex.
        CurrentDir = GetNodePosWithIndex(tmpIndex + 1);
        NextDir = GetNodePosWithIndex(tmpIndex + 2);
        return tmpPos;
    }
}
