/*
 * Drives a pursuing tank that races alongside the player. InitCar links it to the player's
 * BossAttackPos child and to its own BossShootOilPath. The start-game event turns on mine and oil
 * attacks, while game over or HP falling near zero stops AI movement, brakes the car and halts
 * mine refresh. Each Update runs the base logic, advances the mine timer, then recomputes a speed
 * factor from the squared distance to the main player, which InitMaxSpeed multiplies into the top
 * speed.
 */
using UnityEngine;

// 坦克车

public class GameCarTank : GameCarRob
{
    /*-----------------------Variable---------------------*/
    #region Variable

    // 攻击的位置
    private BossAttackPos m_AttackPos;
    // 哦能否刷新地雷攻击
    private bool m_IsRefreshMine = false;
    // 油炮引擎
    private BossShootOilPath m_OilShoot;
    // 地雷攻击时间
    public float m_MineAttackTime = 15;
    // 地雷攻击实时计时器
    private float m_MineAttackTimer = 8;
    // 油炮攻击间隔
    public float m_OilAttackTime = 4;
    // 自毁音效原件
    public AudioSource m_DestroySelfAudio;
    // 速度随距离衰退系数
    private float mSpeedDecayWithDistance = 1.0f;
    // 缓存距离数据
    private float mCacheDistance;

    #endregion

    /*-----------------------Function-----------------------*/
    #region UnityFunction

