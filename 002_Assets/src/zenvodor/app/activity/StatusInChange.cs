/*
 * Two states, Gaming = 0 and StartUp = 1, in declaration order.
 */
namespace zenvodor.app.activity
{
    public enum StatusInChange
    {
        Gaming,
        StartUp,
    }
}
