/// <summary>
/// Purchase start and end codes at SHOP plus 1 and 2.
/// </summary>
public class EventShop
{


    public uint BUY_RMB_START = EventFrameWork.SHOP + 0x0000001;
    public uint BUY_RMB_END = EventFrameWork.SHOP + 0x0000002;


}
