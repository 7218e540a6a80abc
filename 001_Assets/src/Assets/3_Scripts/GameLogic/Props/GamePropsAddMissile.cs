/*
 * A pickup that arms the player with missiles, together with PlayerMissileInfo, the count and
 * damage it hands on.
 */
using UnityEngine;


public class GamePropsAddMissile : GamePropsBase
{
    public GameObject m_EffectNode;
    public GameObject m_MissilePrefab;
    public int m_missileCount;
    public int m_damageHp;
    private GameObject m_owner;
    private GameObject m_seekTarget;
    private Transform m_transform;
    private float m_MoveHeight = 5.0f;

    protected override void Awake()
    {

        base.Awake();
        m_PropsType = EPropsType.AddMissile;
    }

    public void HitTrigger(GamePropsTrigger Target)
    {
        if (!m_IsActive || Target == null)
            return;

        ActiveProps(Target.m_CurrentInfo.gameObject.transform);

        m_CacheSendInfo.m_Target = Target.m_CurrentInfo.gameObject;
        m_CacheSendInfo.m_PropsType = m_PropsType;

        // A new PlayerMissileInfo is sent on its own with the missile event; the cached payload
        // also keeps a reference to it in pSender.
        PlayerMissileInfo info = new PlayerMissileInfo();
        info.m_damageHp = (uint)m_damageHp;
        info.m_missileCount = (uint)m_missileCount;
        m_CacheSendInfo.pSender = info;

        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TRIGGER_ATK_MISSILE, info);
    }


    public override void ActiveProps(Transform Target)
    {
        base.ActiveProps(Target);
    }

    /// <summary>
    /// Removes the whole GameObject directly with Object.Destroy rather than through
    /// GamePropsManager.
    /// </summary>
    public void Destroy()
    {
        Object.Destroy(gameObject);
    }
}

public class PlayerMissileInfo
{
    public uint m_missileCount;
    public uint m_damageHp;
}