    protected override void OnEnable()
    {
        base.OnEnable();
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnListenGameOver);
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnListenGameOver);
    }
    public override void Start()
    {
        base.Start();
        LogManager.Log(mParameter.GetMaxSpeed());
    }

    public override void InitCar(GameCarPlayer TargetPlayer, uint ID, int StartPos, uint UserID, string UserName, int Number, DataCarInfo Info, uint LimitLap, float LimitTime, float LimitSpeed, bool IsCouldOverTake, EGameCarNetType IsActiveNet, float PropertyFactor)
    {
        base.InitCar(TargetPlayer, ID, StartPos, UserID, UserName, Number, Info, LimitLap, LimitTime, LimitSpeed, IsCouldOverTake, IsActiveNet, PropertyFactor);

        // The target player's transform needs a child named BossAttackPos with a BossAttackPos
        // component, or this line throws.
        m_AttackPos = TargetPlayer.transform.FindChild("BossAttackPos").GetComponent<BossAttackPos>();
        m_OilShoot = transform.GetComponentInChildren<BossShootOilPath>();
        m_CarType = ECarType.Pursue;
    }

    protected override float GetNormalRotateDecay()
    {
        return mNormalRotateDecayFactor;
    }
    protected float GetNormalMaxRotateDecay()
    {
        return mParameter.mMaxNormalRotateDecay;
    }

    protected override void InitCarMesh(string[] CarMeshID, string ColorIndex)
    {
        base.InitCarMesh(CarMeshID, ColorIndex);
        OtherTool.FixTransformParent(transform, m_CarMesh.transform);
    }

    protected override void InitHurtEffect()
    {
        mHurtEffect = GetComponentInChildren<EffectCarDestroy>();
    }

    protected override object OnListenStartGame(object pSender)
    {
        m_IsRefreshMine = true;
        // Oil shooting starts with m_OilAttackTime as its interval, before the base start-game
        // handling runs.
        m_OilShoot.SetRefresh(true, m_OilAttackTime);

        return base.OnListenStartGame(pSender);
    }
    
    private object OnListenGameOver(object pSender)
    {
        /*
         * 1、不再控制坦克的移动
         * 2、坦克汽车快速减速，自动停车
         * 3、不再刷新地雷和油炮攻击
         */
        m_IsRefreshMine = false;
        // Same shutdown as SetBreak, except that no destroy event, sound or effect fires, and the
        // oil launcher is also stopped here.
        mIsControlByAI = false;
        mIsControlRotateByAI = true;

        SetIsOver(true);
        mSpaceSpeed = 0.95f;
        StartBreak();

        m_OilShoot.SetRefresh(false, 0);

        return null;
    }


    //当前车辆在比赛中当前的距离远近、排名
    protected override void UpdateDistanceShow()
    {
        
    }
    
    /// <summary>
    /// 处理道具效果
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    protected override object OnHandleActiveProps(object pSender)
    {
        StructPropsSendInfo tmpStruct = (StructPropsSendInfo)pSender;

        // Props whose target lies outside this tank's own hierarchy are ignored.
        if (!tmpStruct.m_Target.transform.IsChildOf(mCurrentTransform))
        {
            return null;
        }
        switch (tmpStruct.m_PropsType)
        {
            case EPropsType.Mission:
                // pSender is unboxed, so a Mission prop must carry a boxed float and an AddLap
                // prop a boxed int; any other boxed type throws InvalidCastException.
                SetMission((float)tmpStruct.pSender);
                break;
            case EPropsType.AddLap:
                SetTriggerAddLap((int)tmpStruct.pSender);
                break;
            default:
                break;
        }
        return null;
    }

    private void SetMission(float HurtValue)
    {
        SetHP(mHP - HurtValue);
    }

    public override void SetHP(float HPValue)
    {
        base.SetHP(HPValue);
        // HP below 0.01 counts as destroyed; later hits still lower HP but reach SetBreak's early
        // return once m_IsOver is true.
        if (mHP < 0.01f)
        {
            SetBreak(null);
        }
    }
    //设置破碎
    public override void SetBreak(GameObject Other)
    {
        if (m_IsOver)
        {
            return;
        }
        /*
         * 1、不再控制坦克的移动
         * 2、坦克汽车快速减速，自动停车
         * 3、不再刷新地雷和油炮攻击
         */

        mIsControlByAI = false;
        mIsControlRotateByAI = true;

        SetIsOver(true);
        mSpaceSpeed = 0.95f;
        StartBreak();

        m_IsRefreshMine = false;

        //通知之毁灭
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_DESTROY, m_CarType);
        // 毁灭特效
        m_DestroySelfAudio.Play();
        if (mHurtEffect != null)
        {
            mHurtEffect.ShowDestroyEffect();
        }
    }



    protected override void Update()
    {
        base.Update();
        UpdateMineAttack();
        UpdateDynamicSpeed();
    }
    
    //地雷攻击刷新
    private void UpdateMineAttack()
    {
        if (!m_IsRefreshMine)
        {
            return;
        }
        // The timer starts at 8 against a period of 15, so the first mine attack comes about 7
        // seconds after the start event and later ones every 15 seconds; resetting to 0 drops the
        // frame's overshoot.
        m_MineAttackTimer += Time.deltaTime;

        if (m_MineAttackTimer > m_MineAttackTime)
        {
            m_MineAttackTimer = 0;
            m_AttackPos.SetInitAttack();
        }
    }

    private void UpdateDynamicSpeed()
    {
        // When the tank's rank number is higher than the main player's, the factor from the last
        // update is kept.
        if (mCurrentRankNumber > m_MainPlayer.mCurrentRankNumber)
        {
            return;
        }
        mSpeedDecayWithDistance = 1;
        // This is a squared distance, so the thresholds 140000 and 700000 are about 374 and 837
        // units.
        mCacheDistance = (mCurrentTransform.position - m_MainPlayer.transform.position).sqrMagnitude;
        if (mCacheDistance > 700000)
        {
            // The factor falls linearly from 0.5 just past 700000 to 0.1 at 1400000 and stays at
            // 0.1 beyond; for example, 1050000 gives 0.1 + 0.4 * 0.5 = 0.3.
            mSpeedDecayWithDistance = 0.1f + 0.4f * (1 - Mathf.Clamp01((mCacheDistance - 700000) / (700000)));
        }
        else if(mCacheDistance > 140000)
        {
            // The factor falls from 1.0 at 140000 to 0.5 at 380000 and holds 0.5 up to 700000; for
            // example, 260000 gives 0.5 + 0.5 * 0.5 = 0.75.
            mSpeedDecayWithDistance = 0.5f + 0.5f * (1 - Mathf.Clamp01((mCacheDistance - 140000) / (240000)));
        }
        else
        {
            mSpeedDecayWithDistance = 1.0f;
        }
    }

    protected override void InitMaxSpeed()
    {
        // Example: a base max of 100 and a factor of 0.75 give 75; with No2 active, an upgrade of
        // 0.2 and no overtake bonus, the real max is 1.2 * 75 = 90 plus the flat extra for the No2
        // level.
        mMaxSpeed = mParameter.GetMaxSpeed() * mSpeedDecayWithDistance;

        if (GetIsRunNo2())
        {
            mRealMaxSpeed = (mParameter.GetNo2MaxSpeedUp() + 1 + mOverTakeMaxSpeedAdd) * mMaxSpeed + mParameter.GetExterNo2MaxSpeed(GetNo2Level());
        }
        else
        {
            mRealMaxSpeed = mMaxSpeed;
        }

    }
    #endregion
    /*-----------------------Function-----------------------*/
    #region AuxiliaryFunction

    //自动超车最大速度的加成
    protected override void CheckIsOverTakedPlayer()
    {
    }

    #endregion
}
