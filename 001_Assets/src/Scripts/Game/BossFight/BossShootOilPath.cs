/*
 * Spawns oil drums at random intervals along one of several authored waypoint paths, each a
 * PathSaveNode holding transforms plus a travel time. SetRefresh turns spawning on and sets the
 * interval. Update then takes a drum from GamePropsManager and starts it on a randomly chosen
 * path. In the editor, ticking IsInit rebuilds the paths from the child hierarchy, and
 * OnDrawGizmos draws them with iTween. HideOil deactivates a drum and moves it from the in-use
 * list to the free list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PathSaveNode
{
    public List<Transform> Path = new List<Transform>();
    public float ActionTime = 1f;
}


public class BossShootOilPath : MonoBehaviour
{
    public bool IsInit = false;
    public List<PathSaveNode> m_Path = new List<PathSaveNode>();
    public GamePropsOilDrum mPrefab;

    float mNextRefreshTime = 0;
    float mRefreshTime = 1.0f;
    float mNextLightTime = 2.0f;

    bool mIsRefresh = false;

    List<GamePropsOilDrum> m_UseOilList = new List<GamePropsOilDrum>();
    List<GamePropsOilDrum> m_FreeOilList = new List<GamePropsOilDrum>();

    void Awake()
    {
    }

    public void SetRefresh(bool IsRefresh, float RefreshTime)
    {
        mIsRefresh = IsRefresh;
        mRefreshTime = RefreshTime;

        // The first spawn lands between a fifth of RefreshTime and the full RefreshTime from now;
        // later spawns in Update use a tenth instead.
        mNextRefreshTime = UnityEngine.Random.Range(mRefreshTime/5, mRefreshTime) + Time.time;
        mNextLightTime = mNextRefreshTime - 2.0f;
    }

    void OnDisable()
    {
        // Walks backwards because HideOil removes entries from m_UseOilList.
        for (int Index = m_UseOilList.Count - 1; Index >= 0; Index--)
        {
            HideOil(m_UseOilList[Index]);
        }
    }

	// Update is called once per frame
    void Update()
    {
        if (mIsRefresh == false) { return; }

        if (Time.time >= mNextRefreshTime)
        {
            // Picks path 0..5 because the upper bound is excluded, so m_Path must hold at least
            // six entries.
            int NewRefreshIndex = UnityEngine.Random.Range(0, 6);

            mNextRefreshTime = UnityEngine.Random.Range(mRefreshTime / 10, mRefreshTime) + Time.time;
            mNextLightTime = mNextRefreshTime - 2.0f;

            GamePropsOilDrum ProsOil = GamePropsManager.Singleton().GetNewProps(mPrefab) as GamePropsOilDrum;
            if (ProsOil == null) { return; }

            ProsOil.InitWithCenterPathIndex(NewRefreshIndex, GetPathWithIndex(NewRefreshIndex).Path, GetPathWithIndex(NewRefreshIndex).ActionTime);
        }
    }

    public PathSaveNode GetPathWithIndex(int Index)
    {
        return m_Path[Index];
    }

    void InitPath()
    {
        m_Path.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            m_Path.Add(new PathSaveNode());
            // Centre paths get shorter times: with 6 children, child 0 gets |0−3|×0.1+0.95 = 1.25
            // and child 3 gets 0.95.
            m_Path[m_Path.Count - 1].ActionTime = Mathf.Abs(i - transform.childCount / 2f) * 0.1f + 0.95f;

            for (int j = 0; j < transform.GetChild(i).childCount; j++)
            {
                m_Path[m_Path.Count - 1].Path.Add(transform.GetChild(i).GetChild(j));
            }
        }
    }

    public void OnDrawGizmos()
    {
        if (IsInit)
        {
            IsInit = false;
            InitPath();
        }

        for (int Index = 0; Index < m_Path.Count; Index++)
        {
            if (m_Path[Index] != null && m_Path[Index].Path.Count > 1)
            {
                iTween.DrawPath(m_Path[Index].Path.ToArray());
            }
        }
    }

    public void HideOil(GamePropsOilDrum Target)
    {
        Target.gameObject.SetActive(false);
        if (!m_FreeOilList.Contains(Target))
        {
            m_FreeOilList.Add(Target);
        }
        if (m_UseOilList.Contains(Target))
        {
            m_UseOilList.Remove(Target);
        }
    }
}
