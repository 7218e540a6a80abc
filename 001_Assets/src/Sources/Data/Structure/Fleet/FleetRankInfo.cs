/*
 * Fills the generic ranking fields from the server's fleet rank element: char_idx gets the fleet
 * id, ranking gets the rank and score gets the shown points, alongside the fleet's own copies of
 * them.
 */
using static zenvodor.protocol.ss2c;

/// <summary>
/// 车队排行榜子项 (char_idx 为车队id, score 为车队积分)
/// </summary>
public class FleetRankInfo : RankItemInfo
{
    public uint fleet_id;
    public string fleet_name = string.Empty;
    public uint master_char_idx;
    public string master_name = string.Empty;
    public uint member_count;
    public byte lv;

    public void Init(RepCarTeamRankListElem data)
    {
        fleet_id = data.team_idx;
        char_idx = data.team_idx;
        fleet_name = data.team_name;
        name = data.team_name;
        master_char_idx = data.master_char_idx;
        master_name = data.master_name;
        ranking = data.rank;
        score = data.show_integer;
        member_count = data.member_count;
        lv = data.lv;
    }
}
