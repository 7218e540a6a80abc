/*
 * Drives AI opponent cars. Offline cars tick in Update and networked cars in FixedUpdate. Each
 * tick tests path nodes, then steers either around obstacles with side raycasts or toward a random
 * per-car offset around the next path node. It also toggles drift braking and random nitro before
 * the base car update runs. Cars far from the main player become "out": they are hidden, turned
 * into triggers and mostly updated only every few frames, with a random frame phase per car to
 * spread the work. InitCar sets the refresh intervals these modulo checks divide by, and game
 * events set the main player, lift the speed cap and hide the car at game end.
 */
using System;
using System.Collections.Generic;
using AnimationOrTween;
using static GameEvent;
using UnityEngine;

/// <summary>
/// Current steering target: a smoothed signed angle in degrees (positive to the right, see
/// GetAngle) and the side chosen to avoid an obstacle.
/// </summary>
public class StructAIDiscreet {
    public EAIDiscreetDirector mDirector;
    public float mAngle;
}
public class GameCarAI : GameCarOverTake {
    /// <summary>
    /// Length of the four inner avoidance rays; the outer pair use 80% of it.
    /// </summary>
    public float mRayOtherDistance;
    protected GameCarPlayer m_MainPlayer;

    /// <summary>
    /// Compared against a squared distance in UpdateDistanceShow, so it is a squared threshold.
    /// </summary>
    public float mCheckDistance;
    private int mRefreshPathFactor;
    private int mRefreshDistanceOurFactor;

    /// <summary>
    /// Frame phase within mRefreshAICantrolFreame at which an out car gets its UpdateCar.
    /// </summary>
    private int mRefreshAIControlFactor;
    private int mRefreshAICantrolFreame;
    /// <summary>
    /// Frame phase within mAIControlRaycastFactor at which an out car still raycasts.
    /// </summary>
    private int mRefreshAIRaycastFactor;

    private float mMinExterSpeedFactor;
    private float mMaxExterSpeedFactor;
    private float mOriginAccelerationFactor;
    private bool mIsStartRandomExterSpeed;
    private float mRandomExterSpeedTime;

    private bool mIsOut;
    private bool IsNextDebugInfo;
    /// <summary>
    /// Per-car target offset in the next node's local space; each axis is at most 13 in magnitude,
    /// so AI cars do not all aim at the node centre.
    /// </summary>
    private Vector3 m_OffectPos;
    private float m_OffectRadius = 13.0f;
    private StructAIDiscreet m_AIDiscreet = new StructAIDiscreet();
    public float mAIControlSpeedFactor = 100.0f;
    private int mAIControlRaycastFactor = 2;
    /// <summary>
    /// Ray origins in order: left, centre-left, centre-right, right, then an optional outer left
    /// and outer right; at least four are indexed directly.
    /// </summary>
    public List<Transform> mRayPoint = new List<Transform>();
    private int mRaycastMask;

    protected override void Awake() {
        base.Awake();
        float randomAngle = UnityEngine.Random.Range(0.0f, Mathf.PI * 2.0f);
        // Sine and cosine of one angle, each scaled by its own random length, so the offset fills
        // a region up to radius 13 rather than a ring.
        m_OffectPos = new Vector3(Mathf.Sin(randomAngle) * UnityEngine.Random.Range(0.0f, m_OffectRadius), 0, Mathf.Cos(randomAngle) * UnityEngine.Random.Range(0.0f, m_OffectRadius));
        mRefreshPathFactor = UnityEngine.Random.Range(0, 2);
        InitRayPoint();
        m_CarType = ECarType.AI;
    }


    protected override void OnEnable() {
        base.OnEnable();
        RegistListen(FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnListenSwitchCar);
        RegistListen(FightingEvent.EVENT_FIGHT_GAME_START, OnListenStartGame);
        RegistListen(FightingEvent.EVENT_FIGHT_GAME_END, OnListenGameEnd);
    }
    protected override void OnDisable() {
        base.OnDisable();
        UnRegistListen(FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnListenSwitchCar);
        UnRegistListen(FightingEvent.EVENT_FIGHT_GAME_START, OnListenStartGame);
        UnRegistListen(FightingEvent.EVENT_FIGHT_GAME_END, OnListenGameEnd);
    }

    object OnListenSwitchCar(object pSender) {
        m_MainPlayer = (GameCarPlayer)pSender;
        // Selecting a main character caps AI speed at 220 until game start replaces the cap with
        // −1.
        mLimitSpeed = 220.0f;
        return null;
    }

