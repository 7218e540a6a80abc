/*
 * Has a single member, EONE_DEL, with value 0.
 */
namespace zenvodor.app.mail
{
    public enum EMailCommandType
    {
        EONE_DEL,
    }
}
