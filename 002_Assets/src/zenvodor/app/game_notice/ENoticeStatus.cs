/*
 * Has a single member, EN_INVALID, with value 0.
 */
namespace zenvodor.app.game_notice
{
    public enum ENoticeStatus
    {
        EN_INVALID,
    }
}