    protected virtual object OnListenStartGame(object pSender) {
        mLimitSpeed = -1;
        SetIsEnableThrottle(true);
        mIsStartGame = true;
        return null;
    }

    protected virtual object OnListenGameEnd(object pSender) {
        mCurrentGameObject.SetActive(false);
        return null;
    }

    public virtual void InitCar(GameCarPlayer TargetPlayer, uint ID, int StartPos, uint UserID, string UserName, int Number, DataCarInfo Info, uint LimitLap, float LimitTime, float LimitSpeed, bool IsCouldOverTake, EGameCarNetType IsActiveNet, float PropertyFactor) {
        InitPathNode();
        m_MainPlayer                = TargetPlayer;
        // The time limit is stretched by 9999 so AI cars are not stopped by the race timer.
        mCurrentLimitTimer = LimitTime + 9999.0f;
        mCurrentLimitLap = LimitLap;
        mParameter.InitWithConfig(ID, Info, PropertyFactor);

        mIsFullSpeed = false;
        mLimitSpeed = LimitSpeed;
        mCurrentRankNumber = Number;
        mIsControlByAI = true;
        InitWithPosID(StartPos, UserID, UserName);
        // Every throttled task gets a random phase within its interval, so out cars spread their
        // work over different frames.
        mRefreshAICantrolFreame = 4;
        mRefreshAIControlFactor = UnityEngine.Random.Range(0, mRefreshAICantrolFreame);
        FixHeightFactor = 4;
        FixHeightFrame = UnityEngine.Random.Range(0, FixHeightFactor);
        mRefreshDistanceOurFactor = UnityEngine.Random.Range(0, 5);
        mAIControlRaycastFactor = 4;
        mRefreshAIRaycastFactor = UnityEngine.Random.Range(0, mAIControlRaycastFactor);

        
        if(m_UIRank != null) {
            m_UIRank.transform.localPosition = Vector3.up * mParameter.m_Info.Height;
        }
        if (IsActiveNet != EGameCarNetType.None) {
            SetNetType(IsActiveNet);
            if (IsActiveNet == EGameCarNetType.MainCharacterRobot) {
                mIsControlByAI = true;
            } else {
                mIsControlByAI = false;
            }
            InitCarMesh(mParameter.m_Info.PrefabLow, string.Empty);

            OtherTool.SetLayer(gameObject, LayerMask.NameToLayer("NetPlayer"));
        } else {
            // Offline cars pick a random low-poly colour from the info's list.
            InitCarMesh(mParameter.m_Info.PrefabLow, mParameter.m_Info.Colour_Low_ID[UnityEngine.Random.Range(0, mParameter.m_Info.Colour_Low_ID.Length)]);
        }
    }

    public void SetIsStartRandomExterSpeed(bool IsStart, float RandomTime, float MinValue, float MaxValue) {
        mIsStartRandomExterSpeed = IsStart;
        mMinExterSpeedFactor = MinValue;
        mMaxExterSpeedFactor = MaxValue;
        mRandomExterSpeedTime = RandomTime;
        // The acceleration factor at start is kept so each re-roll is computed from it, not from
        // the last rolled value.
        mOriginAccelerationFactor = mParameter.mAccelerationFactor;
        if (mIsStartRandomExterSpeed) {
            Invoke("UpdateRandomExterSpeed", mRandomExterSpeedTime);
        }
    }
    private void UpdateRandomExterSpeed() {
        mExterSpeedFactor = UnityEngine.Random.Range(mMinExterSpeedFactor, mMaxExterSpeedFactor);
        // factor = a² / (4 × maxSpeed(a, original factor) × extra), so a larger rolled extra
        // factor gives a smaller acceleration factor. InitParameter then rebuilds the derived
        // values.
        mParameter.mAccelerationFactor = mParameter.GetAcceleration() * mParameter.GetAcceleration() / (4 * mParameter.GetMaxSpeedWithCalculate(mParameter.mAcceleration, mOriginAccelerationFactor) * mExterSpeedFactor);
        mParameter.InitParameter();

        // Re-schedules itself through Invoke, so the re-roll repeats every RandomTime seconds
        // while the flag stays set.
        if (mIsStartRandomExterSpeed) {
            Invoke("UpdateRandomExterSpeed", mRandomExterSpeedTime);
        }
    }

