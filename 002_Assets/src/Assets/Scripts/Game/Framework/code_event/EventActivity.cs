/// <summary>
/// Activity update and close codes at ACTIVITY plus 0 and 1.
/// </summary>
public class EventActivity
{
    public uint ACT_UPDATE = EventFrameWork.ACTIVITY + 0x00000000;
    public uint CLOSE_ACTIVITY = EventFrameWork.ACTIVITY + 0x00000001;
}
