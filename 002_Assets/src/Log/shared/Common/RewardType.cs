/// <summary>
/// Reward kinds, 0 to 3; RewardElemInfo tests ATTR and ITEM.
/// </summary>
public enum RewardType
{
    ATTR,
    CAR,
    GIRL,
    ITEM,
}
