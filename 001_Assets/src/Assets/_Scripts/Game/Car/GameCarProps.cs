/*
 * Adds item pickup handling to a car. OnHandleActiveProps takes the props event and acts only when
 * the event targets this car (or one of its children) and its race is not over. It then unpacks
 * the boxed payload by prop type and routes it to gold, nitro, repair, speed-up, time, lap,
 * collision, damage and shield handlers. Most handlers play audio and effects when those
 * components exist and raise hint events for the UI. The class keeps missile and repair use
 * counters and counts speed-ups by how many nitro entries were running. Its UpdateCar override
 * adds one-shot hints for lost time, top speed and rank gains.
 */
using UnityEngine;
using CodeStage;

public class GameCarProps : GameCarSkill
{

    public GameObject m_MissilePrefab;


    protected int mMissileCount;
    protected int mFixCount;
    [HideInInspector]
    public int mMissileUseCount;
    [HideInInspector]
    public int mFixUseCount;

    [HideInInspector]
    public ObscuredInt mCurrentNo2Times_3;

    [HideInInspector]
    public ObscuredInt mCurrentNo2Times_2;

    [HideInInspector]
    public ObscuredInt mCurrentNo2Times_1;

    public int GetNo2Score()
    {
        // Weighted nitro score; e.g. 2 triple, 1 double and 4 single pickups give 6 + 2 + 4 = 12.
        return mCurrentNo2Times_3 * 3 + mCurrentNo2Times_2 * 2 + mCurrentNo2Times_1;
    }

    public override void Start()
    {
        base.Start();
        // Use counters reset at Start, so the remaining counts below are totals minus uses in this
        // run.
        mMissileUseCount = 0;
        mFixUseCount = 0;
    }

    public int GetMissileCount()
    {
        return mMissileCount - mMissileUseCount;
    }

