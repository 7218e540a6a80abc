/*
 * Drives a non-player pursuit car around a looped list of centre-path points. InitCar stores the
 * path, the player and the limits, then scans the whole path for the nearest point. Each frame,
 * UpdateCar steers toward the point three indices ahead in the travel direction and moves at the
 * current speed limit. Once the next point is clearly nearer than the current one, it re-searches
 * only a short window of points. Three fight events change the limit: a character switch sets a
 * fixed cap, game start ties it to the player's HP each frame, and game end deactivates the car.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCarPursueNPC : GameCarNPCCollider
{
    public float mCheckDistance;
    Transform mMainCharacter;
    /// <summary>
    /// When true the car walks the path with decreasing indices; InitCar sets it to true.
    /// </summary>
    bool mIsRevertPath = false;
    protected GameCarPlayer m_MainPlayer;
    protected GameCarPursue m_Father;

    GameSceneCenterPathManager m_PathManager;
    List<Vector3> mCenterPath;
    /// <summary>
    /// Set by the game-start event and cleared by a character switch; while true, UpdateCar
    /// recomputes mLimitSpeed every frame.
    /// </summary>
    bool IsDynimicLimitSpeed = false;
    int mRefreshCount;

    protected override void Awake()
    {
        base.Awake();
        m_CarType = ECarType.NPC;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Each registration here is undone in OnDisable, so a disabled car reacts to none of these
        // events.
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnListenSwitchCar);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnListenStartGame);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_END, OnListenGameEnd);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnListenSwitchCar);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnListenStartGame);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_END, OnListenGameEnd);
    }

    object OnListenSwitchCar(object pSender)
    {
        // The sender must be a GameCarPlayer, or the cast throws; the fixed 220 cap holds until
        // the next game-start event re-enables dynamic limiting.
        m_MainPlayer = (GameCarPlayer)pSender;
        mMainCharacter = m_MainPlayer.transform;
        mLimitSpeed = 220;
        IsDynimicLimitSpeed = false;

        return null;
    }

    object OnListenStartGame(object pSender)
    {
        mLimitSpeed = mParameter.GetMaxSpeed();
        IsDynimicLimitSpeed = true;

        return null;
    }

    object OnListenGameEnd(object pSender)
    {
        mCurrentGameObject.SetActive(false);
        return null;
    }

    public void InitCar(GameCarPlayer TargetPlayer, List<Vector3> CenterPath, bool IsRevertPath, Transform Player, int LimitSpeed, uint ID, DataCarInfo Info, uint LimitLap, float LimitTime, bool FullSpeed)
    {
        // Path and node state must be set before UpdateCloseNode runs below, because its default
        // call scans every point of mCenterPath to pick the starting index.
        InitPathNode();

        mMainCharacter = Player;
        mLimitSpeed = LimitSpeed;
        m_MainPlayer = TargetPlayer;
        mCurrentLimitTimer = LimitTime + 9999.0f;
        mCurrentLimitLap = LimitLap;
        mIsFullSpeed = false;
        mIsRevertPath = true;
        mParameter.InitWithConfig(ID, Info, 1.0f);
        InitCarMesh(mParameter.m_Info.PrefabLow, string.Empty);
        SetActiveDestroy();

        mCenterPath = CenterPath;
        m_PathManager = GameSceneCenterPathManager.Singleton();
        UpdateCloseNode();
        // FixHeightFrame chooses one of the four phases of Time.frameCount % 4 that Update tests,
        // so cars created together do that check on different frames.
        FixHeightFrame = Random.Range(0, 4);
        FixOutPosFactor = Random.Range(0, 3);
        FixHeightFactor = 4;
    }

    public override void Start()
    {
        base.Start();
        LastPos = mCurrentTransform.position;
    }

    void UpdateDistance()
    {
        float pValue = (mCurrentTransform.position - mMainCharacter.position).sqrMagnitude;

        if (!m_IsDestroy && pValue > mCheckDistance * 1.3f && !mIsOut)
        {
        }
    }

    bool mIsOut = false;

    protected override void Update()
    {
        // Near-zero time scale (a pause) or a stopped car skips path tracking and movement
        // entirely.
        if (Time.timeScale < 0.05f || m_IsStop)
            return;

        if (Time.frameCount % 4 == FixHeightFrame)
        {
            UpdateDistance();
        }

        TestPathNode();
        UpdateCar(Time.deltaTime);
        base.Update();
    }


    Vector3 Pos;
    Vector3 mCurrentCloseNode;
    Vector3 mNextCloseNode;
    int mCurrentCloseIndex;
    protected override void UpdateCar(float DeltaTime)
    {
        if (IsDynimicLimitSpeed)
        {
            // Speed scales with the player's HP-based decay, so this car slows when the player is
            // damaged.
            mLimitSpeed = m_MainPlayer.GetSpeedDecayWithHP() * mParameter.GetMaxSpeed();
        }

        // Steering aims at the point three ahead; e.g. with 10 points, reverse travel and current
        // index 1, 1 - 3 = -2 wraps to point 8.
        float pAngle = OtherTool.GetAngle(OtherTool.ConvertVector3To2(transform.forward), OtherTool.ConvertVector3To2(GetPointWihtIndex(mIsRevertPath ? (mCurrentCloseIndex - 3) : (mCurrentCloseIndex + 3)) - m_CurrentTransform.position));
        SetWheelAngle(pAngle);

        if (GetIsRefreshPath())
        {
            UpdateCloseNode(3);
        }

        // Speed jumps straight to the limit each frame, with no acceleration step in this class.
        mCurrenMoveSpeed = mLimitSpeed;

        mRealWheelAngle = mWheelAngle;
        // Turn rate is proportional to the wheel angle, damped by 0.9 and scaled by a fixed 0.033
        // step rather than by DeltaTime.
        mCurrentRotateSpeed = mRotateSpeedFactor * mRealWheelAngle * 0.9f * (0.033f);
        mCarMoveDirector = OtherTool.RotateVector3(mCarMoveDirector, mCurrentRotateSpeed);
        SetWheelMove(mCurrenMoveSpeed);

        ApplyPosition();
    }

    protected override void OnDrawGizmos()
    {
        // The editor lines show the nearest node and the steering target used in UpdateCar.
        Gizmos.DrawLine(transform.position, mCurrentCloseNode);
        Gizmos.DrawLine(transform.position, GetPointWihtIndex(mIsRevertPath ? (mCurrentCloseIndex - 3) : (mCurrentCloseIndex + 3)));
    }

    Vector3 GetPointWihtIndex(int Index)
    {
        return mCenterPath[GetIndex(Index)];
    }

    /// <summary>
    /// Finds the nearest path point by squared distance inside a window that starts at the current
    /// index and runs SearchRect points in the travel direction. SearchRect 0 means the whole path.
    /// Updates the current and next nodes. The path must be non-empty.
    /// </summary>
    public void UpdateCloseNode(int SearchRect = 0)
    {
        float pMin = 999999.0f;
        if (SearchRect == 0)
        {
            SearchRect = mCenterPath.Count;
        }
        // The loop covers SearchRect + 1 indices; e.g. reverse travel, index 1, SearchRect 3, 10
        // points visits 8, 9, 0, 1 after wrapping.
        int pLeft = mIsRevertPath ? (mCurrentCloseIndex - SearchRect) : (mCurrentCloseIndex);
        int pRight = mIsRevertPath ? (mCurrentCloseIndex) : (mCurrentCloseIndex + SearchRect);
        for (int i = pLeft; i <= pRight; i++)
        {
            float pValue = (mCenterPath[GetIndex(i)] - transform.position).sqrMagnitude;
            // Strict less-than keeps the first point found on equal distances.
            if (pValue < pMin)
            {

                mCurrentCloseIndex = GetIndex(i);
                pMin = pValue;
            }
        }

        mCurrentCloseNode = mCenterPath[mCurrentCloseIndex];
        mNextCloseNode = mCenterPath[GetIndex(mIsRevertPath ? (mCurrentCloseIndex - 1) : (mCurrentCloseIndex + 1))];

    }

    bool GetIsRefreshPath()
    {
        // A refresh triggers only when the squared distance to the next node plus 100 is still
        // below that to the current node, i.e. the car is well past the current one.
        if ((transform.position - mNextCloseNode).sqrMagnitude + 10 * 10 < (mCurrentCloseNode - transform.position).sqrMagnitude)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Wraps any index into range; e.g. -3 with 10 points becomes 7, and 13 becomes 3. With an
    /// empty path it cannot return.
    /// </summary>
    int GetIndex(int i)
    {
        while (i < 0)
        {
            i += mCenterPath.Count;
        }
        return i % mCenterPath.Count;
    }
}
