/*
 * A lap pickup that sends m_AddValue in a props event tagged AddLap, taking the touching
 * GameObject directly.
 */
using UnityEngine;


public class GamePropsAddLap : GamePropsBase
{
    public EGameMainType[] mMainType;
    public EGameRuleType[] mSubType;

    public int m_AddValue;

    protected override void Awake()
    {

        base.Awake();
        m_PropsType = EPropsType.AddTime;

    }

    void Start()
    {
        
    }



    /// <summary>
    /// Both level listeners do nothing, so this prop is never hidden at level init or shown again
    /// at game start.
    /// </summary>
    protected override object OnListenInitLevelFinish(object pSender)
    {
        

        return null;
    }

    protected override object OnListenStartUI(object pSender)
    {
        

        return null;
    }



	public void HitTrigger(GameObject Target)
    {
        if (!m_IsActive)
            return;

        ActiveProps(Target.transform);
       
        
        m_CacheSendInfo.m_Target = Target;
        m_CacheSendInfo.m_PropsType = EPropsType.AddLap;
        m_CacheSendInfo.pSender = m_AddValue;
        
        
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS, m_CacheSendInfo);

    }


    /// <summary>
    /// Left empty, so no pull-in animation runs and m_IsActive stays true.
    /// </summary>
    public override void ActiveProps(Transform Target)
    {
        
    }

    

}