    public override void SetGameOver(bool IsFinish) {
        // Repeated calls after the first do nothing.
        if (m_IsOver) {
            return;
        }
        if (GetIsNetEnable() && mCarNetType == EGameCarNetType.MainCharacterRobot) {
            zenvodor.protocol.c2ss.ReqCalcPvpResult v_Request = new zenvodor.protocol.c2ss.ReqCalcPvpResult();
            v_Request.char_idx = mUserID;
            SendEvent(WebEvent.kMSGIDX_CALC_PVP_RESULT, v_Request);
        }
        SetIsOver(true);
    }
    protected override void Update() {
        // Below timescale 0.05, or when stopped or destroyed, no AI runs.
        if (Time.timeScale < 0.05f || m_IsStop || m_IsDestroy) {
            return;
        }
        base.Update();

        if (GetIsNetEnable() == false) {
            UpdateDistanceShow();
            // Near cars update every frame. Out cars update only on their phase frame, every
            // mRefreshAICantrolFreame frames (4 after InitCar).
            if (!mIsOut || Time.frameCount % mRefreshAICantrolFreame == mRefreshAIControlFactor) {
                UpdateCar(Time.deltaTime);
            }
        }
    }

    protected override void ApplyNo2() {
        if (mNo2Effect == null) {
            return;
        }
        if (!mIsOut && GetIsRunNo2()) {
            mNo2Effect.ShowNo2Effect(m_No2RunningList.Count);
        } else {
            mNo2Effect.StopNo2Effect();
        }
    }

    private void FixedUpdate() {
        if (Time.timeScale < 0.05f || m_IsStop || m_IsDestroy) {
            return;
        }
        if (GetIsNetEnable()) {
            UpdateDistanceShow();
            // Networked cars tick at the fixed step, so their movement stays in step with physics.
            UpdateCar(Time.fixedDeltaTime);
        }
    }

    protected virtual void UpdateDistanceShow() {
        // Runs once every 5 frames, on this car's own phase.
        if (Time.frameCount % 5 != mRefreshDistanceOurFactor) {
            return;
        }
        float DistanceSqr = (mCurrentTransform.position - m_MainPlayer.transform.position).sqrMagnitude;
        // Hysteresis: a car goes out beyond 1.3 × mCheckDistance but comes back only below
        // mCheckDistance. Example: 10000 (100 units) means out past about 114 units and back in
        // under 100, so cars at the edge do not flicker.
        if (DistanceSqr > mCheckDistance * 1.3f && mIsOut == false) {
            mIsOut = true;
            mMeshTrigger.isTrigger = true;
            m_UIRank.gameObject.SetActive(false);
            for (int TempIndex = 0; TempIndex < m_CarRender.Length; TempIndex ++) {
                m_CarRender[TempIndex].enabled = false;
            }
        } else if (DistanceSqr < mCheckDistance && mIsOut == true){
            mIsOut = false;
            mMeshTrigger.isTrigger = false;
            m_UIRank.gameObject.SetActive(true);
            for (int TempIndex = 0; TempIndex < m_CarRender.Length; TempIndex ++) {
                m_CarRender[TempIndex].enabled = true;
            }
        }
    }
    protected override void FixCarHeight() {
        // Out cars correct their height only on their phase frame.
        if (!mIsOut || Time.frameCount % FixHeightFactor == FixHeightFrame) {
            base.FixCarHeight();
        }
    }
    protected override void UpdateCar(float DeltaTime) {
        // Path nodes are refreshed first so steering and the base update use the current segment.
        TestPathNode();
        if (!GetIsNetEnable() || GetIsRobotEnable()) {
            AIControl(DeltaTime);
        }
        
        base.UpdateCar(DeltaTime);
        if (!mIsOut) {
            CheckIsOverTakedPlayer();
        }

        // Debug info is one-shot: the flag is cleared before printing.
        if (IsDebugInfo) {
            IsDebugInfo = false;
            DebugCarInfo(DeltaTime);
        }
        
        if (GetIsNetEnable()) {
            // Robots push their state to the network; other net cars apply incoming control.
            if (GetIsRobotEnable()) {
                UpdateNetValue(DeltaTime);
            } else {
                NetControl(DeltaTime);
            }
        }
    }
    protected override float GetNormalRotateDecay() {
        return mIsOut ? 13.0f : base.GetNormalRotateDecay();
    }
    public override float GetSpeedDecayWithHP() {
        // Full HP gives 1 and zero HP gives 1 − mHPSpeedFactor. Out cars get a further 0.9.
        // Example: half HP with a factor of 0.4 gives 1 − 0.5 × 0.4 = 0.8, or 0.72 when out.
        return (1.0f - (1.0f - mHP / mParameter.GetMaxHP()) * mHPSpeedFactor) * (mIsOut ? 0.9f : 1.0f);
    }

