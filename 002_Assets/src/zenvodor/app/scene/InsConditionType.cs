/*
 * Ten values numbered 0 to 9 in declaration order, from CTP_DriftStreak at 0 to IntegralPVP at 9.
 */
namespace zenvodor.app.scene
{
    public enum InsConditionType
    {
        CTP_DriftStreak,
        CTP_MaxDrift,
        CTP_MaxSpeed,
        CTP_Score,
        CTP_SeLeBrity,
        CTP_Second,
        GoldCount,
        INS_COND_BEAT_ALL,
        INS_COND_BEAT_RIVAL,
        IntegralPVP,
    }
}
