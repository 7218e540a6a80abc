/*
 * Season award states, valued 0-2 in declaration order.
 */
namespace zenvodor.app.team
{
    public enum CarTeamAwardState
    {
        DREW_SEASON,        // 本届奖励已领
        CAN_DRAW_SEASON,    // 本届奖励可领
        NO_SEASON_AWARD,    // 本届没有奖励
    }
}
