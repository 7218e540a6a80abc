/// <summary>
/// Girl selection and unlock codes at GIRL plus 0 and 1.
/// </summary>
public class EventGirl
{
	public uint SELECT_GIRL = EventFrameWork.GIRL + 0x00000000;
    public uint OPEN_NEW_GIRL = EventFrameWork.GIRL + 0x00000001;
}
