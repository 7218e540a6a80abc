/*
 * Drives a boss aircraft that flies along the scene's center path at a set distance from a target
 * player. It starts at m_StartDistance and m_StartHeight and eases down and forward after the
 * level-init event. It then opens, fires oil and triggers periodic mine attacks until game over or
 * until its HP runs out. Init must run before the first Update, because UpdateMove reads the path
 * manager, target and transforms that Init fetches. The flags m_IsStartLand, m_IsRefreshMine and
 * m_IsDestroy, shared by the event handlers and Update, switch between the landing, attack and
 * destroyed phases.
 */
using UnityEngine;

public class GameCarPlane : Controller
{
    public float m_TargetDistance = 200;
    public float m_StartDistance = -200;
    public float m_StartHeight = 30;
    public float m_OilAttackTime = 4;
    public float m_MineAttackTime = 15;
    /// <summary>
    /// Starts at 8 rather than 0, so with the default 15-second interval the first mine attack
    /// comes about 7 seconds after landing.
    /// </summary>
    private float m_MineAttackTimer = 8;

    public float m_HP = 3000;
    [HideInInspector]
    public float m_OriginHP;
    private GameSceneCenterPathManager m_PathManager;
    private GameCarPlayer m_TargetPlayer;
    private float m_CurrentHeight = 0;
    private float m_CurrentDistance = 0;
    private bool m_IsStartLand = false;
    private bool m_IsStartGame = false;
    private BossShootOilPath m_OilShoot;
    private BossAttackPos m_AttackPos;
    private bool m_IsRefreshMine = false;
    private Transform mCurrentTransform;
    private EffectCarDestroy mHurtEffect;
    private bool m_IsDestroy = false;

    private Transform m_LeanTransform;
    private Animation m_PlaneAni;
    private Game_Fix_Boss_Height m_Shadow;

    public AudioSource m_FlyAudio;
    public AudioSource m_OpenAudio;

    private float mCurrentLeanAngle;

