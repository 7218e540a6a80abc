/*
 * Spawns a pair of boss missiles whenever the boss missile event arrives, one launched from the
 * left attack transform and one from the right. BossAttackSendInfo packs the two callbacks, the
 * target and both launch transforms into the single event argument. OnHandleAttackMission unpacks
 * that argument into SetAttack. Each missile comes from GamePropsManager, gets a random path from
 * GetRandomPath, and is reparented under this object. The boss car reference is filled only after
 * the level-init-finished event arrives.
 */
using UnityEngine;

public class BossAttackSendInfo
{
    public RegistFunction m_CallBack;
    public RegistFunction m_HideCallback;
    public GameObject m_AttackTarget;
    public Transform m_LeftAttackPos;
    public Transform m_RightAttackPos;

    public BossAttackSendInfo(RegistFunction CallBack, RegistFunction HideCallBack, GameObject AttackTarget, Transform LeftAttackPos, Transform RightAttackPos)
    {
        m_CallBack = CallBack;
        m_HideCallback = HideCallBack;
        m_AttackTarget = AttackTarget;
        m_LeftAttackPos = LeftAttackPos;
        m_RightAttackPos = RightAttackPos;
    }
}

public class BossAttackPlayer : PlayerAttackPos
{
    /// <summary>
    /// Read from the parent's GameCarTank when the level finishes initialising, and null before
    /// that.
    /// </summary>
    GameCarTank m_BossFather;

    protected virtual void OnEnable()
    {
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnListenInitLevel);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_BOSS_ATK_MISSILE, OnHandleAttackMission);
    }

    protected virtual void OnDisable()
    {
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnListenInitLevel);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_BOSS_ATK_MISSILE, OnHandleAttackMission);
    }

    object OnListenInitLevel(object pSender)
    {
        m_BossFather = transform.parent.GetComponent<GameCarTank>();
        return null;
    }

    object OnHandleAttackMission(object pSender)
    {
        // The cast expects the sender to pass a BossAttackSendInfo; any other argument throws
        // InvalidCastException.
        BossAttackSendInfo tInfo = (BossAttackSendInfo)pSender;
        SetAttack(tInfo.m_CallBack, tInfo.m_HideCallback, tInfo.m_AttackTarget, tInfo.m_LeftAttackPos, tInfo.m_RightAttackPos);
        return null;
    }

    public void SetAttack(RegistFunction Callback, RegistFunction HideCallback, GameObject AttackTarget, Transform LeftAttackPos, Transform RightAttackPos)
    {
        GamePropsMissionBoss ProsMission = GamePropsManager.Singleton().GetNewProps(m_MissionPrefab) as GamePropsMissionBoss;
        // If the pool yields nothing for the first missile, neither missile is launched.
        if (ProsMission == null) { return; }

        PathSaveNode Path = GetRandomPath();
        ProsMission.InitWithPos(this, AttackTarget, LeftAttackPos, Path.Path, Path.ActionTime, Callback, HideCallback);
        OtherTool.FixTransformParentWithOutLayer(transform, ProsMission.transform);

        // The second missile shares the same callback pair, draws its own random path and starts
        // from the right launch point.
        ProsMission = GamePropsManager.Singleton().GetNewProps(m_MissionPrefab) as GamePropsMissionBoss;
        Path = GetRandomPath();
        ProsMission.InitWithPos(this, AttackTarget, RightAttackPos, Path.Path, Path.ActionTime, Callback, HideCallback);
        OtherTool.FixTransformParentWithOutLayer(transform, ProsMission.transform);
    }
}
