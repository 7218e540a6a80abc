/*
 * Maps a condition type to the raw number taken from a race result, for the value-bar rows. Time
 * is converted from m_CostTime by integer division by 100, e.g. 12345 becomes 123. Any other type
 * logs an error and returns 0. The int result is widened to float on return.
 */
using UnityEngine;

public class UIResultRight0stMgrBase : UIResultRightMgrBase
{
    public float m_ItemGradient = -30f;

    public static float ValueByTypeAndInfo(zenvodor.app.scene.InsConditionType vType, StructResult_Info vInfo)
    {
        int tempValue = 0;
        switch (vType)
        {
            case zenvodor.app.scene.InsConditionType.CTP_SeLeBrity:
                {
                    tempValue = (int)vInfo.m_GoldCount;break;
                }
            case zenvodor.app.scene.InsConditionType.CTP_Second:
                {
			        tempValue = vInfo.m_PlayerInfo.m_CostTime / 100;break;
                }
            case zenvodor.app.scene.InsConditionType.CTP_MaxDrift:
                {
			        tempValue = vInfo.m_PlayerInfo.m_CollideTimes;break;
                }
            case zenvodor.app.scene.InsConditionType.CTP_DriftStreak:
                {
			        tempValue = vInfo.m_PlayerInfo.m_CurrentNo2Times;break;
                }
            case zenvodor.app.scene.InsConditionType.CTP_MaxSpeed:
                {
			        tempValue = vInfo.m_PlayerInfo.m_CurrentMaxSpeed;break;
                }
            default:
                Debug.LogError("unhandle type:" + vType);
                break;
        }
        return tempValue;
    }

	
}
