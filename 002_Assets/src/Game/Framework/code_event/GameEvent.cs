/// <summary>
/// Gathers one shared instance of each event-ID class into public static fields, so codes are read
/// as GameEvent.SceneEvent.EVENT_SCENE_LOADED or GameEvent.EventTencent.Event_Tencent_REQ_Pay. The
/// instances are built by static field initializers before any of these fields is first read.
/// Classes such as EventScene compute their codes from EventFrameWork bases at that moment. Several
/// fields share their type's name, e.g. EventPart and EventChat, which C# permits.
/// </summary>
public class GameEvent
{
	/// UIEvent
	public static EventUI UIEvent = new EventUI();
	/// <summary>
	/// Like every field here, these are writable static fields, so replacing an instance changes it
	/// for the whole program.
	/// </summary>
	public static EventWeb WebEvent = new EventWeb();
    public static EventSys SysEvent = new EventSys();

    //fight event
    public static EventFighting FightingEvent = new EventFighting();

    //data event
    public static EventData DataEvent = new EventData();

    //input Event
	public static EventInput InputEvent=new EventInput();

    //sceneEvent
	public static EventScene SceneEvent=new EventScene();

    //EventPart
    public static EventPart EventPart = new EventPart();

    //EventGreenHand
    public static EventGreenHand GreenHandEvent = new EventGreenHand();

    //EventChat
    public static EventChat EventChat = new EventChat();

    //EventFleet
    public static EventFleet EventFleet = new EventFleet();

    //EventFriend
    public static EventFriend EventFriend = new EventFriend();

    //EventLottery
    public static EventLottery EventLottery = new EventLottery();
	
	//EventItem
	public static EventItem EventItem = new EventItem();

    //EventGuide
    public static EventGuide EventGuide = new EventGuide();

    //EventTencent
    public static EventTencent EventTencent = new EventTencent();

    //EventGirl
    public static EventGirl EventGirl = new EventGirl();

    //EventUserOpt
    public static EventUserOpt EventUserOpt = new EventUserOpt();

    //EventTask
    public static EventTask EventTask = new EventTask();

    //EventActivity
    public static EventActivity EventActivity = new EventActivity();

    //EventRewardCar
    public static EventRewardCar EventRewardCar = new EventRewardCar();

    //EventWebView
    public static EventWebView EventWebView = new EventWebView();

    //EventShop
    public static EventShop EventShop = new EventShop();
}
