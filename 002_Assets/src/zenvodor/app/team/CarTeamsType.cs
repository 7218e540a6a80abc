/*
 * Team kinds: 0 for none, then FRIEND_TEAM 1 and WORLD_TEAM 2.
 */
namespace zenvodor.app.team
{
    public enum CarTeamsType
    {
        CAR_TEAMS_TYPE_NONE = 0,
        FRIEND_TEAM,
        WORLD_TEAM,
    }
}
