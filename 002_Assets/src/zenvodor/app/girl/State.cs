/*
 * Has a single member, kUnlock, with value 0.
 */
namespace zenvodor.app.girl
{
    public enum State
    {
        kUnlock,
    }
}
