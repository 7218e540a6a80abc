/*
 * Holds one fleet member or applicant and derives roles, protection and award state. The two Init
 * overloads fill different subsets of fields: the member form sets position and season score, and
 * the application form sets pvp score and apply time. Every other field keeps its default. isSelf
 * and isLeader compare against the current user and FleetMyData's leader on every read.
 */
using zenvodor.app.team;
using static zenvodor.protocol.ss2c;

/// <summary>
/// 车队成员数据 (成员列表, 申请列表)
/// </summary>
public class FleetMemberInfo
{
    public uint char_idx;
    public string name = string.Empty;
    public byte avatar_idx;
    public byte pos;
    public uint integer;                                //本届积分
    public uint[] branch_integer = new uint[4];         //各分项积分
    public uint pvp_score;
    public uint op_time;                                //入队时间
    public ulong apply_time;                            //申请时间
    public uint alms_funds;                             //捐献的经费
    public PurviewType purview_type = PurviewType.PURVIEW_DEFAULT;
    public CarTeamAwardState award_state = CarTeamAwardState.NO_SEASON_AWARD;

    public bool isSelf
    {
        get { return char_idx == DataUserManager.Singleton().GetUserInfo().ID; }
    }

    public bool isLeader
    {
        get { return char_idx == FleetMyData.Instance().leader_id; }
    }

    // 队长与副队长为管理
    public bool isManage
    {
        // The leader counts as management by id, even when purview_type is the default.
        get { return isLeader || purview_type == PurviewType.VICE_LEADER; }
    }

    public bool isMember
    {
        get { return !isManage; }
    }

    public bool hasPower
    {
        get { return isManage; }
    }

    // 入队保护期内 (不能被踢, 不能退出)
    public bool isKickAegisTime
    {
        // For example, an op_time of 1000 with a protect time of 3600 stays protected while server
        // time is below 4600.
        get { return op_time + DataConfigGame.CarTeam_ProtectTime > TimeUtils.CurrentServerTime; }
    }

    public bool nullAward
    {
        get { return award_state == CarTeamAwardState.CAN_DRAW_SEASON; }
    }

    public bool hadAward
    {
        get { return award_state == CarTeamAwardState.DREW_SEASON; }
    }

    public bool notAward
    {
        get { return award_state == CarTeamAwardState.NO_SEASON_AWARD; }
    }

    public void Init(CarTeamMemberData data)
    {
        char_idx = data.char_idx;
        name = data.name;
        avatar_idx = data.avatar_idx;
        pos = data.pos;
        integer = data.integer;
    }

    public void Init(RepGroupApplyListElem data)
    {
        char_idx = data.char_idx;
        name = data.name;
        avatar_idx = data.avatar_idx;
        pvp_score = data.pvp_score;
        apply_time = data.apply_time;
    }
}
