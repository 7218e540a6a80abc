/*
 * Drive level operations, implicitly valued 0-2 by declaration order.
 */
namespace zenvodor.app.unit
{
    public enum DriveLevelOptType
    {
        DLOT_SET_DEFAULT,
        DLOT_UPGRADE,
        EOPT_WAIT,
    }
}
