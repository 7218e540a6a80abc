/*
 * Two team join types, valued 0 and 1 by declaration order.
 */
namespace zenvodor.app.team
{
    public enum GroupJoinType
    {
        GROUP_JOIN_TYPE_VERIFY_INSTANT,
        IMMED_JOIN,
    }
}
