/*
 * A time-bonus pickup placed by GameSceneTimerManager, showing its time and gold values with two
 * 3D number fonts. It does not derive from GamePropsBase, so it has no pull-in animation.
 * HitTrigger fires only while active and when the manager allows its slot, then marks itself used,
 * tells the manager, hides the time digits and sends both values as text.
 */
using UnityEngine;

public class GamePropsAddTime : Controller
{
    public float m_CurrentDistance;

	public float m_AddTimeValue;
    public int m_AddRewardValue;

    public int m_PathNodeIndex;

    EPropsType m_PropsType;
	protected StructPropsSendInfo m_CacheSendInfo = new StructPropsSendInfo();
	
	GameSceneTimerManager m_Father;
	
	int m_PosID;

    bool m_IsActive = true;


    public GamePropsFont_3D mTimeFont;
    public GamePropsFont_3D mGoldFont;

    void Awake()
    {
        m_PropsType = EPropsType.AddTime;
        
    }

	public void InitWithFather(GameSceneTimerManager Father , int NodeIndex , float CurrentDistance , float CurrentTime , int CurrentReward ,int Pos)
	{
		m_Father = Father;
		m_PosID = Pos;
		m_CurrentDistance = CurrentDistance;
		m_AddTimeValue = CurrentTime;
        m_AddRewardValue = CurrentReward;
        m_PathNodeIndex = NodeIndex;

        mTimeFont.InitWithNumber((int)m_AddTimeValue);
        mGoldFont.InitWithNumber(m_AddRewardValue);
	}

    public void SetIsActiveTime(bool IsActive)
    {
        mTimeFont.gameObject.SetActive(IsActive);
    }

	public void HitTrigger(GamePropsTrigger Target)
    {
        if (!m_IsActive)
            return;
		if (!m_Father.GetIsCouldActiveWithPos(m_PosID))
			return;
		
		ActiveProps(Target.transform);

        
        
        m_CacheSendInfo.m_Target = Target.m_CurrentInfo.gameObject;
        m_CacheSendInfo.m_PropsType = EPropsType.AddTime;
        // Sent as "time,reward" text, e.g. 5 and 100 become "5,100".
        m_CacheSendInfo.pSender = string.Concat(m_AddTimeValue, ",", m_AddRewardValue);
        
        
        
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS, m_CacheSendInfo);

        
     
       
    }


	void ActiveProps(Transform Target)
	{
		// Nothing in this class sets m_IsActive back to true, so each instance fires once.
		m_IsActive = false;
		m_Father.ActiveTimerWithPos(m_PosID);
		SetIsActiveTime(false);
	}


}