    public int GetFixCount()
    {
        return mFixCount - mFixUseCount;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS, OnHandleActiveProps);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS, OnHandleActiveProps);
    }

    protected virtual object OnHandleActiveProps(object pSender)
    {


        StructPropsSendInfo pStruct = (StructPropsSendInfo)pSender;
        // Transform.IsChildOf is also true for the car's own transform, so a target that is the
        // car itself or anything under it counts.
        if (pStruct.m_Target.transform.IsChildOf(mCurrentTransform) && !m_IsOver)
        {
            // Each case unboxes pSender or its sub-fields to a fixed type, so a payload of the
            // wrong type throws; unknown types are ignored.
            switch (pStruct.m_PropsType)
            {
                case EPropsType.AddGold:
                    AddPropsGold((int)pStruct.pSender);
                    break;
                case EPropsType.AddNo2:
                    AddNo2((float)pStruct.pSender, (Vector3)pStruct.pSubSender);
                    break;
                case EPropsType.Fix:
                    AddFix((float)pStruct.pSender, (Vector3)pStruct.pSubSender);
                    break;
                case EPropsType.SpeedUP_1:
                    AddSpeedUp(1, (float)pStruct.pSender);
                    break;
                case EPropsType.SpeedUP_2:
                    AddSpeedUp(2, (float)pStruct.pSender);
                    break;
                case EPropsType.SpeedUP_3:
                    AddSpeedUp(3, (float)pStruct.pSender);
                    break;
                case EPropsType.AddTime:
                    AddTime((string)pStruct.pSender);
                    break;
                case EPropsType.AddLap:
                    SetTriggerAddLap((int)pStruct.pSender);
                    break;
                case EPropsType.AddCollide:
                    // This case reads pSubSender, not pSender, as the nitro amount.
                    SetDestroyItem((float)pStruct.pSubSender);
                    break;
                case EPropsType.OilDrum:
                    SetTriggerOilDrum((float)pStruct.pSender);
                    break;
                case EPropsType.MissionBoss:
                    SetTriggerMissionBoss((float)pStruct.pSender);
                    break;
                case EPropsType.NoHurt:
                    SetActiveNoHurt((float)pStruct.pSender);
                    break;
                case EPropsType.RandomProps:
                    // The item ID and count pass through, but only audio and nitro effects run
                    // here.
                    AddPickItem((int)pStruct.pSender, (int)pStruct.pSubSender, (Vector3)pStruct.pSubSender1);
                    break;
                case EPropsType.Box:
                    AddBox((Vector3)pStruct.pSubSender);
                    break;

                default:
                    break;
            }
        }
        return null;
    }

    public virtual void AddPickItem(int ItemID, int ItemCount, Vector3 TargetPos)
    {

        if (mAudio != null)
        {
            mAudio.StartPropsPickItem();
        }
        if (mPropsEffect != null)
        {
            mPropsEffect.ShowEffectPropsNo2();
            // The shoot effect direction runs from TargetPos to a point 50 units ahead of the car
            // in its local space.
            mPropsEffect.ShowShootEffectPropsNo2(m_CurrentTransform.TransformPoint(Vector3.forward * 50.0f) - TargetPos);
        }

    }

    public void AddPropsGold(int GoldCount)
    {
        AddGold(GoldCount);

        if (mPropsEffect != null)
        {
            mPropsEffect.ShowEffectPropsGold();
        }
        // The hint text shows the raw amount and the multiplier, e.g. "5x3", while AddGold applies
        // the product.
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.Gold_0, GoldCount + "x" + m_CacheAddTimeCount, 2));
    }

    /// <summary>
    /// Gold multiplier starting at 1, increased by each string-based AddTime pickup.
    /// </summary>
    protected int m_CacheAddTimeCount = 1;

    public override void AddGold(int GoldCount)
    {
        // E.g. after two time pickups the multiplier is 3, so 5 gold adds 15.
        base.AddGold(GoldCount * m_CacheAddTimeCount);

        if (mAudio != null)
        {
            mAudio.StartPropsAudioGold();
        }

    }

    public override void SetDestroyItem(float AddNo2)
    {
        // Only positive amounts add nitro and show a hint, truncated to an int; the base handling
        // and disabling collision happen in every case.
        if (AddNo2 > 0.0f)
        {
            SetNo2(AddNo2 + mNo2Value);
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.Common_10, (int)AddNo2));
        }
        base.SetDestroyItem(AddNo2);
        SetCollide(false);
    }

    public void SetTriggerOilDrum(float HurtValue)
    {

        // The no-hurt skill blocks only the HP change; the collide shake event below is sent
        // either way.
        if (!GetIsOwnSkill_NoHurt())
        {
            SetHP(mHP + HurtValue);
        }
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_COLLIDE, new ShackSendInfo(gameObject, ECollideShackType.ECollideSaid, 300.0f, m_CurrentTransform.forward * 100.0f / 130.0f));
    }

    public void SetTriggerMissionBoss(float HurtValue)
    {
        if (!GetIsOwnSkill_NoHurt())
        {
            SetHP(mHP - HurtValue);
        }
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_COLLIDE, new ShackSendInfo(gameObject, ECollideShackType.ECollideSaid, 300.0f, m_CurrentTransform.forward * 100.0f / 130.0f));
    }

    public void SetActiveNoHurt(float NoHurtTime)
    {
        // The shield reuses the speed-up visual effect.
        SetOwnSkill(105, 0.0f, NoHurtTime);

        if (mPropsEffect != null)
        {
            mPropsEffect.ShowEffectPropsSpeedUP();

        }
        if (mAudio != null)
        {
            mAudio.StartPropsNoHurt();
        }
    }

    protected override void ApplyDrift(float DeltaTime)
    {
        base.ApplyDrift(DeltaTime);

        // Only the player car shows the drift nitro hint, truncated to an int, and only when above
        // 0.01 and the race is still running.
        if (m_CarType == ECarType.Player)
        {
            if (cacheDriftAddNo2Value > 0.01f && !m_IsOver)
            {
                SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.Common_1, (int)cacheDriftAddNo2Value, 3));
            }
        }
    }

    public override void EndDrift()
    {
        base.EndDrift();
        // Clearing the cached drift nitro makes the next drift's hint start from zero.
        cacheDriftAddNo2Value = 0.0f;
    }

    void AddBox(Vector3 TargetPos)
    {

        if (mAudio != null)
        {
            mAudio.StartPropsAudioBox();
        }

        if (mPropsEffect != null)
        {
            mPropsEffect.ShowEffectPropsFix();
            mPropsEffect.ShowShootEffectPropsHP(m_CurrentTransform.TransformPoint(Vector3.forward * 50.0f) - TargetPos);
        }
    }

    void AddNo2(float No2Value, Vector3 TargetPos)
    {
        SetNo2(mNo2Value + No2Value);

        if (mAudio != null)
        {
            mAudio.StartPropsAudioNo2();
        }

        if (mPropsEffect != null)
        {
            mPropsEffect.ShowEffectPropsNo2();
            mPropsEffect.ShowShootEffectPropsNo2(m_CurrentTransform.TransformPoint(Vector3.forward * 50.0f) - TargetPos);
        }
    }

    void AddFix(float HPValue, Vector3 TargetPos)
    {
        // The repair hint appears only for the player and only when HP was below maximum before
        // healing.
        if (m_CarType == ECarType.Player && mHP < mParameter.GetMaxHP())
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.Common_2));
        }

        SetHP(mHP + HPValue);

        if (mAudio != null)
        {
            mAudio.StartPropsAudioFix();
            mAudio.PlayPropsFixEffect();
        }


        if (mPropsEffect != null)
        {
            mPropsEffect.ShowEffectPropsFix();
            mPropsEffect.ShowShootEffectPropsHP(m_CurrentTransform.TransformPoint(Vector3.forward * 50.0f) - TargetPos);
        }
    }

    void AddSpeedUp(int AddLevel, float AddTime)
    {
        // Raises the nitro level once per speed-up tier, so SpeedUP_3 calls UpNo2Level three
        // times.
        while (AddLevel > 0)
        {
            AddLevel--;
            UpNo2Level(AddTime, true);
        }

        // Counts by how many nitro entries run after the level-ups: three or more, two, or one;
        // with none running nothing is counted.
        if (m_No2RunningList.Count >= 3)
        {
            mCurrentNo2Times_3++;
        }
        else if (m_No2RunningList.Count >= 2)
        {

            mCurrentNo2Times_2++;
        }
        else if (m_No2RunningList.Count >= 1)
        {
            mCurrentNo2Times_1++;
        }

        if (mAudio != null)
        {
            mAudio.StartPropsAudioSpeedUP();
            mAudio.PlayPropsSpeedUpEffect();
        }

        if (mPropsEffect != null)
        {

            mPropsEffect.ShowEffectPropsSpeedUP();
        }

        RefreshMaxSpeedEvent();
    }

    bool CacheSendMaxSpeed = false;
    /// <summary>
    /// Sends the top-speed hint once for the player when more than one nitro runs, speed is within
    /// 5 of the level-1 nitro maximum and the level is at least 3. CacheSendMaxSpeed latches it
    /// until UpdateCar sees the nitro list empty.
    /// </summary>
    void RefreshMaxSpeedEvent()
    {
        if (!m_IsOver && m_CarType == ECarType.Player)
        {
            if (!CacheSendMaxSpeed && m_No2RunningList.Count > 1)
            {
                if (mCurrenMoveSpeed > mParameter.GetNo2MaxSpeed(1) - 5.0f)
                {
                    if (GetNo2Level() >= 3)
                    {

                        CacheSendMaxSpeed = true;
                        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.Special_1, null, 1));
                    }
                }
            }
        }
    }

    public override void StartNo2()
    {
        base.StartNo2();
        // Rechecking after a nitro start lets the hint fire without waiting for a speed-up pickup.
        RefreshMaxSpeedEvent();
    }

    protected void AddTime(float TimeValue)
    {
        mCurrentLimitTimer += TimeValue;
        if (mAudio != null)
        {
            mAudio.StartPropsAudioAddTime();
        }

        if (mPropsEffect != null)
        {
            mPropsEffect.ShowEffectPropsAddTime();
        }
    }

    protected void AddTime(string TimeValue)
    {
        // The payload is a comma-separated list; only the first value adds time, and each such
        // pickup also raises the gold multiplier.
        float[] pValues = OtherTool.SplitToFloat(TimeValue, ',');
        mCurrentLimitTimer += pValues[0];
        m_CacheAddTimeCount++;

        if (mAudio != null)
        {
            mAudio.StartPropsAudioAddTime();
        }

        if (mPropsEffect != null)
        {
            mPropsEffect.ShowEffectPropsAddTime();
        }
    }

    public void UseFix()
    {
        mFixUseCount++;
        // A repair heals by the full max HP, so the effect direction is measured from the car's
        // own position.
        AddFix(mParameter.GetMaxHP(), m_CurrentTransform.position);
    }

    public void ShootMissile()
    {
        mMissileUseCount++;
        if (mAudio != null)
        {
            mAudio.StartPropsAudioShootMissile();
        }
        PlayerMissileInfo info = new PlayerMissileInfo();
        // Each shot sends one missile worth 25 damage; the remaining count is not checked here.
        info.m_missileCount = 1;
        info.m_damageHp = 25;
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TRIGGER_ATK_MISSILE, info);
    }

    protected void SetTriggerAddLap(int vValue)
    {
        // Path tracking restarts at the head node and its successor before the lap changes, so
        // progress is measured from the start of the lap.
        m_ClosePathNode = PathCrossManager.Singleton().m_HeadPathNode;
        m_NextPathNode = PathCrossManager.Singleton().GetNextSingleNode(m_ClosePathNode);
        SetLapNumber(vValue);
    }

    protected override void UpdateCar(float DeltaTime)
    {
        base.UpdateCar(DeltaTime);

        // Edge trigger: the lost-time hint is sent once when IsSendLoseTimeHint turns true and is
        // re-armed only after it turns false again.
        if (IsSendLoseTimeHint)
        {
            if (!IsSend)
            {
                IsSend = true;
                SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.Classics_1));
            }
        }
        else
        {
            IsSend = false;
        }


        if (CacheSendMaxSpeed)
        {
            // The top-speed latch clears once no nitro is running, so the next nitro run can show
            // the hint again.
            if (m_No2RunningList.Count <= 0)
            {
                CacheSendMaxSpeed = false;
            }
        }

        UpdateRefreshRankHint(DeltaTime);

    }

    bool IsSend = false;
    float mUpdateTimer = 0.0f;
    int mLastRank = -1;
    /// <summary>
    /// Player-only rank hint. A gain (lower rank number) after more than 3 s is recorded and
    /// announced, and the timer resets. Ranks above 3 use the common hint, ranks 1 to 3 the special
    /// one. A drop is only recorded once the timer passes 10 s. Example: last rank 5, rank 4 at 3.5
    /// s shows the common hint with 4.
    /// </summary>
    void UpdateRefreshRankHint(float DeltaTime)
    {
        if (m_CarType != ECarType.Player || m_IsOver)
            return;
        mUpdateTimer += DeltaTime;
        // mLastRank starts at -1, so no gain can fire until the 10 s branch has recorded a real
        // rank.
        if (mUpdateTimer > 3.0f && mLastRank > mCurrentRankNumber)
        {
            mLastRank = mCurrentRankNumber;
            mUpdateTimer = 0;
            if (mCurrentRankNumber > 3)
            {
                SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.Common_0, mCurrentRankNumber, 0));
            }
            else
            {
                SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.Special_0, mCurrentRankNumber, 1));
            }
        }
        else if (mUpdateTimer > 10.0f && mLastRank < mCurrentRankNumber)
        {
            // This branch does not reset the timer, so a later gain is announced as soon as it
            // happens.
            mLastRank = mCurrentRankNumber;
        }
    }

}
