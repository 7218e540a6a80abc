/// <summary>
/// Item event codes at ITEM plus 1 to 3; offset 0 is not assigned here.
/// </summary>
public class EventItem
{
	public uint UPDATE_ITEM_COUNT = EventFrameWork.ITEM + 0x0000001;
	public uint DEL_ITEM = EventFrameWork.ITEM + 0x0000002;
	public uint UPDATE_ITEM_DATA = EventFrameWork.ITEM + 0x0000003;
	
}
