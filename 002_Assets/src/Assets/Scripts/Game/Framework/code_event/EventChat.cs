/// <summary>
/// Chat event codes at offsets 0 and 1 past CHAT_FIRST.
/// </summary>
public class EventChat
{
    public uint EVENT_INFO_UPDATE = EventFrameWork.CHAT_FIRST + 0x00000000;
    public uint EVENT_GUIDE_CHAT_INFO_UPDATE = EventFrameWork.CHAT_FIRST + 0x00000001;
}
