/*
 * Invincibility pickup: a trigger hit while active calls ActiveProps, then sends a NoHurt event
 * with m_AddTime to the touching car through the shared m_CacheSendInfo.
 */
using UnityEngine;

public class GamePropsNoHurt : GamePropsBase {
    public float m_AddTime;
    public GameObject m_EffectNode;
    protected override void Awake() {
        base.Awake();
        m_PropsType = EPropsType.NoHurt;
    }

    public void HitTrigger(GamePropsTrigger Target) {
        if (!m_IsActive) {
            return;
        }
        ActiveProps(Target.m_CurrentInfo.gameObject.transform);
        m_CacheSendInfo.m_Target = Target.m_CurrentInfo.gameObject;
        m_CacheSendInfo.m_PropsType = EPropsType.NoHurt;
        m_CacheSendInfo.pSender = m_AddTime;
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS, m_CacheSendInfo);
    }
    public override void ActiveProps(Transform Target) {
        base.ActiveProps(Target);
    }
}