    private void AIControl(float DeltaTime) {
        if (mIsControlByAI) {
            // Near cars raycast every frame; out cars only on their raycast phase and steer
            // straight for the path target otherwise.
            if (mIsOut == false || Time.frameCount % mAIControlRaycastFactor == mRefreshAIRaycastFactor) {
                CheckRaycastSaid();
            } else {
                Vector3 TargetDistance = Vector3.zero;
                if (mPathManager != null) {
                    TargetDistance = m_NextPathNode.transform.TransformPoint(m_OffectPos) - m_CurrentTransform.position;
                }
                m_AIDiscreet.mAngle = Mathf.Lerp(m_AIDiscreet.mAngle, GetAngle(transform.forward, TargetDistance), Time.deltaTime * 5);
                m_AIDiscreet.mDirector = EAIDiscreetDirector.None;
            }
            // Wheel angle = speed / 150 × angle / 7, or / 2 when out. Example: speed 150 and angle
            // 14° give 2 near, or 7 when out.
            SetWheelAngle(mCurrenMoveSpeed / 150.0f * m_AIDiscreet.mAngle / (mIsOut ? 2.0f : 7.0f));
            // A steering angle over 20° brakes into a drift when CheckIsDrift allows it.
            if (Mathf.Abs(m_AIDiscreet.mAngle) > 20.0f && CheckIsDrift()) {
                StartBreak();
            } else {
                EndBreak();
            }

            // Every third frame there is a 300/10000 = 3% roll for nitro, only with throttle on
            // and neither drifting nor mIsSpace.
            if (Time.frameCount % 3 == 0 && mIsEnableThrottle && !mIsDrift && !mIsSpace && UnityEngine.Random.Range(0, 10000) < 300) {
                StartNo2();
            }
        } else if (mIsControlRotateByAI) {
            CheckRaycastSaid();
            SetWheelAngle(mCurrenMoveSpeed / 150.0f * m_AIDiscreet.mAngle / 7.0f);
        }
    }

    private float GetAngle(Vector3 One, Vector3 Other) {
        // The sign comes from the Y of the cross product. In Unity's left-handed axes, a positive
        // Y means Other lies to the right, so the result is −180 to 180 degrees with right
        // positive.
        return Vector3.Cross(One, Other).y > 0.0f ? Vector3.Angle(One, Other) : -Vector3.Angle(One, Other);
    }

    private void InitRayPoint() {
        mRaycastMask = (1 << LayerMask.NameToLayer("Npc")) | (1 << LayerMask.NameToLayer("Enemy")) | (1 << LayerMask.NameToLayer("Player"));
    }

    /// <summary>
    /// On a miss the returned hit has a null collider; callers test only that.
    /// </summary>
    private RaycastHit RaycastWithRayPoint(Transform Target, float Distance) {
        RaycastHit Temp;
        if (Physics.Raycast(Target.position, Target.forward, out Temp, Distance, mRaycastMask)) {
        }
        return Temp;
    }

