/*
 * Accumulates one car's statistics for a race on top of the GameCarSupple driving behaviour. It
 * overrides the base hooks for gold, NO2, HP, drift, collision, item destruction and the per-frame
 * update; each override calls the base version and then, unless m_IsOver is set, raises counters,
 * records bests and sends hint events. Short bursts of activity are tracked in two ways: a list of
 * StructDestroyCar entries for destroy streaks, and one-second timers paired with running sums for
 * the InTimes fields. Counted collisions drive both a one-second cooldown and a 45-second
 * countdown, and UpdateCar uses that countdown to credit perfect drives. Awake calls Init once to
 * reset most counters.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCarStatistic : GameCarSupple
{
    /// <summary>
    /// 当前最高速度
    /// </summary>
    [HideInInspector]
    private CodeStage.ObscuredFloat m_CurrentMaxSpeed = 0;
    /// <summary>
    /// Raised in UpdateCar only after mCurrentMoveTime passes 10, so speeds from the first part of
    /// the run are never recorded.
    /// </summary>
    public float mCurrentMaxSpeed
    {
        get { return this.m_CurrentMaxSpeed; }
        set { this.m_CurrentMaxSpeed = value; }
    }

    /// <summary>
    /// 走过的路程
    /// </summary>
    private CodeStage.ObscuredFloat m_CurrentMoveDistance;
    [HideInInspector]
    public float mCurrentMoveDistance
    {
        get { return this.m_CurrentMoveDistance; }
        set { this.m_CurrentMoveDistance = value; }
    }

    private float m_InterferenceCurrentMoveDistance = 0;

    /// <summary>
    /// 漂移距离
    /// </summary>
    [HideInInspector]
    public float mCurrentDriftPrefectDistance = 0;

    /// <summary>
    /// 漂移次数
    /// </summary>
    [HideInInspector]
    public float mCurrentDriftTimes = 0;

    /// <summary>
    /// 漂移总距离
    /// </summary>
    [HideInInspector]
    public float mCurrentDriftDistance = 0;

    /// <summary>
    /// 大师漂移次数
    /// </summary>
    [HideInInspector]
    public float mCurrentMasterDriftTimes = 0;
    /// <summary>
    /// 大师漂移距离
    /// </summary>
    [HideInInspector]
    public float mCurrentMasterDriftDistance = 0;

    /// <summary>
    /// 完美漂移次数
    /// </summary>
    [HideInInspector]
    public float mCurrentPerfectDriftTimes = 0;
    /// <summary>
    /// 完美漂移距离
    /// </summary>
    [HideInInspector]
    public float mCurrentPerfectDriftDistance = 0;

    /// <summary>
    /// 驾驶距离
    /// </summary>
    [HideInInspector]
    public float mCurrentPerfectDriveDistance = 0;

    /// <summary>
    /// 摧毁汽车
    /// </summary>
    private CodeStage.ObscuredInt m_CurrentDestroyCar;
    [HideInInspector]
    public int mCurrentDestroyCar
    {
        get { return this.m_CurrentDestroyCar; }
        set { this.m_CurrentDestroyCar = value; }
    }

    /// <summary>
    /// 抢劫汽车
    /// </summary>
    private CodeStage.ObscuredInt m_CurrentDestroyCarRob;
    [HideInInspector]
    public int mCurrentDestroyCarRob
    {
        get { return this.m_CurrentDestroyCarRob; }
        set { this.m_CurrentDestroyCarRob = value; }
    }

    /// <summary>
    /// 最佳一次摧毁汽车个数
    /// </summary>
    [HideInInspector]
    public int mCurrentBestDestroyCarInTimes = 0;

    /// <summary>
    /// 当前金币
    /// </summary>
    private CodeStage.ObscuredInt m_CurrentGold;
    [HideInInspector]
    public int mCurrentGold
    {
        get { return this.m_CurrentGold; }
        set { this.m_CurrentGold = value; }
    }

    [HideInInspector]
    public int mCurrentPrefectDrive = 0;

    [HideInInspector]
    public float mCurrentPrefectDrift = 0;

    /// <summary>
    /// 完美碰撞
    /// </summary>
    [HideInInspector]
    public int mCurrentPrefectCollide = 0;

    /// <summary>
    /// 摧毁道具
    /// </summary>
    [HideInInspector]
    public int mCurrentDestroyItem = 0;

    /// <summary>
    /// 最少hp
    /// </summary>
    [HideInInspector]
    public float mCurrentMinHP = 1;

    /// <summary>
    /// 单位时间内漂移距离
    /// </summary>
    [HideInInspector]
    public float mDriftDistanceInTimes = 0;

    /// <summary>
    /// 单位时间内添加金币数量
    /// </summary>
    [HideInInspector]
    public int mAddGoldInTimes = 0;

    /// <summary>
    /// 单位时间内摧毁汽车数量
    /// </summary>
    [HideInInspector]
    public int mDestroyCarInTimes = 0;

    /// <summary>
    /// 单位时间内摧毁道具数量
    /// </summary>
    [HideInInspector]
    public int mDestroyItemInTimes = 0;

    /// <summary>
    /// 单位时间内完美碰撞数量
    /// </summary>
    [HideInInspector]
    public int mPrefectDestroyCarInTimes = 0;

    [HideInInspector]
    public float mNo2Time = 0;

    private CodeStage.ObscuredInt m_CurrentNo2Times;
    /// <summary>
    /// 使用NO2的总次数
    /// </summary>
    [HideInInspector]
    public int mCurrentNo2Times
    {
        get { return this.m_CurrentNo2Times; }
        set { this.m_CurrentNo2Times = value; }
    }

    /// <summary>
    /// Raised by SetCollide on a collision enter, and at most once per second.
    /// </summary>
    private CodeStage.ObscuredInt m_CollideTimes;

    [HideInInspector]
    public int mCollideTimes
    {
        get { return this.m_CollideTimes; }
        set { this.m_CollideTimes = value; }
    }

    /// <summary>
    /// 越过过的AI车辆
    /// </summary>
    [HideInInspector]
    public CodeStage.ObscuredInt mOverTakeCount;

    /// <summary>
    /// Running totals of picked-up items for this race, keyed by item ID. AddPickItem keeps this
    /// dictionary in step with m_TempPickItemList.
    /// </summary>
    private Dictionary<CodeStage.ObscuredInt, CodeStage.ObscuredInt> m_CurrentPickItemList = new Dictionary<CodeStage.ObscuredInt, CodeStage.ObscuredInt>();

    /// <summary>
    /// Scratch dictionary handed out by GetPickItemList. Its keys mirror m_CurrentPickItemList,
    /// which is why AddPickItem tests this dictionary for the key.
    /// </summary>
    private Dictionary<int, int> m_TempPickItemList = new Dictionary<int, int>();
    /// <summary>
    /// Adds ItemCount to the ItemID entry in both dictionaries and creates the entry on the first
    /// pickup, so pickups of 3 and then 2 leave 5 in each. Any exception raised while updating is
    /// caught and ignored, after the base call has already run.
    /// </summary>
    public override void AddPickItem(int ItemID, int ItemCount, Vector3 TargetPos)
    {
        base.AddPickItem(ItemID, ItemCount, TargetPos);
        try
        {
            if (this.m_TempPickItemList.ContainsKey(ItemID))
            {
                this.m_TempPickItemList[ItemID] += ItemCount;
                this.m_CurrentPickItemList[ItemID] += ItemCount;
            }
            else
            {
                this.m_TempPickItemList[ItemID] = ItemCount;
                this.m_CurrentPickItemList[ItemID] = ItemCount;
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Rebuilds the scratch dictionary from the running totals and returns that same instance. A
    /// caller's reference is therefore cleared and refilled by the next call, and it grows with
    /// later pickups.
    /// </summary>
    public Dictionary<int, int> GetPickItemList()
    {
        m_TempPickItemList.Clear();
        foreach (var kvp in this.m_CurrentPickItemList.Keys)
        {
            m_TempPickItemList[kvp] = m_CurrentPickItemList[kvp];
        }
        return m_TempPickItemList;
    }
    protected override void Awake()
    {
        base.Awake();
        this.Init();
    }
    /// <summary>
    /// Resets the race counters to their start values. mCurrentMinHP returns to 1, meaning full
    /// health, because SetHP only ever lowers it.
    /// </summary>
    public void Init()
    {
        this.mCurrentRankNumber = 0;
        this.mCurrentMoveTime = 0;
        this.mCurrentMoveDistance = 0;
        this.mCurrentDriftPrefectDistance = 0;
        this.mCurrentDriftDistance = 0;
        this.mCurrentNo2Times_3 = 0;
        this.mCurrentDestroyCar = 0;
        this.mCurrentDestroyCarRob = 0;
        this.mCurrentBestDestroyCarInTimes = 0;
        this.mCurrentGold = 0;
        this.mCurrentPrefectDrive = 0;
        this.mCurrentPrefectDrift = 0;
        this.mCurrentPrefectCollide = 0;
        this.mCurrentDestroyItem = 0;
        this.mCurrentMinHP = 1;
        this.mCurrentMaxSpeed = 0;
        this.mNo2Time = 0;
        mCollideTimes = 0;
    }
    /// <summary>
    /// Reads every listed value from the given car and writes it into this instance, including
    /// whether the steer arrow is shown.
    /// </summary>
    public void CopyToTarget(GameCarStatistic TargetCar)
    {
        this.mCurrentLap = TargetCar.mCurrentLap;
        this.mCurrentLapRankNumber = TargetCar.mCurrentLapRankNumber;
        this.mCurrentRankNumber = TargetCar.mCurrentRankNumber;
        this.mCurrentMoveTime = TargetCar.mCurrentMoveTime;
        this.mCurrentMoveDistance = TargetCar.mCurrentMoveDistance;
        this.mCurrentDriftDistance = TargetCar.mCurrentDriftDistance;
        this.mCurrentPrefectDrift = TargetCar.mCurrentPrefectDrift;
        this.mCurrentNo2Times = TargetCar.mCurrentNo2Times;
        this.mCurrentNo2Times_1 = TargetCar.mCurrentNo2Times_1;
        this.mCurrentNo2Times_2 = TargetCar.mCurrentNo2Times_2;
        this.mCurrentNo2Times_3 = TargetCar.mCurrentNo2Times_3;
        this.mCurrentDriftPrefectDistance = TargetCar.mCurrentDriftPrefectDistance;
        this.mCurrentPrefectCollide = TargetCar.mCurrentPrefectCollide;
        this.mCurrentDestroyItem = TargetCar.mCurrentDestroyItem;
        this.mCurrentMinHP = TargetCar.mCurrentMinHP;
        this.mCurrentMaxSpeed = TargetCar.mCurrentMaxSpeed;
        this.mCurrentDestroyCar = TargetCar.mCurrentDestroyCar;
        this.mOverTakeCount = TargetCar.mOverTakeCount;
        this.mCollideTimes = TargetCar.mCollideTimes;
        this.mCurrentGold = TargetCar.mCurrentGold;
        SetIsEnableSteerArrow(TargetCar.GetIsEnableSteerArrow());
    }
    /// <summary>
    /// Listens for perfect-collide events only while enabled; OnDisable removes the same handler.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_CAR_PERFECT_COLLIDE, OnListenPerfectCollide);
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_CAR_PERFECT_COLLIDE, OnListenPerfectCollide);
    }
    /// <summary>
    /// Receives perfect-collide events for every car and counts only those whose sender is this
    /// car's game object, compared by reference. It returns true in every case.
    /// </summary>
    private object OnListenPerfectCollide(object pSender)
    {
        if (pSender == (object)mCurrentGameObject)
        {
            this.SetPrefectCollide();
        }
        return true;
    }
    /// <summary>
    /// Cooldown in seconds before another collision can be counted. SetCollide sets it to 1 and
    /// UpdateCar counts it down.
    /// </summary>
    private float mCollideSpaceTimer = 0;
    /// <summary>
    /// Seconds left before a perfect drive is credited. Each counted collision resets it to 45, and
    /// so does any frame at a speed below 140.
    /// </summary>
    private float mCollideTimer = 45;
    /// <summary>
    /// The base call runs even after the race ends, but the race gold and the one-second gold
    /// window only grow before then.
    /// </summary>
    public override void AddGold(int GoldCount)
    {
        base.AddGold(GoldCount);
        if (m_IsOver)
        {
            return;
        }
        this.mCurrentGold += GoldCount;
        SetAddGoldInTimes(GoldCount);
    }
    /// <summary>
    /// Does nothing, not even the base call, while the stored NO2 value is below the use cost from
    /// mParameter. After the base call, the size of m_No2RunningList selects one tier counter: 3 or
    /// more raises _3, 2 raises _2 and 1 raises _1. Any nonzero size also raises the total.
    /// </summary>
    public override void StartNo2()
    {
        if (mNo2Value < mParameter.GetNo2UseCount())
        {
            return;
        }
        base.StartNo2();
        if (m_IsOver)
        {
            return;
        }
        if (m_No2RunningList.Count >= 3)
        {
            this.mCurrentNo2Times_3++;
        }
        else if (m_No2RunningList.Count >= 2)
        {
            this.mCurrentNo2Times_2++;
        }
        else if (m_No2RunningList.Count >= 1)
        {
            this.mCurrentNo2Times_1++;
        }
        if (m_No2RunningList.Count >= 1)
        {
            this.mCurrentNo2Times++;
        }

        // The hint and the sound follow even when the running list is empty. The hint carries the
        // total number of NO2 uses and the current NO2 level.
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.Career_0,mCurrentNo2Times,0,GetNo2Level()));
        if (this.mAudio != null)
        {
            this.mAudio.PlayMaxSpeedEffect();
        }
    }
    /// <summary>
    /// Keeps the lowest HP fraction seen. For example, with max HP 120 and HP 30, the ratio 0.25
    /// replaces any larger stored value.
    /// </summary>
    public override void SetHP(float HPValue)
    {
        base.SetHP(HPValue);
        if (m_IsOver)
        {
            return;
        }
        if ((this.mHP / this.mParameter.GetMaxHP()) < this.mCurrentMinHP)
        {
            this.mCurrentMinHP = (this.mHP / this.mParameter.GetMaxHP());
        }
    }

    private bool mIsCollideInDrift = true;

    /// <summary>
    /// Clears the two milestone flags so that each drift can raise its own 800 and 1200 hints.
    /// </summary>
    public override void StartDrift()
    {
        base.StartDrift();
        if (m_IsOver)
        {
            return;
        }
        mIsCollideInDrift = false;
        CacheDrift_1000 = false;
        CacheDrift_2000 = false;
    }
    private bool CacheDrift_1000 = false;
    private bool CacheDrift_2000 = false;
    /// <summary>
    /// Next cumulative drift distance that triggers a milestone hint. It moves up 500 at a time,
    /// and Init does not reset it.
    /// </summary>
    private float mNextSendEventDistance = 500;
    /// <summary>
    /// Adds this frame's movement to both the one-second drift window and the race drift total,
    /// then checks the thresholds. The per-drift flags make the hints on mDriftDistance fire once
    /// per drift: above 800 sets CacheDrift_1000 and above 1200 sets CacheDrift_2000.
    /// </summary>
    public override void UpdateDrift(float DeltaTime)
    {
        if (m_IsOver)
        {
            return;
        }
        base.UpdateDrift(DeltaTime);
        SetDriftDistanceInTimes(mMoveDelta);
        this.mCurrentDriftDistance += mMoveDelta;
        // The milestone advances by 500 at most once per frame, and the value shown is rounded
        // down to a multiple of 500. For example, a total of 1030 passing a mark of 1000 moves the
        // next mark to 1500 and shows 1000.
        if (mCurrentDriftDistance > mNextSendEventDistance)
        {
            mNextSendEventDistance += 500 ;
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.Special_8, (int)((int)mCurrentDriftDistance / 500) * 500));
        }
        if (!m_IsOver)
        {
            // Shows the length of the current drift on every frame.
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.Common_6, (int)mDriftDistance, 3));
        }
        if (mDriftDistance > 200 && this.mAudio != null)
        {
            this.mAudio.PlayDriftEffect();
        }
        if (mDriftDistance > 800 && !CacheDrift_1000)
        {
            CacheDrift_1000 = true;
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.Special_2));
        }
        if (mDriftDistance > 1200 && !CacheDrift_2000)
        {
            CacheDrift_2000 = true;
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.Special_3));
        }
       
    }
    /// <summary>
    /// Classifies the finished drift by the highest milestone it reached: past 1200 counts as a
    /// master drift, otherwise past 800 counts as a perfect drift, and every drift adds to the
    /// plain count. The longest single drift is recorded before mDriftDistance is zeroed, so this
    /// order of steps is required.
    /// </summary>
    public override void EndDrift()
    {
        base.EndDrift();
        if (m_IsOver)
        {
            return;
        }
        if (CacheDrift_2000)
        {
            this.mCurrentMasterDriftTimes++;
            mCurrentMasterDriftDistance += this.mDriftDistance;
        }
       else if (CacheDrift_1000)
        {
            this.mCurrentPerfectDriftTimes++;
            mCurrentPerfectDriftDistance += this.mDriftDistance;
        }
        CacheDrift_1000 = false;
        CacheDrift_2000 = false;
        this.mCurrentDriftTimes++;
        if (this.mDriftDistance > this.mCurrentDriftPrefectDistance)
        {
            this.mCurrentDriftPrefectDistance = this.mDriftDistance;
        }
        this.mDriftDistance = 0;
        mIsCollideInDrift = true;
    }

    /// <summary>
    /// Counts a perfect collision and adds one to its one-second window.
    /// </summary>
    public void SetPrefectCollide()
    {
        if (m_IsOver)
        {
            return;
        }
        this.mCurrentPrefectCollide++;
        SetPrefectDestroyCarInTimes(1);
    }

    /// <summary>
    /// Counts a destroyed car and plays the destroy sound only when it is not a rob. In Classics
    /// mode it also pays 2 times m_CacheAddTimeCount in gold through AddGold, so the gold window
    /// grows as well.
    /// </summary>
    public void SetDestroyCar(bool IsRob)
    {
        if (m_IsOver)
        {
            return;
        }
        if (IsRob)
        {
            this.mCurrentDestroyCarRob++;
        }
        else
        {
            if (this.mAudio != null)
            {
                this.mAudio.PlayDestroyCarEffect();
            }
        }
        this.mCurrentDestroyCar++;
        if (this.mMainType == EGameMainType.Classics)
        {
            AddGold(2 * m_CacheAddTimeCount);
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.Gold_0, "2x" + m_CacheAddTimeCount, 2));
        }
        // Each destroy opens a new streak entry and then adds one to every open entry, including
        // the new one. Two destroys within the first entry's lifetime therefore leave counts of 2
        // and 1.
        StructDestroyCar NewData = new StructDestroyCar();
        mDestroyList.Add(NewData);
        for (int i = 0; i < mDestroyList.Count; i++)
        {
            mDestroyList[i].AddDestroy();
        }

        SetDestroyCarInTimes(1);
    }

    public override void SetDestroyItem(float AddNo2)
    {
        base.SetDestroyItem(AddNo2);
        if (m_IsOver)
        {
            return;
        }
        this.mCurrentDestroyItem++;
        SetDestroyItemInTimes(1);
    }

    /// <summary>
    /// Open destroy streaks in the order they started. UpdateCar advances them each frame and
    /// retires the oldest once it reports it is over.
    /// </summary>
    private List<StructDestroyCar> mDestroyList = new List<StructDestroyCar>();

    /// <summary>
    /// Counts only collision enters, and at most one per second: an enter within 1 second of the
    /// last counted one returns before touching any counter. A counted collision also restarts the
    /// 45-second perfect-drive countdown.
    /// </summary>
    protected override void SetCollide(bool IsEnter = false)
    {
        base.SetCollide(IsEnter);
        if (m_IsOver || !IsEnter)
        {
            return;
        }
        if (mCollideSpaceTimer > 0)
        {
            return;
        }
        mCollideSpaceTimer = 1f;
        mCollideTimer = 45f;
        this.mCollideTimes++;
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.Career_1, mCollideTimes, 0));

        if (mIsCollideInDrift)
        {
            mIsCollideInDrift = false;
        }
    }

    protected override void UpdateCar(float DeltaTime)
    {
        base.UpdateCar(DeltaTime);
        if (m_IsOver)
        {
            return;
        }
        mCollideSpaceTimer -= DeltaTime;
        // A speed below 140 keeps the perfect-drive countdown full, so only time at 140 or more
        // with no counted collision counts down.
        if (mCurrenMoveSpeed < 140)
        {
            mCollideTimer = 45;
        }
        if (this.mCurrenMoveSpeed > this.mCurrentMaxSpeed && mCurrentMoveTime > 10)
        {
            this.mCurrentMaxSpeed = this.mCurrenMoveSpeed;
        }
        this.mCurrentMoveDistance += this.mMoveDelta;

        {
            mCollideTimer -= DeltaTime;
            // When the countdown reaches 0, mCacheSendPerfectDrive lets the perfect drive be
            // credited once per streak, while distance is added on every frame the countdown stays
            // at or below 0. A collision or a slow frame puts the countdown back above 0 and
            // clears the flag.
            if (mCollideTimer <= 0)
            {
  
                if (!mCacheSendPerfectDrive)
                {
                    this.mCurrentPrefectDrive++;
                    SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.Special_4));
                    this.mCacheSendPerfectDrive = true;
                    if (this.mAudio != null)
                    {
                        this.mAudio.PlayMaxSpeedEffect();
                    }
                }
                this.mCurrentPerfectDriveDistance += this.mMoveDelta;
            }
            else
            {
                this.mCacheSendPerfectDrive = false;
            }
        }
        for (int i = 0; i < mDestroyList.Count; i++)
        {
            mDestroyList[i].Update(DeltaTime);
        }
        // At most one finished streak is retired per frame, and only from the head of the list, so
        // the best count is checked in start order.
        if (mDestroyList.Count > 0)
        {
            if (mDestroyList[0].GetIsOver())
            {
                if (this.mDestroyList[0].m_DestroyCount > mCurrentBestDestroyCarInTimes)
                {
                    this.mCurrentBestDestroyCarInTimes = this.mDestroyList[0].m_DestroyCount;
                }
                mDestroyList.RemoveAt(0);
            }
        }
        {
            // Overtakes found this frame play a sound and are added to mOverTakeCount when mAudio
            // is set.
            int CacheOverTake = GetIsOverTake();
            if (CacheOverTake > 0)
            {
                if (this.mAudio != null)
                {
                    this.mAudio.PlayOverTakeEffect();
                    this.mOverTakeCount += CacheOverTake;
                }
            }
        }
        // Stores this frame's lap rank so that GetIsOverTaked can compare it with the next frame's
        // value.
        this.mLastLapRankNumber = this.mCurrentLapRankNumber;
    }

    /// <summary>
    /// True while the current perfect-drive streak has already been credited.
    /// </summary>
    private bool mCacheSendPerfectDrive = false;

    private float mDriftDistanceTimer = 0;
    /// <summary>
    /// 单位时间内漂移距离
    /// </summary>
    private void SetDriftDistanceInTimes(float Value)
    {
        mDriftDistanceTimer = 1;
        mDriftDistanceInTimes += Value;
    }

    private float mAddGoldTimer = 0;
    /// <summary>
    /// 单位时间内添加金币数量
    /// </summary>
    private void SetAddGoldInTimes(int Value)
    {
        mAddGoldTimer = 1;
        mAddGoldInTimes += Value;
    }

    private float mDestroyCarTimer = 0;
    /// <summary>
    /// 单位时间内摧毁汽车数量
    /// </summary>
    private void SetDestroyCarInTimes(int Value)
    {
        mDestroyCarTimer = 1;
        mDestroyCarInTimes += Value;
    }


    private float mDestroyItemTimer = 0;
    /// <summary>
    /// 单位时间内摧毁道具数量
    /// </summary>
    private void SetDestroyItemInTimes(int Value)
    {
        mDestroyItemTimer = 1;
        mDestroyItemInTimes += Value;
    }

    private float mPrefectDestroyCarTimer = 0;
    /// <summary>
    /// 单位时间内完美碰撞数量
    /// </summary>
    private void SetPrefectDestroyCarInTimes(int Value)
    {
        mPrefectDestroyCarTimer = 1;
        mPrefectDestroyCarInTimes += Value;
    }

    /// <summary>
    /// Each Set...InTimes helper restarts its own timer at 1 second and adds to its sum. This
    /// method counts all five timers down and zeroes a sum once its timer drops below 0. A sum
    /// therefore holds everything added during a burst in which no gap reaches 1 second.
    /// </summary>
    private void UpdateInTimesValue(float DeltaTime)
    {
        mDriftDistanceTimer -= DeltaTime;
        mAddGoldTimer -= DeltaTime;
        mDestroyCarTimer -= DeltaTime;
        mDestroyItemTimer -= DeltaTime;
        mPrefectDestroyCarTimer -= DeltaTime;
        if (mDriftDistanceTimer < 0)
        {
            mDriftDistanceInTimes = 0;
        }
        if (mAddGoldTimer < 0)
        {
            mAddGoldInTimes = 0;
        }
        if (mDestroyCarTimer < 0)
        {
            mDestroyCarInTimes = 0;
        }
        if (mDestroyItemTimer < 0)
        {
            mDestroyItemInTimes = 0;
        }
        if (mPrefectDestroyCarTimer < 0)
        {
            mPrefectDestroyCarInTimes = 0;
        }
    }
   
    /// <summary>
    /// True when the lap rank number has risen since UpdateCar last stored it.
    /// </summary>
    private bool GetIsOverTaked()
    {
        if (mCurrentLapRankNumber > mLastLapRankNumber)
        {
            return true;
        }
        return false;
    }
    private int mLastLapRankNumber = 0;

    private GameSceneMainGame m_CacheMainGame;
    /// <summary>
    /// Caches the current level once it is a GameSceneMainGame. While the level is of another type,
    /// the lookup repeats on every access and returns null.
    /// </summary>
    private GameSceneMainGame mCacheMainGame
    {
        get
        {
            if (this.m_CacheMainGame == null)
            {
                this.m_CacheMainGame = GameSceneManager.Singleton().mCurrentLevel as GameSceneMainGame;
            }
            return this.m_CacheMainGame;
        }
    }

    /// <summary>
    /// Scans every car in the main game except this one and returns how many this car overtook this
    /// frame. A car counts when it reports it can be overtaken, is ahead of this car and is no
    /// faster than it. A car that fails only the first test, but passes the speed and position
    /// tests, may still play the overtaken effect. Returns 0 when there is no main game or this car
    /// has no nearest path node.
    /// </summary>
    private int GetIsOverTake()
    {
        int OverTakeCount = 0;
        if (mCacheMainGame == null || m_ClosePathNode == null)
        {
            return 0;
        }
        List<GameCarPathNode> AllList = mCacheMainGame.m_AllGameCarList;
        for (int i = 0; i < AllList.Count; i++)
        {
            GameCarPathNode CacheNode = AllList[i];
            if (CacheNode == this)
            {
                continue;
            }
            if (this.m_ClosePathNode.IsChild(CacheNode.m_ClosePathNode))
            {
                CacheNode.RetainEqual();
            }
            if (CacheNode.GetIsCouldOverTake() && GetMoveSpeed() >= CacheNode.GetMoveSpeed() && CacheNode.IsAhead(this))
            {
                OverTakeCount++;
                CacheNode.SetOverTaked(this.mCurrentTransform.position, mCurrenMoveSpeed);
                CacheNode.SetOverTakedEffect(false, this, this.mCurrentTransform.position, mCurrenMoveSpeed);
            }
            else if (CacheNode.GetIsPlayOverTakeEffect(mCurrenMoveSpeed, this) && GetMoveSpeed() >= CacheNode.GetMoveSpeed() && CacheNode.IsAhead(this))
            {
                CacheNode.SetOverTakedEffect(false, this, this.mCurrentTransform.position, mCurrenMoveSpeed);
            }
        }
        return OverTakeCount;
    }
}