    /// <summary>
    /// Every subscription here is mirrored in OnDisable, so deactivating the object on game end
    /// also detaches the handlers.
    /// </summary>
    void OnEnable()
    {
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH,     OnListenInitLevelFinish);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER,             OnListenGameOver);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_END,              OnListenGameEnd);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS,             OnHandleActiveProps);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP, OnListenGameStop);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, OnListenGameContinue);
    }

    void OnDisable()
    {
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH,   OnListenInitLevelFinish);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER,           OnListenGameOver);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_END,            OnListenGameEnd);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS,           OnHandleActiveProps);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP, OnListenGameStop);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, OnListenGameContinue);
    }

    private object OnListenGameStop(object pSender)
    {
        m_FlyAudio.Stop();
        return null;
    }

    private object OnListenGameContinue(object pSender)
    {
        m_FlyAudio.Play();
        return null;
    }

    public void Init(GameCarPlayer Target)
    {
        m_PathManager = GameSceneCenterPathManager.Singleton();
        m_TargetPlayer = Target;
        m_OilShoot = transform.GetComponentInChildren<BossShootOilPath>();
        m_CurrentDistance = m_StartDistance;
        m_CurrentHeight = m_StartHeight;
        // The target must have a child named BossAttackPos, because mine attacks are triggered on
        // it.
        m_AttackPos = Target.transform.FindChild("BossAttackPos").GetComponent<BossAttackPos>();
        mCurrentTransform = transform;
        mHurtEffect = GetComponentInChildren<EffectCarDestroy>();
        m_LeanTransform = transform.FindChild("Mesh");
        m_PlaneAni = m_LeanTransform.GetComponentInChildren<Animation>();
        m_Shadow = transform.GetComponentInChildren<Game_Fix_Boss_Height>();
        // The shadow height fix stays on while the aircraft is airborne and is switched off in
        // SetLand.
        m_Shadow.SetIsFixHeight(true);
        m_OriginHP = m_HP;
    }

    private object OnListenInitLevelFinish(object pSender)
    {
        m_IsStartLand = true;
        m_IsStartGame = false;
        m_FlyAudio.Play();
        return null;
    }

    private object OnListenGameOver(object pSender)
    {
        // Game over stops the oil and mine attacks and sets m_IsDestroy, so a later SetLand cannot
        // restart them.
        m_OilShoot.SetRefresh(false, 0);
        m_IsRefreshMine = false;
        m_IsDestroy = true;
        m_FlyAudio.Stop();
        return null;
    }

    private object OnListenGameEnd(object pSender)
    {
        gameObject.SetActive(false);
        return null;
    }

    private object OnHandInitBossAttackPos(object pSender)
    {
        m_AttackPos = m_AttackPos;
        return null;
    }

    public void SetBreak(GameObject Other)
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_DESTROY, ECarType.Pursue);
    }

    void Update()
    {
        UpdateLandAction();
        UpdateMove();
        UpdateMineAttack();
    }

    private void UpdateLandAction()
    {
        if (!m_IsStartLand) return;
        // Both values approach their targets exponentially, each frame moving by half the smoothed
        // frame time. At 60 fps the height loses about 0.8% per frame, so it is snapped to zero
        // once below 0.1.
        m_CurrentHeight = Mathf.Lerp(m_CurrentHeight, 0, Time.smoothDeltaTime * 0.5f);
        m_CurrentDistance = Mathf.Lerp(m_CurrentDistance, m_TargetDistance, Time.smoothDeltaTime * 0.5f);

        // The first frame under 0.5 calls SetLand, which sets m_IsRefreshMine. Later frames fall
        // through to the snap.
        if (m_CurrentHeight < 0.5f && !m_IsRefreshMine)
        {
            //开始出伸缩器及移动
            SetLand();
        }
        else if (m_CurrentHeight < 0.1f)
        {
            m_CurrentDistance = m_TargetDistance;
            m_CurrentHeight = 0;
            m_IsStartLand = false;
        }
    }

    /// <summary>
    /// 开始移动
    /// </summary>
    private void UpdateMove()
    {
        Vector3 CurrentDir, NextDir;
        // The position is the point m_CurrentDistance along the path from the player's closest
        // segment, raised by the current height. CurrentDir and NextDir are used as points, since
        // the aircraft's position is subtracted from them.
        transform.position = m_PathManager.GetNextPosWithDistance(m_TargetPlayer.mCurrentClosetIndex, m_TargetPlayer.mCurrentClosetIndex + 1, m_TargetPlayer.transform.position, m_CurrentDistance, out CurrentDir, out NextDir) + Vector3.up * m_CurrentHeight;

        mCurrentTransform.rotation = Quaternion.Lerp(mCurrentTransform.rotation, Quaternion.LookRotation(CurrentDir - mCurrentTransform.position), Time.deltaTime * 8f);

        // Only the yaw is kept after smoothing, so the body stays level.
        mCurrentTransform.localEulerAngles = new Vector3(0, mCurrentTransform.localEulerAngles.y, 0);

        //  计算背后角度
        float LeanCalAngle = OtherTool.GetAngle(mCurrentTransform.forward, NextDir - mCurrentTransform.position);

        // Lean scales with the player's speed. At speed 100 and an angle of 30 from GetAngle it is
        // 15, applied as a roll of -15 on the mesh.
        mCurrentLeanAngle = m_TargetPlayer.mCurrenMoveSpeed * LeanCalAngle/ 200;

        m_LeanTransform.localRotation = Quaternion.Lerp(m_LeanTransform.localRotation, Quaternion.Euler(new Vector3(0, 0, -mCurrentLeanAngle)), Time.deltaTime * 4f);
    }

    private void SetLand()
    {
        // Does nothing after destruction or game over.
        if (m_IsDestroy) return;
        m_IsRefreshMine = true;
        m_PlaneAni.Play();
        m_OpenAudio.Play();
        m_OilShoot.SetRefresh(true, m_OilAttackTime);
        m_Shadow.SetIsFixHeight(false);
    }

    /// <summary>
    /// 空中轰炸
    /// </summary>
    private void UpdateMineAttack()
    {
        if (!m_IsRefreshMine) return;
        m_MineAttackTimer += Time.deltaTime;

        // The timer restarts from zero after each attack, so later attacks come every
        // m_MineAttackTime seconds.
        if (m_MineAttackTimer > m_MineAttackTime)
        {
            m_MineAttackTimer = 0;
            m_AttackPos.SetInitAttack();
        }
    }

    /// <summary>
    /// 道具活动
    /// </summary>
    private object OnHandleActiveProps(object pSender)
    {
        StructPropsSendInfo mStructProps = (StructPropsSendInfo)pSender;

        // Props whose target is neither this aircraft nor one of its children are ignored.
        if (!mStructProps.m_Target.transform.IsChildOf(mCurrentTransform)) return null;

        EPropsType vType = mStructProps.m_PropsType;
        switch (vType)
        {
            case EPropsType.Mission:
                // For Mission props the payload is cast to the damage amount.
                SetMission((float)mStructProps.pSender);
                break;
        }

        return null;
    }

    private void SetMission(float HurtValue)
    {
        float CacheHP = m_HP;
        // HP is clamped to the range 0 to m_OriginHP, so a negative value heals but never above
        // the starting HP. For example, 3000 HP hit by 500 leaves 2500.
        m_HP = Mathf.Clamp(m_HP - HurtValue, 0, m_OriginHP);

        if (m_HP < 0.01f)
        {
            //直升机彻底爆炸
            SetDestroy();
        }
    }

    private void SetDestroy()
    {
        // Reports destruction with ECarType.Pursue, the same event SetBreak sends, and then stops
        // the oil and mine attacks.
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_DESTROY, ECarType.Pursue);

        if (mHurtEffect != null)
        {
            mHurtEffect.ShowDestroyEffect();
        }

        m_OilShoot.SetRefresh(false, 0);
        m_IsRefreshMine = false;
        m_IsDestroy = true;
    }
}
