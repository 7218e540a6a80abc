/*
 * Steers the car along a centre path when a GameSceneCenterPathManager exists and is initialised,
 * and uses the base wheel handling otherwise. Start decides which mode applies, and InitSupply
 * finds the nearest path node and measures the distance to the road side by raycast. Each
 * ApplyWheelAngle call then runs UpdateSupply, which turns wheel input into a new heading, limits
 * how far it may point away from the path, animates the wheels and advances the nearest node
 * index. A steer arrow object mirrors the wheel angle while it is active.
 */
using UnityEngine;

public class GameCarSupple : GameCarPlayerCollider
{
    private GameSceneCenterPathManager m_CenterPath;
    protected bool m_IsSuppleDrive = false;
    protected Game_Car_Steer_Arrow m_SteerArrow;
    public float mRotateFixFactor = 0;
    public int mCurrentClosetIndex;
    /// <summary>
    /// Keeps the path manager only if it is initialised. When the field is null, ApplyWheelAngle
    /// uses the base steering instead.
    /// </summary>
    public override void Start()
    {
        base.Start();
        m_CenterPath = GameSceneCenterPathManager.Singleton();
        if (m_CenterPath != null && !m_CenterPath.GetIsInit())
        {
            m_CenterPath = null;
        }
        else if (m_CenterPath != null)
        {
            InitSupply();
        }
    }
    /// <summary>
    /// The arrow is used without a null check here and in ApplyWheelAngle, so m_SteerArrow must be
    /// assigned before either runs.
    /// </summary>
    public void SetIsEnableSteerArrow(bool IsEnable)
    {
        m_SteerArrow.gameObject.SetActive(IsEnable);
    }
    public bool GetIsEnableSteerArrow()
    {
        return m_SteerArrow.gameObject.activeSelf;
    }
    protected override void ApplyWheelAngle(float DeltaTime)
    {
        if (m_SteerArrow.gameObject.activeSelf)
        {
            m_SteerArrow.SetWheelAngle(mRealWheelAngle);
        }
        if (m_CenterPath == null)
        {
            base.ApplyWheelAngle(DeltaTime);
        }
        else
        {
            UpdateSupply(DeltaTime);
        }
    }

