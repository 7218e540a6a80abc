/// <summary>
/// Ranking kinds, numbered 0 to 2 in declaration order.
/// </summary>
public enum RankType
{
    ClassicScore,
    CupCount,
    OnlinePK,
}
