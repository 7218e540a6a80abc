/*
 * Drive results; EDRIVE_OK is another name for DRT_SUCCESS, and both are 0.
 */
namespace zenvodor.app.unit
{
    public enum DriveResultType
    {
        DRT_SUCCESS = 0,
        EDRIVE_OK = DRT_SUCCESS,
    }
}
