/*
 * Draws a dotted line of point objects between two map positions, either all at once or revealed
 * one by one with staggered color tweens that end in a callback. Both public entry points go
 * through InitPath, which asks GetCreateCount for the first point, the count and the spacing, then
 * creates and places each point. The callback sits in a field, so a later animated call replaces
 * an earlier one's callback.
 */
using UnityEngine;

public class UICareerMapPathManager : MonoBehaviour 
{
    public TweenColor m_PointPrefab;
    public float m_PointShowTime = 0.1f;
    public float m_PointSpace;
    public float m_AroundDistance;
    private RegistFunction m_Callback;
    public void StartPathAni(Vector3 StartPos, Vector3 EndPos, int LevelIndex, RegistFunction Callback,Transform TargetFather)
    {
        m_Callback = Callback;
        InitPath(StartPos, EndPos, LevelIndex, true, TargetFather);
    }
    public void SetPath(Vector3 StartPos, Vector3 EndPos, int LevelIndex, Transform TargetFather)
    {
        InitPath(StartPos, EndPos, LevelIndex, false, TargetFather);
    }
    private void InitPath(Vector3 StartPos, Vector3 EndPos, int LevelIndex, bool IsAni,Transform TargetFather)
    {
        int CreateCount = 0;
        Vector3 StartPoint = Vector3.zero;
        float PointSpace = m_PointSpace;
        GetCreateCount(StartPos, EndPos, out StartPoint, out CreateCount, out PointSpace);
        for (int i = 0; i < CreateCount; i++)
        {
            TweenColor tPoint = GetNewPoint(LevelIndex, i);
            // Points become siblings of TargetFather rather than its children.
            tPoint.transform.parent = TargetFather.parent;
            tPoint.transform.localPosition = StartPoint + (EndPos - StartPos).normalized * PointSpace * i;
            // Z is forced to zero so every point lies in the UI plane, whatever depth the inputs
            // carry.
            tPoint.transform.localPosition = new Vector3(tPoint.transform.localPosition.x, tPoint.transform.localPosition.y, 0);
            if (IsAni)
            {
                // Each point waits m_PointShowTime longer than the one before, so the line appears
                // in order from the start.
                tPoint.delay = m_PointShowTime * i;
                tPoint.PlayForward();
                tPoint.ResetToBeginning();
            }
            if (IsAni && i == CreateCount - 1)
            {
                tPoint.onFinished.Add(new EventDelegate());
                // Only the last point reports completion, so the callback runs once the whole line
                // is shown.
                EventDelegate.Set(tPoint.onFinished, OnAniOver);
            }
        }
        // With no points to animate, the callback is still run straight away so the caller is not
        // left waiting.
        if (IsAni && CreateCount == 0)
        {
            OnAniOver();
        }
    }

    private void OnAniOver()
    {
        if (m_Callback != null)
        {
            m_Callback(null);
        }
    }

    private void GetCreateCount(Vector3 StartPos, Vector3 EndPos, out Vector3 StartPoint, out int CreateCount, out float PointSpace)
    {
        float Distance = (EndPos - StartPos).magnitude;
        Vector3 NormalVector = (EndPos - StartPos) / Distance;
        // Paths shorter than both margins get no points.
        if (Distance < 2 * m_AroundDistance)
        {
            StartPoint = Vector3.zero;
            CreateCount = 0;
            PointSpace = 0;
            return;
        }
        else
        {
            StartPoint = NormalVector * m_AroundDistance + StartPos;
            CreateCount = (int)((Distance - 2 * m_AroundDistance) / m_PointSpace);
            // The count is truncated, then the spacing is stretched to fill the gap exactly:
            // distance 10, margin 1, space 3 gives count 2 and spacing 4.
            PointSpace = (Distance - 2 * m_AroundDistance) / CreateCount;
        }
    }

    private TweenColor GetNewPoint(int ID, int Index)
    {
        TweenColor tPoint = (Instantiate(m_PointPrefab.gameObject) as GameObject).GetComponent<TweenColor>();
        OtherTool.FixTransformParent(transform, tPoint.transform);
        tPoint.gameObject.name = ID + "_" + Index;
        return tPoint;
    }
}
