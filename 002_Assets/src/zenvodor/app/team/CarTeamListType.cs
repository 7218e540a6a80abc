/*
 * Car-team list kinds; only World exists, valued 0.
 */
namespace zenvodor.app.team
{
    /**
    @brief 车队列表类型
    */
    public enum CarTeamListType
    {
        World,
    }
}
