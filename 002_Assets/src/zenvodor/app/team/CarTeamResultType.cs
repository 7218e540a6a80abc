/*
 * Car-team failure results, implicitly valued 0-8 in declaration order, so IN_GROUP_COOLING is 0.
 */
namespace zenvodor.app.team
{
    public enum CarTeamResultType
    {
        IN_GROUP_COOLING,
        MEMBER_IS_MAX,
        NOT_ENOUGH_BRAVERY,
        NOT_ENOUGH_MONEY,
        NOT_ONLINE,
        RESULT_GROUP_APPLY_OVER,
        RESULT_GROUP_LEVER_MAX,
        RESULT_GROUP_NOT_FIT_LEVEL,
        RESULT_GROUP_POSITION_ERROR,
    }
}
