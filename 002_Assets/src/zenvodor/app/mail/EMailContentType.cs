/*
 * Seven values numbered 0 to 6 in declaration order, from BUSINESSMAN_MODE_START_EXPIRE to
 * TEAM_MODE_RANKING_ARRIVE.
 */
namespace zenvodor.app.mail
{
    public enum EMailContentType
    {
        BUSINESSMAN_MODE_START_EXPIRE,
        CAREER_MODE_START_EXPIRE,
        CLASSIC_MODE_CLEAR_4TH,
        DAILY_REWARD_RACE_MODE_CLEAR_NOTICE,
        FRIEND_ASK_ACCEPT,
        REWARD_MODE_END_EXPIRE,
        TEAM_MODE_RANKING_ARRIVE,
    }
}
