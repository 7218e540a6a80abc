/// <summary>
/// Reward currencies: diamond 0, gold 1.
/// </summary>
public enum RewardElemType
{
    RT_DIAMOND,
    RT_GOLD,
}
