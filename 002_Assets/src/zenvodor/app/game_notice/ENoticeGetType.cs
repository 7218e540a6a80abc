/*
 * Has a single member, ENGTT_NONE, set explicitly to 0.
 */
namespace zenvodor.app.game_notice
{
    public enum ENoticeGetType
    {
        ENGTT_NONE = 0,
    }
}
