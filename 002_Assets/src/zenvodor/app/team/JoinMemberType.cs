/*
 * Join member kinds: JOIN_MEMBER_OTHER is 0 and JOIN_MEMBER_SELF is 1.
 */
namespace zenvodor.app.team
{
    public enum JoinMemberType
    {
        JOIN_MEMBER_OTHER,
        JOIN_MEMBER_SELF,
    }
}
