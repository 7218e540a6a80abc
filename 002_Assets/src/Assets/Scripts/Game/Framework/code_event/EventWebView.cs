/// <summary>
/// Web-view close code at ACTIVITY plus 0x11, after EventRewardCar's 0x10.
/// </summary>
public class EventWebView
{
    public uint CLOSE_WEBVIEW = EventFrameWork.ACTIVITY + 0x00000011;
}
