/// <summary>
/// Guide update and menu-bar codes at GUIDE plus 0 and 1.
/// </summary>
public class EventGuide
{
    public uint EVENT_GUIDE_UPDATE = EventFrameWork.GUIDE + 0x00000000;
    public uint EVENT_GUIDE_OPEN_MENU_BAR = EventFrameWork.GUIDE + 0x00000001;
}
