/*
 * Posts car-team operation requests as web events. Instance creates an object on first use if none
 * was constructed, and each construction replaces the stored one.
 */
using static GameEvent;
using static zenvodor.protocol.c2ss;
using zenvodor.app.team;

/// <summary>
/// 车队 (测试用) 请求
/// </summary>
public class CarTeamNetManager : DataUserBase
{
    static CarTeamNetManager m_instance = null;
    public CarTeamNetManager()
    {
        m_instance = this;
    }

    public static CarTeamNetManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CarTeamNetManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// 修改车队副本状态与积分上限 (step 为 -1 时不改副本状态)
    /// </summary>
    public void ReqChangeInteger(int step, uint point)
    {
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.CAR_TEAM_EVENT_TYPE_INTEGER_CHANGE;
        // The unchecked cast sends -1 as 255 and wraps other values modulo 256; for example 300 is
        // sent as 44.
        req.car_team_instance_station = (byte)step;
        req.max_integer = point;
        SendEvent(WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, req);
    }
}
