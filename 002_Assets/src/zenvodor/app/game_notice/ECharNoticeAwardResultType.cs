/*
 * Has a single member, ECNART_INVALID, with value 0.
 */
namespace zenvodor.app.game_notice
{
    public enum ECharNoticeAwardResultType
    {
        ECNART_INVALID,
    }
}
