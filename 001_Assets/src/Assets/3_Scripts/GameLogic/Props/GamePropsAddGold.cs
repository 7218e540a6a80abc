/*
 * A gold pickup: when the car touches it while active, the base pickup animation starts and a
 * props event carries m_AddValue as the gold amount.
 */
using UnityEngine;


public class GamePropsAddGold : GamePropsBase
{
    public int m_AddValue;

    public GameObject m_EffectNode;

   protected override void Awake()
    {

        base.Awake();
        m_PropsType = EPropsType.AddGold;

    }

    public void HitTrigger(GamePropsTrigger Target)
    {
        if (!m_IsActive)
            return;

		ActiveProps(Target.m_CurrentInfo.gameObject.transform);
        
        
        m_CacheSendInfo.m_Target = Target.m_CurrentInfo.gameObject;
        m_CacheSendInfo.m_PropsType = EPropsType.AddGold;
        // The amount is boxed into the shared payload's pSender.
        m_CacheSendInfo.pSender = m_AddValue;
        
        
        
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS, m_CacheSendInfo);

        
    }

    
    public override void ActiveProps(Transform Target)
    {
        base.ActiveProps(Target);
        
       
    }

    

}
