/*
 * Schedules random bursts of nitro-assisted speed for AI cars that run behind the main player.
 * UpdateCar counts down a per-car cooldown and a cooldown shared by all instances, then
 * UpdateOverTake decides on two of every three frames whether to trigger. ActiveOverTake starts
 * both cooldowns and a coroutine chain: it waits a random delay, boosts in StartOverTake, and
 * clears the boost in EndOverTake once the boost's duration has passed. SetOverTakeInfo must be
 * called first, because without a time probability above 0.02 the car never takes part.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class GameCarOverTake : GameCarAICollider
{
    int mLastRankNumber;
    float mOverTakeTimer;
    float mWaitOverTakeTime;
    bool mIsActiveOverTake;
    protected bool mIsCouldOverTake;
    float mOverTakeSpaceTime = 20;
    /// <summary>
    /// Static, so it is shared by every car: once any car triggers, all cars wait for it to run
    /// out. Each eligible car subtracts its own DeltaTime every frame, so with several such cars it
    /// drains several times per frame.
    /// </summary>
    static float mGlobalOverTakeTime = 0;
    float mOverTakeTimeProbability;
    float mOverTakeProbability;
    float mOverTakeMinRange;
    float mOverTakeMaxRange;
    float mOverTakeMinTime;
    float mOverTakeMaxTime;
    float mOverTakeMinWaitTime;
    float mOverTakeMaxWaitTime;
    int mRefreshOverTakeFactor;
    protected override void UpdateCar(float DeltaTime)
    {
        base.UpdateCar(DeltaTime);
        // Cars that may not overtake also leave both timers untouched.
        if (!mIsCouldOverTake)
            return;
        mOverTakeTimer -= DeltaTime;
        mGlobalOverTakeTime -= DeltaTime;
        UpdateOverTake();
    }
    /// <summary>
    /// 设置危险驾驶状态
    /// </summary>
    /// <param name="TimeProbability">次数概率</param>
    /// <param name="MinRange">加速范围下限</param>
    /// <param name="MaxRange">加速范围上限</param>
    /// <param name="MinNo2Time">加速持续下限</param>
    /// <param name="MaxNo2Time">加速持续上限</param>
    /// <param name="OverTakeProbability">超越概率</param>
    /// <param name="OverTakeSpaceTime">失败等待时间</param>
    public void SetOverTakeInfo(float TimeProbability, float MinRange, float MaxRange,
                                float MinNo2Time, float MaxNo2Time, float mOverTakeMinWaitTime,
        float mOverTakeMaxWaitTime, float OverTakeProbability, float OverTakeSpaceTime)
    {
        // Values at or below 0.02 switch the feature off, and UpdateCar then returns before
        // counting down any timer.
        mIsCouldOverTake = TimeProbability > 0.02f;
        mOverTakeTimeProbability = TimeProbability;
        mOverTakeMinRange = MinRange;
        mOverTakeMaxRange = MaxRange;
        mOverTakeMinTime = MinNo2Time;
        mOverTakeMaxTime = MaxNo2Time;
        this.mOverTakeMinWaitTime = mOverTakeMinWaitTime;
        this.mOverTakeMaxWaitTime = mOverTakeMaxWaitTime;
        this.mOverTakeProbability = OverTakeProbability;
        this.mOverTakeSpaceTime = OverTakeSpaceTime;
    }

    void UpdateOverTake()
    {
        // Skips one frame in three, the one whose count modulo 3 equals this car's random offset,
        // which spreads the checks of different cars over different frames. The offset stays 0
        // until MainPlayer is first read.
        if (Time.frameCount % 3 == mRefreshOverTakeFactor)
        {
            return;
        }

        if (GetIsBehindMainPlayer())
        {
            /// 激活超车频率 间隔计算
            ActiveOverTake();
        }
        // Recorded only on frames that pass the check above.
        mLastRankNumber = mCurrentRankNumber;
    }

    /// <summary>
    /// 车辆超越控制
    /// </summary>
    /// <returns></returns>
    bool GetIsOverTaked()
    {
        if (mCurrentRankNumber > mLastRankNumber)
        {
            return true;
        }
        return false;
    }

    GameCarPlayer mCachePlayer;

    GameCarPlayer MainPlayer
    {
        get
        {
            if (mCachePlayer == null)
            {
                mCachePlayer = ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer;
                // Picks the frame offset 0, 1 or 2 once, together with the first player lookup.
                mRefreshOverTakeFactor = Random.Range(0, 3);
            }

            return mCachePlayer;
        }
    }

    /// <summary>
    /// 是否在player的后面
    /// 是否到执行危险驾驶的间隔
    /// 激活概率
    /// </summary>
    /// <returns></returns>
    bool GetIsBehindMainPlayer()
    {
        if (MainPlayer == null || mOverTakeTimer > 0 || mGlobalOverTakeTime>0)
            return false;

        // Positive when this car's rank number is larger than the player's.
        int BehindRank = mCurrentRankNumber - MainPlayer.mCurrentRankNumber;
        // The chance per check, out of 10000, is TimeProbability × clamp(BehindRank / 2, 1, 4) ×
        // 3, with integer halving. TimeProbability 5 and five places behind gives 5 × 2 × 3 = 30,
        // or 0.3%. A car one place behind still uses factor 1, and eight or more places behind
        // caps it at 4. No new burst starts while one is active.
        if (!mIsActiveOverTake && BehindRank > 0 && Random.Range(0, 10000) < mOverTakeTimeProbability * Mathf.Clamp(BehindRank / 2, 1, 4) * 3)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 概率+速度条件
    /// </summary>
    /// <returns></returns>
    bool GetIsActiveOverTake()
    {
        if (Random.Range(0, 100) > 50 && !mIsActiveOverTake && mCurrentMoveTime > 10)
        {
            return true;
        }
        return false;
    }

    public override void SetOverTaked(Vector3 TargetPos, float TargetSpeed)
    {
        base.SetOverTaked(TargetPos, TargetSpeed);
        // Random.Range over ints returns 0 to 99, so with mOverTakeProbability 70 the values 71 to
        // 99 (29 of 100) put this car on a cooldown of at least mOverTakeSpaceTime. A longer
        // cooldown that is already running is kept.
        if (Random.Range(0, 100) > mOverTakeProbability)
        {
            mOverTakeTimer = Mathf.Max(mOverTakeTimer, mOverTakeSpaceTime);
        }
    }

    /// <summary>
    /// 激活危险驾驶
    /// </summary>
    void ActiveOverTake()
    {
        LogManager.Log("Active OverTake:"+gameObject.name);
        // The car's own cooldown is the full spacing and the shared one is half: with spacing 20,
        // this car waits at least 20 seconds and every car waits 10 before the next trigger.
        mOverTakeTimer = mOverTakeSpaceTime;
        mGlobalOverTakeTime = mOverTakeSpaceTime/2;
        mIsActiveOverTake = true;
        // Float Random.Range includes both bounds; this delay comes before the boost begins.
        StartCoroutine(WaitStartOverTake(Random.Range(mOverTakeMinWaitTime, mOverTakeMaxWaitTime)));
    }

    IEnumerator WaitStartOverTake(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        StartOverTake();
    }

    void StartOverTake()
    {
        mOverTakeAddNo2Time = Random.Range(mOverTakeMinTime, mOverTakeMaxTime);
        // Both speed additions are fractions of mMaxSpeed drawn separately from the same range: a
        // range of 0.1 to 0.2 with max speed 200 gives values between 20 and 40.
        mOverTakeMaxSpeedAdd = Random.Range(mOverTakeMinRange, mOverTakeMaxRange) * mMaxSpeed;
        mOverTakeSpeedAdd = Random.Range(mOverTakeMinRange, mOverTakeMaxRange) * mMaxSpeed;
        // Nitro level 3 lasts exactly as long as the coroutine below waits.
        SetNo2Level(3, mOverTakeAddNo2Time);

        StartCoroutine(WaitEndOverTake(mOverTakeAddNo2Time));
    }

    IEnumerator WaitEndOverTake(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        EndOverTake();
    }

    void EndOverTake()
    {
        // Clearing the flag lets GetIsBehindMainPlayer start another burst once the cooldowns
        // expire.
        mIsActiveOverTake = false;
        mOverTakeAddNo2Time = 0;
        mOverTakeMaxSpeedAdd = 0;
        mOverTakeSpeedAdd = 0;
    }
}
