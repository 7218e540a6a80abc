/// <summary>
/// Drive-level update code at USER plus 1; offset 0 is not assigned here.
/// </summary>
public class EventUserOpt
{
    public uint USER_UPDATE_DRIVE_LV = EventFrameWork.USER + 0x00000001;
}
