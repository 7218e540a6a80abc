/*
 * Four values, 0 to 3, in declaration order from Del to QUIT.
 */
namespace zenvodor.app.scene
{
    public enum GroupOPType
    {
        Del,
        JOIN,
        OP_QUIT,
        QUIT,
    }
}
