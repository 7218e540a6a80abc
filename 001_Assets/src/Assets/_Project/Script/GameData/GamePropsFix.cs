/*
 * Repair pickup: a trigger hit while active calls ActiveProps, then sends a Fix event carrying
 * m_AddValue and the prop's position to the car that touched it.
 */
using UnityEngine;

public class GamePropsFix : GamePropsBase {
    public float m_AddValue;
    public GameObject m_EffectNode;
    protected override void Awake() {
        base.Awake();
        m_PropsType = EPropsType.Fix;
    }
    public void HitTrigger(GamePropsTrigger Target) {
        if (!m_IsActive) {
            return;
        }
        ActiveProps(Target.m_CurrentInfo.gameObject.transform);
        // m_CacheSendInfo is reused across hits, so every field the listener reads is overwritten
        // here.
        m_CacheSendInfo.m_Target = Target.m_CurrentInfo.gameObject;
        m_CacheSendInfo.m_PropsType = EPropsType.Fix;
        m_CacheSendInfo.pSender = m_AddValue;
        m_CacheSendInfo.pSubSender = this.transform.position;
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS, m_CacheSendInfo);
    }


    public override void ActiveProps(Transform Target) {
        base.ActiveProps(Target);
    }
}