    public void CheckRaycastSaid() {
        RaycastHit CenterLeft   = RaycastWithRayPoint(mRayPoint[1], mRayOtherDistance);
        RaycastHit CenterRight  = RaycastWithRayPoint(mRayPoint[2], mRayOtherDistance);
        
        // When both centre rays are clear, the car eases toward its offset point at the next node,
        // at rate 5 per second.
        if (CenterLeft.collider == null && CenterRight.collider == null) {
            Vector3 TargetDistance = Vector3.zero;
            if (mPathManager != null) {
                TargetDistance = m_NextPathNode.transform.TransformPoint(m_OffectPos) - m_CurrentTransform.position;
            }
            m_AIDiscreet.mAngle = Mathf.Lerp(m_AIDiscreet.mAngle, GetAngle(transform.forward, TargetDistance), Time.deltaTime * 5);
            m_AIDiscreet.mDirector = EAIDiscreetDirector.None;
            return;
        }

        RaycastHit Left = RaycastWithRayPoint(mRayPoint[0], mRayOtherDistance );
        // A blocked centre ray sends the car to the first clear side in the order left, right,
        // outer left, outer right. Inner sides ease toward ±19° and outer sides toward ±25°.
        if (Left.collider == null) {
            m_AIDiscreet.mAngle = Mathf.Lerp(m_AIDiscreet.mAngle, -19.0f, Time.deltaTime * 3);
            m_AIDiscreet.mDirector = EAIDiscreetDirector.Left;
            return;
        }
        RaycastHit Right = RaycastWithRayPoint(mRayPoint[3], mRayOtherDistance);
        if (Right.collider == null) {
            m_AIDiscreet.mAngle = Mathf.Lerp(m_AIDiscreet.mAngle, 19.0f, Time.deltaTime * 3);
            m_AIDiscreet.mDirector = EAIDiscreetDirector.Right;
            return;
        }
        if (mRayPoint.Count > 4) {
            RaycastHit OutLeft = RaycastWithRayPoint(mRayPoint[4], mRayOtherDistance * 0.8f);
            if (OutLeft.collider == null) {
                m_AIDiscreet.mAngle = Mathf.Lerp(m_AIDiscreet.mAngle, -25.0f, Time.deltaTime * 3);
                m_AIDiscreet.mDirector = EAIDiscreetDirector.Left;
                return;
            }
        }
        if (mRayPoint.Count > 5) {
            RaycastHit OutRight = RaycastWithRayPoint(mRayPoint[5], mRayOtherDistance * 0.8f);
            if (OutRight.collider == null) {
                m_AIDiscreet.mAngle = Mathf.Lerp(m_AIDiscreet.mAngle, 25.0f, Time.deltaTime * 3);
                m_AIDiscreet.mDirector = EAIDiscreetDirector.Right;
                return;
            }
        }
        // With every ray blocked, the car falls back to the path target. With no path manager the
        // target vector is zero, and the angle eases toward 0.
        Vector3 TempDistance = Vector3.zero;
        if (mPathManager != null) {
            TempDistance = m_NextPathNode.transform.TransformPoint(m_OffectPos) - m_CurrentTransform.position;
        }
        m_AIDiscreet.mAngle = Mathf.Lerp(m_AIDiscreet.mAngle, GetAngle(transform.forward, TempDistance), Time.deltaTime * 5);
        m_AIDiscreet.mDirector = EAIDiscreetDirector.None;
    }

    protected virtual void CheckIsOverTakedPlayer() {
        // When the player's close node is a child of this car's close node, the player's
        // RetainEqual is called.
        if (m_ClosePathNode.IsChild(m_MainPlayer.m_ClosePathNode)) {
            m_MainPlayer.RetainEqual();
        }
        // The overtaken effect plays only when the player allows it for this speed, this car is at
        // least as fast, and the player's IsAhead check on this car passes.
        if (m_MainPlayer.GetIsPlayOverTakeEffect(mCurrenMoveSpeed, this) && GetMoveSpeed() >= m_MainPlayer.GetMoveSpeed() && m_MainPlayer.IsAhead(this)) {
            m_MainPlayer.SetOverTakedEffect(true, this, mCurrentTransform.position, mCurrenMoveSpeed);
        }
    }
    protected override void OnDrawGizmos() {
        Gizmos.color = Color.green;
        Gizmos.DrawLine(transform.position, m_NextPathNode.transform.position);
        Gizmos.DrawWireSphere(m_NextPathNode.transform.position, m_OffectRadius);
        Gizmos.color = Color.blue;
        Gizmos.DrawLine(transform.position, m_ClosePathNode.transform.position);
        Gizmos.DrawWireSphere(m_ClosePathNode.transform.position, m_OffectRadius);
        if (mRayPoint.Count <= 0) {
            return;
        }

        Gizmos.color = Color.blue;
        for (int RayIndex = 0; RayIndex < mRayPoint.Count - 2; RayIndex ++) {
            Gizmos.DrawLine(mRayPoint[RayIndex].position, mRayPoint[RayIndex].position + mRayPoint[RayIndex].forward * mRayOtherDistance);
        }
        // The last two rays are drawn at 80% length, matching the outer rays cast in
        // CheckRaycastSaid.
        for (int RayIndex = mRayPoint.Count - 2; RayIndex < mRayPoint.Count; RayIndex ++) {
            Gizmos.DrawLine(mRayPoint[RayIndex].position, mRayPoint[RayIndex].position + mRayPoint[RayIndex].forward * mRayOtherDistance * 0.8f);
        }
    }
}
