/*
 * Has a single member, ENONE, set to 0.
 */
namespace zenvodor.app.mail
{
    public enum EMailCommandError
    {
        ENONE = 0,
    }
}
