using zenvodor.protocol.rl2c;

/// <summary>
/// 车队等级排行子项
/// </summary>
public class FleetLvInfo
{
    public uint rank;
    public uint fleet_id;
    public string name = string.Empty;
    public byte lv;
    public uint funds;
    public uint leader_id;
    public string leader_name = string.Empty;

    /// <summary>
    /// Init leaves rank at its current value. Only the fleet and leader fields are copied.
    /// </summary>
    public void Init(CarTeamLevelElem data)
    {
        fleet_id = data.car_team_idx;
        name = data.name;
        lv = data.lv;
        funds = data.funds;
        leader_id = data.leader_id;
        leader_name = data.leader_name;
    }
}
