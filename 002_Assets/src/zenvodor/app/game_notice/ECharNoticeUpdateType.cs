/*
 * Has a single member, ECNGT_FULL, with value 0.
 */
namespace zenvodor.app.game_notice
{
    public enum ECharNoticeUpdateType
    {
        ECNGT_FULL,
    }
}
