/// <summary>
/// 在线赛的奖励类型 (PVPReward.xml 的 MainType): 四人以内的单场赛, 多于四人的天梯赛.
/// </summary>
public enum GameMainType : uint
{
    COMPETITION_SINGLE = 1,
    COMPETITION_LADDER = 2,
}
