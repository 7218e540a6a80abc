/// <summary>
/// 成就变化通知的事件（RepAchievementChange.updata_event）
/// </summary>
public enum eAchievementChange_Event
{
    /// <summary> 领取了冲级奖励，praise_stage为新的阶段 </summary>
    Progress_Achieve = zenvodor.app.achievement.AchievementUpdataEvent.UPDATA_ACHIEVEMENT_EVENT_PRAISE_AWARD_STAGE,
}
