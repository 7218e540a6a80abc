namespace zenvodor.app.team
{
    public enum PurviewType
    {
        PT_ADVANCED,
        PT_NORMAL,
        PURVIEW_DEFAULT,
        PURVIEW_TYPE_WATCH,
        TEAM_MEMBER,
        VICE_LEADER,
    }
}
