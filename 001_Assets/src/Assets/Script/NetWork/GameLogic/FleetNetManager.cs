/*
 * Builds car-team requests and hands them to SendEvent, which comes from DataUserBase. Each public
 * request method creates a fresh request object, fills only the fields its operation uses, calls
 * ToBin, and then calls SendEvent with the message id kMSGIDX_REQ_CAR_TEAM_OPERATION. Most methods
 * send ReqCarTeamOperation and pick the operation through event_type. The level-rank and placard
 * requests send their own message types under that same id. The only shared state is the static
 * instance reference.
 */
using static GameEvent;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.team;
using zenvodor.protocol;

public class FleetNetManager : DataUserBase
{

    /// <summary>
    /// Holds the most recently constructed manager and stays null until the constructor runs once.
    /// </summary>
    static FleetNetManager m_instance = null;
    public FleetNetManager()
    {
        // Each construction overwrites the static reference, so Instance points at whichever
        // manager was built last.
        m_instance = this;
    }

    public static FleetNetManager Instance
    {
        // Returns null if no manager has been constructed yet, so callers depend on construction
        // happening first.
        get 
        {
            return m_instance;
        }
    }
    /// <summary>
    /// 请求我的车队
    /// </summary>
    public void ReqMyCarTeamData()
    {
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.GET_MEMBER_LIST;
        req.ToBin();
        SendEvent(WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, req);
    }
    /// <summary>
    /// 发起申请加入车队 	
    /// </summary>
    public void ReqJoinCarTeam(uint team_id)
    {
        // Joining for oneself sets no char_idx, unlike the approval request below that shares the
        // JOIN_CAR_TEAM event.
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.JOIN_CAR_TEAM;
        req.join_member_type = JoinMemberType.JOIN_MEMBER_SELF;
        req.car_team_idx = team_id;
        req.ToBin();
        SendEvent(WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, req);
    }
    /// <summary>
    /// 明确同意成员加入车队
    /// </summary>
    public void ReqApplyMemberJoin(uint team_id, uint char_id)
    {
        // Uses the same JOIN_CAR_TEAM event as ReqJoinCarTeam and differs only by
        // JOIN_MEMBER_OTHER and the named character, so the two requests are told apart by
        // join_member_type.
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.JOIN_CAR_TEAM;
        req.join_member_type = JoinMemberType.JOIN_MEMBER_OTHER;
        req.car_team_idx = team_id;
        req.char_idx = char_id;
        req.ToBin();
        SendEvent(WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, req);
    }
    /// <summary>
    /// 队长设置成员权限
    /// </summary>
    public void ReqChangeMemberPower(uint char_id, byte pos, PurviewType purview_type)
    {
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.CHANGE_MEMBER_POWER;
        req.purview_type = purview_type;
        req.pos = pos;
        req.char_idx = char_id;
        req.ToBin();
        SendEvent(WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, req);
    }

    /// <summary>
    /// 队长踢人
    /// </summary>
    public void ReqKickMember(int pos, uint char_id)
    {
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.KICK_MEMBER;
        // The int position is narrowed to a byte, which keeps only the low 8 bits, so 257 is sent
        // as 1.
        req.pos = (byte)pos;
        req.char_idx = char_id;
        req.ToBin();
        SendEvent(WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, req);
    }
    /// <summary>
    /// 创建世界车队
    /// </summary>
    public void ReqCreateWorldCarTeam(string team_name, int morale_index)
    {
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.CREATE_WORLD_CAR_TEAM;
        req.team_name = team_name;
        // The caller's index is shifted by one before sending, so index 0 goes out as 1. After the
        // byte cast, 255 becomes 256 and wraps to 0.
        req.morale_index = (byte)(morale_index+1);
        req.ToBin();
        SendEvent(WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, req);
    }
    /// <summary>
    /// 成员退出队伍
    /// </summary>
    public void ReqQuitCarTeam()
    {
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.QUIT_CAR_TEAM;
        req.ToBin();
        SendEvent(WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, req);
    }

    /// <summary>
    /// 队长或副队长升级车队
    /// </summary>
    public void ReqUpgradeFleet(byte lv)
    {
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.UPGRADE_FLEET;
        req.fleet_lv = lv;
        req.ToBin();
        SendEvent(WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, req);
    }
    /// <summary>
    /// 队长或副队长维护车队
    /// </summary>
    public void ReqMaintainFleet()
    {
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.MEINTAIN_TEAM;
        req.ToBin();
        SendEvent(WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, req);
    }
    /// <summary>
    /// 捐献金钱
    /// </summary>
    public void ReqMoneyDonateFleet(uint money)
    {
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.DONATE_TEAM;
        req.alms_funds = money;
        req.ToBin();
        SendEvent(WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, req);
    }
    /// <summary>
    /// 队长或副队长修改车队设置
    /// </summary>
    public void ReqChangeFleetSet(int morale_index, GroupJoinType join_type)
    {
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.CHANGE_FLEET_MORALE;
        // Applies the same +1 shift as ReqCreateWorldCarTeam, so both requests encode morale the
        // same way.
        req.morale_index = (byte)(morale_index+1);
        req.join_type = join_type;
        req.ToBin();
        SendEvent(WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, req);
    }


    /// <summary>
    /// 请求车队列表
    /// </summary>
    public void ReqCarTeamList()
    {
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.GET_CAR_TEAM_LIST;
        req.ToBin();
        SendEvent(WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, req);
    }
    /// <summary>
    /// 请求车队等级榜
    /// </summary>
    public void ReqFleetLvList(uint begin, uint count)
    {
        // Uses its own request type with a starting rank and a count instead of an event_type, yet
        // it is sent under the same message id as the other operations.
        ReqCarTeamLevelRank req = new ReqCarTeamLevelRank();
        req.begin_ranking = begin;
        req.count = count;
        req.ToBin();
        SendEvent(WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, req);
    }
    /// <summary>
    /// 请求车队积分榜
    /// </summary>
    public void ReqFleetPointList()
    {
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.GET_CAR_TEAM_RANK;
        req.ToBin();
        SendEvent(WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, req);
    }
    /// <summary>
    /// 队长设置车队公告
    /// </summary>
    public void ReqSetGroupPlacard(string placard)
    {
        // Carries only the placard text and has no event_type. Like the level-rank request, it
        // relies on its own message type under the shared id.
        ReqSetGroupPlacard req = new ReqSetGroupPlacard();
        req.placard = placard;
        req.ToBin();
        SendEvent(WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, req);
    }

    /// <summary>
    /// 请求加入者申请列表
    /// </summary>
    public void ReqFleetApplyList(ulong list_id, uint page)
    {
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.GET_JOIN_WAIT_LIST;
        req.list_idx = list_id;
        // The page is narrowed from uint to byte, so pages above 255 wrap. For example, 256 is
        // sent as 0.
        req.page = (byte)page;
        req.ToBin();
        SendEvent(WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, req);
    }
    /// <summary>
    /// 请求我自己领取奖励
    /// </summary>
    public void ReqDrawAward()
    {
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        // Sends no season or team identifier, only the event type.
        req.event_type = CarTeamEventType.DRAW_SEASON_AWARD;
        req.ToBin();
        SendEvent(WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, req);
    }


}
