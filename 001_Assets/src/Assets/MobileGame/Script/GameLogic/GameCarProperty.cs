/*
 * Keeps a racing car's driving state and race bookkeeping on top of GameCarBase: speed, steering,
 * drift, nitro (NOS), HP, lap, rank and race time. Start loads the nitro amount and HP from
 * mParameter, and each UpdateCar measures how far the car moved, advances the race timer, ends the
 * race at the time limit and drives the audio cues. Nitro runs as up to three timed stages kept in
 * two lists of remaining times: StartNo2 spends mNo2Value and calls UpNo2Level to add a stage, and
 * RunNo2 counts the stages down and drops expired ones. InitMaxSpeed derives the usable top speed
 * from HP and the active nitro stages. The drift helpers test speed times wheel angle against
 * thresholds.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCarProperty : GameCarBase
{
    //添加的一个全局翻倍系数
    public const float GLOBAL_SCALE_VALUE = 3.55f;

    //****************car logic
    //==============================speed
    [HideInInspector]
    public float mMaxSpeed;
    [HideInInspector]
    public float mRealMaxSpeed;
    [HideInInspector]
    public float mCurrenMoveSpeed;
    [HideInInspector]
    public float mCurrentRotateSpeed;
    /// <summary>
    /// SetControlLevel overwrites this from driver config type 1.
    /// </summary>
    public float mRotateSpeedFactor;    //控制灵敏度
    public float mRotateBreakFactor;
    //==============================
    protected float mCurrentAcceleration;
    //==============================
    public float mWheelAngle;       //方向盘角度
    public float mMinWheelAngle;
    public float mMaxWheelAngle;
    public float mWheelAngleFactor;
    public float mAddWheelAngleSpeed;
    public float mSubWheelAngleSpeed;

    //===============================
    public float mDriftSteerSensitiveFactor = 1;

    //***************cat animation
    public float mCarLeanAngleFactor = 45;		//车身偏转角
    [HideInInspector]
    public Vector3 mCarAngle;
    [HideInInspector]
    public Vector3 mCarMoveDirector;
    [HideInInspector]
    public float mRealMaxAngle;
    [HideInInspector]
    public float mRealWheelAngle;
    [HideInInspector]
    public float mRealAddWheelAngleSpeed;
    [HideInInspector]
    public float mRealSubWheelAngleSpeed;
    [HideInInspector]
    public float mExterSpeedFactor = 1;
    /// <summary>
    /// SetDriverLevel overwrites this with a scaled copy of mParameter's value.
    /// </summary>
    public float mNormalRotateDecayFactor;  //车体的回正度
    public float mDriftRotateDecayFactor;   //车体的回正度
    public float mDriftRotateMinDecay = 30;
    [HideInInspector]
    public float mCurrentRotateDecay;
    [HideInInspector]
    public bool mIsSpace;
    public float mBreakRotateRange = 0.5f;
    public float mBreakRotateFactor = 1.5f;
    protected bool mIsFixRotate = false;	//是否允许手动转向
    public float mSpaceSpeed;
    protected bool mIsEnableThrottle = true;
    protected bool mIsAutoThrottle = true;

    [HideInInspector]
    public bool mIsDrift = false;
    /// <summary>
    /// CheckIsDrift compares speed × |mRealWheelAngle| against this; at speed 40 and angle 2 the
    /// product is 80, so a drift counts when this value is below 80.
    /// </summary>
    public float mCheckDriftValue;		//只有超过电门值 才算有漂移动作
    public float mDriftRotateDirectorValue;	//方向盘回转时漂移车体的回转速度
    public float mDriftRotateDirectorValueFactor = 6;	//方向盘回转时漂移车体的回转速度
    public float mDriftRotateCarValue;	    //漂移时车体回转速度
    protected float mDriftLerpAngle;       //当前回转度与目标回转度的插值
    protected float mAddNo2TimeValue;
    protected float mAddNo2TimeValueLevel_1;
    protected float mAddNo2TimeValueLevel_2;
    protected float mAddNo2TimeValueLevel_3;
    protected float mAddDriftNo2Value;
    protected float m_No2FullTime;

    /// <summary>
    /// Stored in an obscured type; mHP converts to and from a plain float on each access.
    /// </summary>
    private CodeStage.ObscuredFloat m_HP;
    public float mHP { get { return m_HP; } set { m_HP = value; } }
    public float mCarMass = 1;
    protected Vector3 m_TerrainNormal;
    protected bool m_IsInFly;
    //***********Collsiton
    public float mCollisionAngle = 45;		//碰撞角
    public float mCollisionImpulse = 100;
    public float mCollisionSaidStopSpeed = 0.9f;
    public float mCollisionSaidSlowSpeed = 0.995f;
    public float mCollisionSaidResumeAngle = 0.05f;
    [HideInInspector]
    public float mCurrentLimitTimer;
    [HideInInspector]
    public uint mCurrentLimitLap;
    protected bool m_IsDestroy;
    private CodeStage.ObscuredInt  m_CurrentLap;
    public int mCurrentLap { get { return m_CurrentLap; } set { m_CurrentLap = value; } }
    private CodeStage.ObscuredInt m_CurrentRankNumber;
    public int mCurrentRankNumber { get { return m_CurrentRankNumber; } set { m_CurrentRankNumber = value; } }

    [HideInInspector]
    public int mCurrentLapRankNumber;
    private CodeStage.ObscuredFloat m_CurrentMoveTime;
    [HideInInspector]
    public float mCurrentMoveTime
    {
        get
        {
            return (float)m_CurrentMoveTime;
        }
        set
        {
            m_CurrentMoveTime = value;
        }
    }
    [HideInInspector]
    public float mCurrentRealMoveTime;
    //超车奖励时间
    protected float mOverTakeAddNo2Time = 0;
    protected float mOverTakeMaxSpeedAdd = 0;
    protected float mOverTakeSpeedAdd = 0;
    [HideInInspector]
    public float mLimitSpeed;
    protected bool IsEnableNextNo2 = false;
    [HideInInspector]
    public float mSubAddCarRotate;
    [HideInInspector]
    public int mPosID;
    [HideInInspector]
    public uint mUserID;
    [HideInInspector]
    public uint mControlID;
    [HideInInspector]
    public string mUserName;
    [HideInInspector]
    public byte mPictureId;
    protected float m_BreakTimeCount;
    private float mLastMoveTime;
    protected bool IsSendLoseTimeHint = false;

    //=====================
    protected List<float> m_No2RunningList = new List<float>(); //当前火箭剩余时间
    /// <summary>
    /// Kept in step with the running list but filled on its own cap of three, so it can hold an
    /// entry the running list refused.
    /// </summary>
    protected List<float> m_No2CacheList = new List<float>();   //当前火箭剩余时间
    public float mNo2SpeedResume = 0.5f;
    [HideInInspector]
    public float mSubAddCarRotateFactor = 8;
    //------------
    protected Vector3 mLastPos;
    protected float mMoveDelta;
    public float mHPSpeedFactor = 0.2f;
    public float mCollisionHpFactor = 10;
    private float mTmpLerpRotateSpeed;
    [HideInInspector]
    public float mDriftDistance;  //漂移的距离
    [HideInInspector]
    public CodeStage.ObscuredFloat mNo2Value = 30;	        //NOS值
    /// <summary>
    /// Sets a default HP before the base Awake runs; Start later replaces it with the configured
    /// maximum.
    /// </summary>
    protected override void  Awake()
    {
        mHP = 100f;
        base.Awake();
        mCurrentMoveTime = 0;
        mCurrentRankNumber = 0;
        mCurrentLap = 0;
    }
    /// <summary>
    /// Zeroes velocity first, so the car starts at rest unless mIsFullSpeed launches it at the
    /// configured top speed along its forward axis.
    /// </summary>
    public override void Start()
    {
        base.Start();
        mCarMoveDirector = transform.forward;
        mRigidBody.velocity = Vector3.zero;
        mNo2Value = mParameter.GetNo2();
        mHP = mParameter.GetMaxHP();
        mLastPos = mCurrentTransform.position;

        if (mIsFullSpeed)
        {
            mRigidBody.velocity = mCarMoveDirector * mParameter.GetMaxSpeed();
        }
    }

    public void SetControlLevel(uint Level)
    {
        mRotateSpeedFactor = DataConfigDriver.Singleton().GetConfigDriverWithType(1u, Level).Attribute_Value;
    }
    /// <summary>
    /// A positive limit replaces the real speed in GetMoveSpeed; zero or a negative value brings
    /// back mCurrenMoveSpeed.
    /// </summary>
    public void SetLimitSpeed(float TargetSpeed)
    {
        mLimitSpeed = TargetSpeed;
    }
    public float GetMoveSpeed()
    {
        return mLimitSpeed > 0 ? mLimitSpeed : mCurrenMoveSpeed;
    }
    public void SetDriverLevel(uint Level)
    {
        // Scales the base factor by one plus the config value: a base of 10 with an attribute of
        // 0.2 gives 12.
        mNormalRotateDecayFactor = mParameter.mNormalRotateDecayFactor * (1 + DataConfigDriver.Singleton().GetConfigDriverWithType(2u, Level).Attribute_Value);
    }
    //暂时因为新手保护
    protected virtual float GetNormalRotateDecay()
    {
        // Returns a fixed 3.0 until mIsStartGame is set.
        return mIsStartGame ? mNormalRotateDecayFactor : 3.0f;
    }
    public void SetDriftLevel(uint Level)
    {
        mDriftRotateDecayFactor = mParameter.mDriftRotateDecayFactor * (1 + DataConfigDriver.Singleton().GetConfigDriverWithType(3u, Level).Attribute_Value);
    }
    public void SetNo2MaxSpeedLevel_2(uint Level)
    {
        // If no config row exists for this level, the level-2 nitro bonus keeps its current value.
        if (null != DataConfigDriver.Singleton().GetConfigDriverWithType(4u, Level))
        {
            mParameter.mNo2AddSpeedLevel_2 = DataConfigDriver.Singleton().GetConfigDriverWithType(4u, Level).Attribute_Value;
        }
    }
    public void SetIsEnableThrottle(bool IsEnable)
    {
        mIsEnableThrottle = IsEnable;
    }
    public void SetNo2MaxSpeedLevel_3(uint Level)
    {
        if (null != DataConfigDriver.Singleton().GetConfigDriverWithType(5u, Level))
        {
            mParameter.mNo2AddSpeedLevel_3 = DataConfigDriver.Singleton().GetConfigDriverWithType(5u, Level).Attribute_Value;
        }
    }

    public void SetWheelAngle(float TargetAngle)
    {
        mWheelAngle = Mathf.Clamp(TargetAngle, -mMaxWheelAngle, mMaxWheelAngle);
    }
    /// <summary>
    /// Adds the lap and undoes the add if it passes the limit, so this method never pushes the lap
    /// past mCurrentLimitLap. With a limit of 3, going from lap 2 to 3 ends the race as finished. A
    /// further +1 is reverted to 3 and calls SetGameOver(true) again.
    /// </summary>
    public virtual void SetLapNumber(int LapValue)
    {
        mCurrentLap += LapValue;
        if (mCurrentLap > mCurrentLimitLap)
        {
            mCurrentLap -= LapValue;
        }
        if (mCurrentLap >= mCurrentLimitLap)
        {
            if (null != mAudio && !m_IsOver)
            {
                mAudio.PlayFinishLapEffect();
            }
            SetGameOver(true);
        }
    }
    /// <summary>
    /// Mass times current speed; with the default mass of 1 this equals the speed.
    /// </summary>
    public float GetCurrentImpulse()
    {
        return mCarMass * mCurrenMoveSpeed;
    }
    public void StartBreak()
    {
        mIsSpace = true;
    }
    /// <summary>
    /// Resetting m_BreakTimeCount also resets the brake-time bonuses in GetDriftRotateValue and
    /// GetDriftRotateDecay.
    /// </summary>
    public void EndBreak()
    {
        mIsSpace = false;
        m_BreakTimeCount = 0;
        if (null != mAudio)
        {
            mAudio.EndSpace();
        }
    }

    public bool GetIsRunNo2()
    {
        return m_No2RunningList.Count > 0;
    }
    public int GetNo2Level()
    {
        return m_No2RunningList.Count;
    }
    /// <summary>
    /// Does nothing after the race ends, after destruction, or when mNo2Value is below one shot's
    /// cost. With three stages already running, UpNo2Level adds none, so the effect gets 3 + 1 = 4
    /// to mark the extra shot.
    /// </summary>
    public virtual void StartNo2()
    {
        if ((m_IsOver) || m_IsDestroy)
        {
            return;
        }
        if (mNo2Value < mParameter.GetNo2UseCount())
        {
            return;
        }
        mNo2Value -= mParameter.GetNo2UseCount();
        int tLastLevel = GetNo2Level();
        UpNo2Level();
        if (null != mAudio)
        {
            mAudio.PlayNo2Effect(GetNo2Level() + (tLastLevel >= 3 ? 1 : 0));
            mAudio.PlayShootNo2Effect();
        }
    }

    /// <summary>
    /// The default time is GetNo2Time for the next level, raised to the longest time still running.
    /// A stage is added when none is running, or when fewer than three run and the next is allowed
    /// (IsEnableNextNo2 from UpdateEnableNo2, or the ignore flag). Every entry in both lists is
    /// then reset to that time so the stages expire together. With [2.5] running and GetNo2Time(2)
    /// = 4, the list becomes [4, 4].
    /// </summary>
    protected void UpNo2Level(float TargetTime = -1f, bool IsIgnorEnableNextNo2 = false)
    {
        TargetTime = TargetTime <= 0 ? GetNo2Time(GetNo2Level() + 1) : TargetTime;
        for (int i = 0; i < m_No2RunningList.Count; i++)
        {
            if (TargetTime < m_No2RunningList[i])
            {
                TargetTime = m_No2RunningList[i];
            }
        }
        if ((m_No2RunningList.Count < 1) || ((m_No2RunningList.Count < 3) && (IsIgnorEnableNextNo2 || IsEnableNextNo2)))
        {
            //可射击时加上
            m_No2RunningList.Add(TargetTime);
        }
        if (m_No2CacheList.Count < 3)
        {
            m_No2CacheList.Add(TargetTime);
        }
        for (int i = 0; i < m_No2RunningList.Count; i++)
        {
            m_No2RunningList[i] = TargetTime;
        }
        for (int i = 0; i < m_No2CacheList.Count; i++)
        {
            m_No2CacheList[i] = TargetTime;
        }
        if (null != mNo2Effect)
        {
            mNo2Effect.PlayShootAni();
        }
        // Stores the full duration that GetNo2TimePercent divides by.
        m_No2FullTime = TargetTime;

    }
    /// <summary>
    /// Returns -1 when no nitro runs; otherwise the remaining fraction, e.g. 2 / 4 = 0.5.
    /// </summary>
    public float GetNo2TimePercent()
    {
        return m_No2RunningList.Count > 0 ? m_No2RunningList[0] / m_No2FullTime : -1f;
    }
    /// <summary>
    /// Rebuilds both lists with No2Level equal entries; a level of 0 just clears them.
    /// </summary>
    public void SetNo2Level(int No2Level, float No2Time)
    {
        m_No2RunningList.Clear();
        m_No2CacheList.Clear();
        for (int i = 0; i < No2Level; i++)
        {
            m_No2RunningList.Add(No2Time);
            m_No2CacheList.Add(No2Time);
        }
        m_No2FullTime = No2Time;
    }
    /// <summary>
    /// After the countdown, each removal pass deletes the first expired entry and breaks, because
    /// removing inside the forward loop would shift the indices. The three passes remove up to
    /// three expired entries per call.
    /// </summary>
    public void RunNo2(float DeltaTime)
    {
        for (int i = 0; i < m_No2RunningList.Count; i++)
        {
            m_No2RunningList[i] -= DeltaTime;
        }
        for (int i = 0; i < m_No2CacheList.Count; i++)
        {
            m_No2CacheList[i] -= DeltaTime;
        }
        for (int j = 0; j < 3; j++)
        {
            for (int i = 0; i < m_No2CacheList.Count; i++)
            {
                if (m_No2CacheList[i] <= 0)
                {
                    m_No2CacheList.RemoveAt(i);
                    break;
                }
            }
        }
        for (int j = 0; j < 3; j++)
        {
            for (int i = 0; i < m_No2RunningList.Count; i++)
            {
                if (m_No2RunningList[i] <= 0)
                {
                    m_No2RunningList.RemoveAt(i);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Uses a 0.1 threshold rather than zero, so a tiny leftover amount counts as empty.
    /// </summary>
    public bool GetIsOverNo2()
    {
        return mNo2Value < 0.1f;
    }
    /// <summary>
    /// Ignored after the race ends; otherwise clamped to the range from 0 to the configured
    /// maximum.
    /// </summary>
    public void SetNo2(float TargetVaule)
    {
        if (m_IsOver)
        {
            return;
        }
        mNo2Value = Mathf.Clamp(TargetVaule, 0, mParameter.GetNo2MaxValue());
    }
    /// <summary>
    /// Ignored after the race ends. The rank UI gets the change as well as the new value, so going
    /// from 80 to 60 reports -20.
    /// </summary>
    public virtual void SetHP(float HPValue)
    {
        if (m_IsOver)
        {
            return;
        }
        float tLastHp = mHP;
        mHP = Mathf.Clamp(HPValue, 0f, mParameter.GetMaxHP());
        if (null != m_UIRank)
            m_UIRank.SetHP(mHP - tLastHp, mHP, mParameter.GetMaxHP());
    }
    //**********************************************
    protected virtual void Update()
    {
    }

    /// <summary>
    /// mMoveDelta is the scaled distance since the last frame and feeds drift distance. Angular
    /// velocity is eased toward zero by a DeltaTime fraction each frame.
    /// </summary>
    protected override void UpdateCar(float DeltaTime)
    {
        base.UpdateCar(DeltaTime);
        mMoveDelta = (mCurrentTransform.position - mLastPos).magnitude / GLOBAL_SCALE_VALUE;
        mLastPos = mCurrentTransform.position;
        mRigidBody.angularVelocity = Vector3.Lerp(mRigidBody.angularVelocity, Vector3.zero, DeltaTime);

        // The race clock only runs while the race is live and the throttle is enabled, so a
        // disabled throttle pauses the time limit.
        if (!m_IsOver && mIsEnableThrottle)
        {
            mCurrentMoveTime += DeltaTime;
            mCurrentRealMoveTime += DeltaTime;
        }
        // Reaching the time limit ends the race as not finished.
        if (mCurrentMoveTime >= mCurrentLimitTimer)
        {
            SetGameOver(false);
        }
        if (null != m_UIRank && m_UIRank.gameObject.activeSelf)
        {
            m_UIRank.SetRankNumber(mCurrentRankNumber);
        }
        if (null != mAudio)
        {
            // Plays the low-time warning once fewer than 10 seconds remain.
            if (mCurrentLimitTimer - mCurrentMoveTime < 10)
            {
                mAudio.PlayNoTimeEffect();
                IsSendLoseTimeHint = true;
            }
            else
            {
                IsSendLoseTimeHint = false;
                mAudio.StopNoTimeEffect();
            }
            // Counts as full within 1 of the maximum; otherwise the "enough" cue plays once one
            // shot can be afforded.
            if (mNo2Value >= mParameter.GetNo2MaxValue() - 1)
            {
                mAudio.PlayFullNo2Effect();
            }
            else if (mNo2Value >= mParameter.GetNo2UseCount())
            {
                mAudio.PlayEnoughNo2Effect();
            }
            mAudio.PlayRankEffect(mCurrentRankNumber);
            // The last-lap cue plays only in races of two or more laps, while one lap remains.
            if (mCurrentLimitLap >= 2 && mCurrentLap == mCurrentLimitLap - 1)
            {
                mAudio.PlayLastLapEffect();
            }


        }
    }

    /// <summary>
    /// Clamped for display, so negative or overflowing lap values stay in range.
    /// </summary>
    public int GetCurrentLap()
    {
        return Mathf.Clamp(mCurrentLap, 0, (int)mCurrentLimitLap);
    }
    public virtual void SetGameOver(bool IsFinish)
    {

    }

    /// <summary>
    /// Smooths the rotate speed at a rate of DeltaTime × 10, then leans the mesh on its z axis in
    /// proportion. With a factor of 45, a smoothed speed of 15 and a max wheel angle of 30, the
    /// lean is 22.5 degrees.
    /// </summary>
    protected void SetmCarLeanWithSpeed(float RotateSpeed, float DeltaTime)
    {
        mTmpLerpRotateSpeed = Mathf.Lerp(mTmpLerpRotateSpeed, RotateSpeed, DeltaTime * 10f);
        m_CarMesh_Lean.localEulerAngles = new Vector3(0, 0, mCarLeanAngleFactor * mTmpLerpRotateSpeed / mMaxWheelAngle);
    }

    /// <summary>
    /// Resets the distance that UpdateDrift builds up from mMoveDelta, so drift distance is
    /// measured in the same scaled units.
    /// </summary>
    public virtual void StartDrift()
    {
        mDriftDistance = 0;
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_DRIFT_START, this);
    }
    public virtual void UpdateDrift(float DeltaTime)
    {
        mDriftDistance += mMoveDelta;
    }

    public virtual void EndDrift()
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_DRIFT_END, this);
    }
    public float GetDriftDistance()
    {
        return mDriftDistance;
    }
    public float GetDriftDelta()
    {
        return mMoveDelta;
    }
    public bool CheckIsDrift()
    {
        return mCurrenMoveSpeed * Mathf.Abs(mRealWheelAngle) > mCheckDriftValue;
    }
    /// <summary>
    /// A drift ends when speed drops below 15 or the wheel angle is nearly straight (under 0.6).
    /// </summary>
    protected bool CheckIsDriftOver()
    {
        return mCurrenMoveSpeed < 15 ||
            Mathf.Abs(mRealWheelAngle) < 0.6f;
    }
    protected void InitAcceleration()   //计算当前加速度
    {
        mCurrentAcceleration = mParameter.GetAcceleration();
    }
    /// <summary>
    /// The upper bound grows by 20 per unit of brake time, capped at 80% extra. With a car value of
    /// 50 and 1 of brake time the cap is 70. Speed 60 at angle 3 gives 180 / 50 = 3.6, which is
    /// raised to the floor of 5.
    /// </summary>
    protected float GetDriftRotateValue()
    {
        float tUpTime = mDriftRotateCarValue + Mathf.Clamp(m_BreakTimeCount * 20, 0, mDriftRotateCarValue * 0.8f);
        return Mathf.Clamp(mCurrenMoveSpeed * Mathf.Abs(mRealWheelAngle) / 50, 5, tUpTime);
    }
    /// <summary>
    /// The level is clamped to 0–4, but only levels 1 to 3 add a level bonus. The result is the
    /// base N2O time plus the general, overtake and level bonuses.
    /// </summary>
    protected float GetNo2Time(int No2Level)
    {
        No2Level = Mathf.Clamp(No2Level, 0, 4);
        float tLevelTime = 0;
        switch (No2Level)
        {
            case 1:
                tLevelTime = mAddNo2TimeValueLevel_1;
                break;
            case 2:
                tLevelTime = mAddNo2TimeValueLevel_2;
                break;
            case 3:
                tLevelTime = mAddNo2TimeValueLevel_3;
                break;
            default:
                break;
        }
        return mParameter.m_Info.N2O_Time + mAddNo2TimeValue + mOverTakeAddNo2Time + tLevelTime;
    }
    protected float GetNo2Recover()
    {
        return mParameter.m_Info.N2O_Recover + mAddDriftNo2Value;
    }

    /// <summary>
    /// Returns a fixed 80 before mIsStartGame is set.
    /// </summary>
    protected float GetNormalMaxRotateDecay()
    {
        return mIsStartGame ? mParameter.mMaxNormalRotateDecay : 80.0f;
    }
    /// <summary>
    /// Starts from the maximum decay (60 before mIsStartGame) and loses 15 per unit of brake time,
    /// down to mDriftRotateMinDecay. With a maximum of 60 and 2 of brake time, the result is 30.
    /// </summary>
    protected float GetDriftRotateDecay()
    {
        return Mathf.Clamp((mIsStartGame ? mParameter.mMaxDriftRotateDecay : 60.0f) - m_BreakTimeCount * 15f, mDriftRotateMinDecay, mIsStartGame ? mParameter.mMaxDriftRotateDecay : 60.0f);
    }
    /// <summary>
    /// A top speed of 100 at an HP factor of 0.9 gives 90. With nitro running, a speed-up of 0.3
    /// and no overtake bonus give 1.3 × 90 = 117, plus the extra speed for the current level.
    /// </summary>
    protected virtual void InitMaxSpeed()
    {
        mMaxSpeed = mParameter.GetMaxSpeed() * GetSpeedDecayWithHP();
        if (GetIsRunNo2())
        {
            mRealMaxSpeed = (mParameter.GetNo2MaxSpeedUp() + 1 + mOverTakeMaxSpeedAdd) * mMaxSpeed + mParameter.GetExterNo2MaxSpeed(GetNo2Level());
        }
        else
        {
            mRealMaxSpeed = mMaxSpeed;
        }
    }
    /// <summary>
    /// Uses the configured top speed without the HP reduction, unlike InitMaxSpeed.
    /// </summary>
    public float GetNo2MaxSpeed(int No2Level = 3)
    {
        return (mParameter.GetNo2MaxSpeedUp() + 1 + mOverTakeMaxSpeedAdd) * mParameter.GetMaxSpeed() + mParameter.GetExterNo2MaxSpeed(No2Level);
    }
    public float GetExterSpeedFactor()
    {
        return mExterSpeedFactor;
    }

    /// <summary>
    /// The next stage is allowed when no nitro runs, or when speed sits just below the higher of
    /// the two top speeds. With a top speed of 117, that means above 110 and below 118.
    /// </summary>
    protected void UpdateEnableNo2()
    {
        if (m_No2RunningList.Count < 1 || (Mathf.Max(mParameter.GetMaxSpeed(), mRealMaxSpeed) - 7 < mCurrenMoveSpeed
            && mCurrenMoveSpeed < Mathf.Max(mParameter.GetMaxSpeed(), mRealMaxSpeed) + 1))
        {
            IsEnableNextNo2 = true;
        }
        else
        {
            IsEnableNextNo2 = false;
        }
    }
    public bool GetIsEnableNextNo2()
    {
        return IsEnableNextNo2;
    }
    /// <summary>
    /// Truncates, so 75 nitro at a cost of 30 gives 2 shots.
    /// </summary>
    public int GetNo2ShootCount()
    {
        return (int)(mNo2Value / mParameter.GetNo2UseCount());
    }
    /// <summary>
    /// Full HP gives 1. Half HP with a factor of 0.2 gives 0.9, and zero HP gives 0.8.
    /// </summary>
    public virtual float GetSpeedDecayWithHP()
    {
        return (1 - (1 - (mHP / mParameter.GetMaxHP())) * mHPSpeedFactor);
    }
}
