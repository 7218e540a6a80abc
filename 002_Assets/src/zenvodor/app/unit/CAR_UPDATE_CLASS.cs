/*
 * Three car part update classes, valued 0-2 in order.
 */
namespace zenvodor.app.unit
{
    public enum CAR_UPDATE_CLASS
    {
        PART_ENGING,
        PART_FORMANCE,
        PART_TURBINE,
    }
}
