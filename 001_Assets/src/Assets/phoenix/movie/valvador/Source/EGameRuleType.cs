// Rule (sub type) of a race level, the same numbers as the level's SubType (classic pursue is 13, mad man pursue 19).
public enum EGameRuleType
{
    None = 0,
    No2 = 11,
    Drift = 12,
    Pursue = 13,
    Mad_Race = 16,
    Mad_Shoot = 17,
    Mad_Drift = 18,
    Mad_Pursue = 19,
}
