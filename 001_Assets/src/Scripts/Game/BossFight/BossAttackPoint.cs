/*
 * Hands out points picked at random from m_point, keeping the most recently returned point out of
 * the pool until the next call, so the same point is not returned twice in a row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BossAttackPoint : MonoBehaviour
{
    public List<Transform> m_point;

    List<Transform> m_RandomPoint = new List<Transform>();

    Transform beforePoint;

    void Start()
    {
        m_RandomPoint = m_point.GetRange(0, m_point.Count);
    }

    public Transform GetRandomPoint()
    {
        int mRandomMax = m_RandomPoint.Count;
        Transform mResult = m_RandomPoint[UnityEngine.Random.Range(0, mRandomMax - 1)];
        m_RandomPoint.Remove(mResult);

        if (beforePoint != null && m_RandomPoint.IndexOf(beforePoint) == -1)
        {
            m_RandomPoint.Add(beforePoint);
        }

        beforePoint = mResult;

        return mResult;
    }
}
