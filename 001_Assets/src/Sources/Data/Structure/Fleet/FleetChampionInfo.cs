
/// <summary>
/// 车队冠军榜子项: 某一届的冠军车队
/// </summary>
public class FleetChampionInfo : FleetRankInfo
{
    public uint instance_num;   //届数
}
