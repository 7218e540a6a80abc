/*
 * Holds one fleet's row of the points ranking. Init copies the server's rank element, maxPerson
 * reads the member cap for lv from the fleet level config, and change wraps the row in a
 * RankItemInfo whose param points back to this object.
 */
using static zenvodor.protocol.ss2c;

/// <summary>
/// 车队积分排行子项
/// </summary>
public class FleetPointInfo
{
    public uint fleet_id;
    public string name = string.Empty;
    public uint leader_id;
    public string leader_name = string.Empty;
    public uint rank;
    public uint show_integer;   //车队积分
    public uint member_count;
    public byte lv;

    public void Init(RepCarTeamRankListElem data)
    {
        fleet_id = data.team_idx;
        name = data.team_name;
        leader_id = data.master_char_idx;
        leader_name = data.master_name;
        rank = data.rank;
        show_integer = data.show_integer;
        member_count = data.member_count;
        lv = data.lv;
    }

    //人数上限 (车队等级配置)
    public uint maxPerson
    {
        get
        {
            FleetLvConfigInfo config = DataConfigFleetLv.Singleton().GetConfigInfo(lv);
            // A level missing from the config gives a cap of 0.
            return config == null ? 0 : (uint)config.person;
        }
    }

    // 转成通用排行榜子项
    public RankItemInfo change()
    {
        RankItemInfo info = new RankItemInfo(fleet_id, name, rank, show_integer);
        info.param = this;
        return info;
    }
}
