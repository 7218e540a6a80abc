namespace zenvodor.app.team
{
    // A fleet member's rights. The member row's manage button names the vice leader's rights and a plain member's
    // PT_ADVANCED and PT_NORMAL (UIFleet2ManageMemberItem), FleetDataManager names them VICE_LEADER and TEAM_MEMBER.
    public enum PurviewType
    {
        PURVIEW_DEFAULT,
        PURVIEW_TYPE_WATCH,
        TEAM_MEMBER,
        VICE_LEADER,
        /// <summary>
        /// These are aliases: PT_NORMAL equals TEAM_MEMBER (2) and PT_ADVANCED equals VICE_LEADER
        /// (3).
        /// </summary>
        PT_NORMAL = TEAM_MEMBER,
        PT_ADVANCED = VICE_LEADER,
    }
}
