/*
 * Drive skill types valued 0-4, with EDRIVE_INVALID last at 5.
 */
namespace zenvodor.app.unit
{
    public enum DriveType
    {
        DT_REPONSE,
        DT_CONTROL,
        DT_DRIFT,
        DT_DOUBLE_INJECTION,
        DT_EXTREME_INJECTION,
        EDRIVE_INVALID,
    }
}
