/*
 * Tracks each car's place along a chain of path nodes and plays overtake sound effects.
 * InitPathNode picks the nearest node and its successor, and TestPathNode moves that pair forward
 * when the next node is reached, raising a node-change event each time. Trigger colliders can also
 * redirect the next node. Distance comes from a DistanceCounter attached in Start and reset on a
 * lap change. For two cars judged level, IsAhead compares how far each has moved along the current
 * segment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 计算前后顺序
/// </summary>
public class GameCarPathNode : GameCarPhysical
{
    protected Transform m_CurrentTransform;
    bool m_IsEqual;

    public PathNode m_ClosePathNode;
    public PathNode m_NextPathNode;

    public float m_tempDistance;
    public float m_CloseDistance = 64;

    private DistanceCounter m_DistanceCounter;

    protected PathCrossManager mPathManager;

    /// <summary>
    /// 延时让相等
    /// </summary>
    public void RetainEqual()
    {
        // Cancelling first restarts the window, so an older pending ClearEqual cannot end it
        // early. The method is found by its name string, so a rename of ClearEqual must be matched
        // here.
        CancelInvoke("ClearEqual");

        m_IsEqual = true;
        Invoke("ClearEqual", GameCarBase.mOverTakedTimerMax);
    }

    void ClearEqual()
    {
        m_IsEqual = false;
    }

    /// <summary>
    /// 点乘缓存比较
    /// </summary>
    /// <param name="vCar"></param>
    /// <returns></returns>
    public bool IsAhead(GameCarPathNode vCar)
    {
        // Outside the window opened by RetainEqual the answer is always false.
        if (m_IsEqual)
        {
            //关键在计算方式上
            Vector3 MyvecticToCurrentNode = transform.position - m_ClosePathNode.transform.position;
            Vector3 TarvecticToCurrentNode = vCar.transform.position - m_ClosePathNode.transform.position;
            Vector3 CloseToNextDirection = m_NextPathNode.transform.position - m_ClosePathNode.transform.position;

            // Each car's offset from the close node is projected onto the unit direction toward
            // the next node. With that direction along x and offsets (3,0,1) for this car and
            // (5,0,-2) for the other, the projections are 3 and 5, so the other car is ahead.
            float MyProjection = Vector3.Dot(MyvecticToCurrentNode, CloseToNextDirection.normalized);
            float TarProjection = Vector3.Dot(TarvecticToCurrentNode, CloseToNextDirection.normalized);
            if (TarProjection > MyProjection)
            {
                // A true result also closes the window, so it is reported at most once per
                // RetainEqual call.
                m_IsEqual = false;
                return true;
            }
        }
        return false;
    }

    public PathNode GetClosePathNode()
    {
        return m_ClosePathNode;
    }

    public PathNode GetNextPathNode()
    {
        return m_NextPathNode;
    }

    public float GetDistance()
    {
        if (m_DistanceCounter == null)
        {
            Debug.LogError("Car Name:" + name + " DistanceCounter = null");
        }
        // The value is cached in m_tempDistance for GetAllDistance.
        m_tempDistance = m_DistanceCounter.GetDistance();
        return m_tempDistance;
    }

    public float GetAllDistance()
    {
        if (m_DistanceCounter == null || mPathManager == null)
        {
            Debug.LogError("Car Name:" + name + " DistanceCounter = null");
        }
        // Uses the value cached by the last GetDistance call, so call GetDistance first to get a
        // current total.
        return m_tempDistance + mPathManager.DistanceByLap(mCurrentLap);
    }

    void RestDistance()
    {
        m_DistanceCounter.RestDistance();
    }

    protected override void Awake()
    {
        base.Awake();
        m_CurrentTransform = transform;
        mPathManager = PathCrossManager.Singleton();
    }

    public override void Start()
    {
        // The counter exists only from Start on; GetDistance before that finds it null.
        m_DistanceCounter = GameObjectTool.GetAddComponent<DistanceCounter>(gameObject);
        base.Start();
    }

    public void InitPathNode()
    {
        if (mPathManager == null)
            return;

        m_ClosePathNode = mPathManager.GetCloseNode(transform);
        m_NextPathNode = mPathManager.GetNextSingleNode(m_ClosePathNode);
        NodeChange();
    }

    /// <summary>
    /// 重置重新计算距离
    /// </summary>
    public override void SetLapNumber(int LapValue)
    {
        base.SetLapNumber(LapValue);
        RestDistance();
    }

    /// <summary>
    /// 判定进入下个节点
    /// </summary>
    protected virtual bool TestPathNode()
    {
        // Advances at most one node per call.
        if (GetIsClosePathNode())
        {
            //前一个贴着后节点
            m_ClosePathNode = m_NextPathNode;
            m_NextPathNode = mPathManager.GetNextSingleNode(m_ClosePathNode);
            NodeChange();
            return true;
        }
        return false;
    }

    protected void NodeChange()
    {
        SendEvent(GameEvent.SceneEvent.EVENT_SCENE_CAR_NODE_CHANGE, this.gameObject);
    }

    protected bool GetIsClosePathNode()
    {
        if (mPathManager == null)
            return false;

        //通过距离判断--judge
        return (m_NextPathNode.transform.position - m_CurrentTransform.position).sqrMagnitude <
            (m_ClosePathNode.transform.position - m_CurrentTransform.position).sqrMagnitude - 1 ||
                 (m_NextPathNode.transform.position - m_CurrentTransform.position).sqrMagnitude < m_CloseDistance * m_CloseDistance;
    }

    void OnTriggerEnter(Collider other)
    {
        PathCrossCollider mPahtCollider = other.gameObject.GetComponent<PathCrossCollider>();
        if (mPahtCollider != null)
        {
            // Only the next node is replaced, with no node-change event; the close node stays
            // until TestPathNode advances.
            m_NextPathNode = mPahtCollider.m_NextPathNode;
        }
    }
    /// <summary>
    /// 不同种类UI避免重复
    /// </summary>
    List<object> mCachePlayAudioList = new List<object>();

    public bool GetIsPlayOverTakeEffect(float TargetSpeed, object Target)
    {
        // Needs a speed difference above 10 and no effect played for this target in the last two
        // seconds.
        if (Mathf.Abs(mCurrenMoveSpeed - TargetSpeed) > 10 && !mCachePlayAudioList.Contains(Target))
        {
            return true;
        }
        return false;
    }

    public void SetOverTakedEffect(bool IsOverTaked, object Target, Vector3 TargetPos, float TargetSpeed)
    {
        // Volume falls with squared distance from 1 at 30 units: at 60 units it is 900 / 3600 =
        // 0.25, and from about 67 units it clamps to 0.2. A distance of zero divides to infinity
        // and clamps to 1.
        float Volume = Mathf.Clamp(30*30 / (TargetPos - m_CurrentTransform.position).sqrMagnitude,0.2f,1);
        // The target is recorded before the volume check, so even a silent effect blocks repeats
        // for two seconds.
        mCachePlayAudioList.Add(Target);
        StartCoroutine(WaitRemoveTarget(Target));
        // Only volumes clamped to the 0.2 floor fall below 0.21, so distant passes play nothing.
        if (Volume < 0.21f)
        {
            return;
        }

        // A speed difference of 60 gives 60 / 150 + 0.5 = 0.9, kept within 0.5 to 1.8.
        float Pitch = Mathf.Clamp((Mathf.Abs(TargetSpeed - mCurrenMoveSpeed)) / 150 + 0.5f,0.5f,1.8f);

        SoundManager.Singleton().m_SoundEffect.Play("GameOverTaked",Volume *  SoundManager.Singleton().m_SoundEffect.GetVolume(),Pitch);

        if (IsOverTaked)
        {
            // Only passes marked as overtaking this car raise the event, which carries Volume ×
            // Pitch.
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_MAINCHARACTER_OVERTAKED, Volume * Pitch);
        }
    }

    IEnumerator WaitRemoveTarget(object Target)
    {
        yield return new WaitForSeconds(2.0f);
        mCachePlayAudioList.Remove(Target);
    }
}