    /// <summary>
    /// Casts a ray from the nearest node against the Collider layer, sideways and perpendicular to
    /// the path on the horizontal plane. The hit distance minus 8 becomes mMaxDistance, which
    /// UpdateSupply uses to narrow the angle limit near the side.
    /// </summary>
    public void InitSupply()
    {
        mCurrentClosetIndex = m_CenterPath.GetClosetNodeIndex(mCurrentTransform.position, 0, 0);
        mCurrentClosetNode = m_CenterPath.GetNodePosWithIndex(mCurrentClosetIndex);
        mNextClosetNode = m_CenterPath.GetNodePosWithIndex(mCurrentClosetIndex + 1);
        RaycastHit HitInfo;
        if (Physics.Raycast(mCurrentClosetNode, Vector3.Cross(Vector3.up, mNextClosetNode - mCurrentClosetNode), out HitInfo, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Collider")))
        {
            mMaxDistance = (HitInfo.point - mCurrentClosetNode).magnitude - 8;
        }
        else
        {
            m_IsSuppleDrive = false;
            Debug.LogError("Cant Raycast Said With Supply!!!");
        }
    }

    private float mMaxDistance;
    Vector3 mCurrentClosetNode;
    Vector3 mNextClosetNode;

    protected float mSupplyTime = 0;

    Vector3 m_CacheCenterDirector;
    public Vector3 GetCenterDirtector()
    {
        return m_CacheCenterDirector;
    }
    /// <summary>
    /// The signed lateral distance is the car's offset from the current node, projected on the
    /// segment's horizontal normal (-z, 0, x), and is positive when GetIsRight reports the right
    /// side. The turn from wheel input is scaled by decay and brake terms, then capped at speed
    /// divided by mRotateBreakFactor; for example, speed 200 with a factor of 10 allows at most 20
    /// per frame.
    /// </summary>
    private void UpdateSupply(float DeltaTime)
    {
        mCurrentClosetNode = m_CenterPath.GetNodePosWithIndex(mCurrentClosetIndex);
        mNextClosetNode = m_CenterPath.GetNodePosWithIndex(mCurrentClosetIndex + 1);
        m_CacheCenterDirector = mNextClosetNode - mCurrentClosetNode;
        Vector3 CenterDirectorNormal = new Vector3(-m_CacheCenterDirector.z, 0, m_CacheCenterDirector.x);



        Vector3 CenterDirector = m_CenterPath.GetNodePosWithIndex(mCurrentClosetIndex + 2) - mNextClosetNode;
   

        Vector3 CarVector = mCurrentTransform.position - mCurrentClosetNode;
        bool IsRight = GetIsRight(CarVector, m_CacheCenterDirector);
        float Distance = Mathf.Abs(Vector3.Dot(CenterDirectorNormal.normalized, CarVector));
        Distance = IsRight ? Distance : -Distance;
        float LinerFactor = mRotateSpeedFactor;
        float RotateDirector = LinerFactor * ((100f - mCurrentRotateDecay) / 100f) * mWheelAngle * DeltaTime;
        RotateDirector += Mathf.Clamp(RotateDirector * m_BreakTimeCount * mBreakRotateFactor,-mBreakRotateRange,mBreakRotateRange);

        float MaxRotateDirector = mCurrenMoveSpeed / mRotateBreakFactor;

        // Adds the part of mSubAddCarRotate that decayed this frame, so that extra rotation is
        // applied gradually as the value eases toward 0.
        float CacheSign = mSubAddCarRotate;
        mSubAddCarRotate = Mathf.Lerp(mSubAddCarRotate, 0, DeltaTime * mSubAddCarRotateFactor);
        float LastRotate = Mathf.Clamp(RotateDirector + CacheSign - mSubAddCarRotate, -MaxRotateDirector, MaxRotateDirector);

        TmpDebugRotateConfigSpeed = mCurrenMoveSpeed;
        TmpDebugRotateSpeedSpeed = mCurrentRotateSpeed;
        TmpDebugOriginDir = mCarMoveDirector;
        Vector3 CoreDirector = OtherTool.RotateVector3(mCarMoveDirector, LastRotate);
        TmpDebugTargetDir = mCarMoveDirector;
        bool NextIsRight = GetIsRight(CoreDirector, CenterDirector);
        float AngleLimit = 30;
        // With supple drive on, the limit shrinks as the car nears the side it is heading toward.
        // At a Distance/mMaxDistance ratio of 0.6 the limit is 30*(1-0.41)=17.7; below about 0.43
        // it stays at 30, and from about 0.98 it reaches -9.
        if (m_IsSuppleDrive)
        {
            if (NextIsRight && Distance >= 0)
            {
                AngleLimit = 30 * (1f - Mathf.Clamp(Distance / mMaxDistance * 2.35f - 1f, 0f, 1.3f));
            }
            else if (!NextIsRight && Distance <= 0)
            {
                AngleLimit = 30 * (1f + Mathf.Clamp(Distance / mMaxDistance * 2.35f + 1f, -1.3f, 0f));
            }
        }
        // mSupplyTime measures how long the car has been more than 35 units off the path, and
        // resets once it is back within that range.
        if (Mathf.Abs(Distance) > 35)
        {
            mSupplyTime += DeltaTime;
        }
        else
        {
            mSupplyTime = 0;
        }

        // Beyond the limit, the heading eases at rate 4*DeltaTime toward the segment rotated by
        // the limit, or toward the next segment rotated by the negative limit, instead of snapping
        // to it.
        if (Mathf.Abs(Vector3.Angle(new Vector3(CoreDirector.x, 0, CoreDirector.z), new Vector3(m_CacheCenterDirector.x, 0, m_CacheCenterDirector.z))) > AngleLimit)
        {
            CoreDirector = NextIsRight ? OtherTool.RotateVector3(m_CacheCenterDirector, AngleLimit) : OtherTool.RotateVector3(CenterDirector, -AngleLimit);
            CoreDirector.Normalize();
            mCarMoveDirector = Vector3.Lerp(mCarMoveDirector, CoreDirector, DeltaTime * 4);
        }
        else
        {
            mCarMoveDirector = CoreDirector;
        }
        // The front wheels show 1.5 times the wheel angle normally and -3 times it while drifting.
        if (!mIsDrift)
        {
            SetFrontWheelRotate(mRealWheelAngle * 1.5f);
        }
        else
        {
            SetFrontWheelRotate(-mRealWheelAngle * 3f);
        }
        SetWheelMove(mCurrenMoveSpeed);

        // Searches again for the nearest node, starting at the current index with a range of 10,
        // once the next node is closer than the current one by more than 100 in squared distance.
        if ((transform.position - mNextClosetNode).sqrMagnitude + 100 < (mCurrentClosetNode - transform.position).sqrMagnitude)
        {
            mCurrentClosetIndex = m_CenterPath.GetClosetNodeIndex(mCurrentTransform.position, mCurrentClosetIndex, 10);
        }
    }
    /// <summary>
    /// True when the y component of One cross Other is negative. UpdateSupply uses it both for the
    /// car's side of the path and for the heading's turn direction.
    /// </summary>
    bool GetIsRight(Vector3 One, Vector3 Other)
    {
        Vector3 Cross = Vector3.Cross(One, Other);
        return Cross.y < 0;
    }
    /// <summary>
    /// Draws a green sphere of radius 10 at the current node and a red one at the next node, each
    /// with a line to the car when its transform is set.
    /// </summary>
    protected override void OnDrawGizmos()
    {
        base.OnDrawGizmos();
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(mCurrentClosetNode, 10);
        if (mCurrentTransform != null)
            Gizmos.DrawLine(mCurrentClosetNode, mCurrentTransform.position);

        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(mNextClosetNode, 10);
        if (mCurrentTransform != null)
            Gizmos.DrawLine(mNextClosetNode, mCurrentTransform.position);
    }
}
