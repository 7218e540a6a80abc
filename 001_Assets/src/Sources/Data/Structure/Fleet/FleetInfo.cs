/*
 * Holds one fleet's list data copied from a server element and derives limits from the fleet level
 * config. Init ignores null input and otherwise overwrites every field. The config-based
 * properties look up the config on each read and give 0 when lv has no config. isMaxLevel is true
 * when lv + 1 has no config.
 */
using zenvodor.app.team;
using static zenvodor.protocol.ss2c;

/// <summary>
/// 车队数据 (车队列表子项, 也是 FleetMyData 的基类).
/// 人数上限, 管理人数, 副本数, 维护与升级费用取自当前等级的车队等级配置.
/// </summary>
public class FleetInfo
{
    public uint fleet_id;
    public string name = string.Empty;
    public byte lv;
    public uint leader_id;
    public string leader_name = string.Empty;
    public int morale_index;
    public uint member_count;
    public GroupJoinType join_type;

    public void Init(RepCarTeamListElem data)
    {
        if (data == null)
            return;
        fleet_id = data.team_idx;
        name = data.team_name;
        lv = data.team_lv;
        leader_id = data.master_char_idx;
        leader_name = data.master_name;
        morale_index = data.morale_index;
        member_count = data.member_count;
        join_type = data.join_type;
    }

    FleetLvConfigInfo lvConfig
    {
        get { return DataConfigFleetLv.Singleton().GetConfigInfo(lv); }
    }

    //人数上限
    public uint maxPerson
    {
        get { return lvConfig == null ? 0 : (uint)lvConfig.person; }
    }

    //管理人数上限
    public uint maxManageNum
    {
        get { return lvConfig == null ? 0 : (uint)lvConfig.Board_Num; }
    }

    //副本数
    public uint copyNum
    {
        get { return lvConfig == null ? 0 : (uint)lvConfig.Map_Num; }
    }

    //维护费用
    public uint maintainCost
    {
        get { return lvConfig == null ? 0 : (uint)lvConfig.Keep_Value; }
    }

    //升级费用
    public uint upgradeCost
    {
        get { return lvConfig == null ? 0 : (uint)lvConfig.Up_Value; }
    }

    //入队所需声望
    public uint morale
    {
        // Reads the required reputation from the CarTeam_Worth table at morale_index.
        get { return DataConfigGame.CarTeam_Worth[morale_index]; }
    }

    public bool isFullMember
    {
        // When lv has no config, maxPerson is 0, so any fleet, even an empty one, counts as full.
        get { return member_count >= maxPerson; }
    }

    public bool isMaxLevel
    {
        get { return DataConfigFleetLv.Singleton().GetConfigInfo(lv + 1) == null; }
    }

    //禁止加入: 进团类型不是可加入的两种 (需验证, 立即加入) 之一
    public bool isBan
    {
        get { return join_type != GroupJoinType.IMMED_JOIN && join_type != GroupJoinType.GROUP_JOIN_TYPE_VERIFY_INSTANT; }
    }
}
