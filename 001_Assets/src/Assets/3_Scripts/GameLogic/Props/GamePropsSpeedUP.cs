/*
 * A speed-boost pickup whose m_AddValue chooses the boost level sent in the props event, with
 * m_AddTime as the payload.
 */
using UnityEngine;


public class GamePropsActiveSpeedUP : GamePropsBase
{
    public GameObject m_EffectNode;

    public int m_AddValue = 1;
    public float m_AddTime = 2f;


    protected override void Awake()
    {

        base.Awake();
        m_PropsType = EPropsType.SpeedUP_1;

    }

	public void HitTrigger(GamePropsTrigger Target)
    {
        if (!m_IsActive)
            return;

		ActiveProps(Target.m_CurrentInfo.gameObject.transform);
        
        
        m_CacheSendInfo.m_Target = Target.m_CurrentInfo.gameObject;
        // Values 1, 2 and 3 map to SpeedUP_1 to SpeedUP_3; any other value falls back to
        // SpeedUP_1.
        switch(m_AddValue)
        {
            case 1:
                m_CacheSendInfo.m_PropsType = EPropsType.SpeedUP_1; break;
            case 2:
                m_CacheSendInfo.m_PropsType = EPropsType.SpeedUP_2; break;
            case 3:
                m_CacheSendInfo.m_PropsType = EPropsType.SpeedUP_3; break;

            default:
                m_CacheSendInfo.m_PropsType = EPropsType.SpeedUP_1;
                break;
        }
        m_CacheSendInfo.pSender = m_AddTime;
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS, m_CacheSendInfo);
    }


    /// <summary>
    /// Empty, so the mesh is not pulled in and m_IsActive stays true after a pickup.
    /// </summary>
    public override void ActiveProps(Transform Target)
    {
    }



}
