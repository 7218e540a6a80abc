/// <summary>
/// Scene event codes at SCENE plus 0 to 7: switch, unloaded, loaded, small-map and car-node change,
/// then will-load and two load-failure codes.
/// </summary>
public class EventScene
{
	public uint EVENT_SCENE_SWITCH = EventFrameWork.SCENE + 0;
	public uint EVENT_SCENE_UNLOADED = EventFrameWork.SCENE + 1;
	public uint EVENT_SCENE_LOADED = EventFrameWork.SCENE + 2;
	public uint EVENT_SCENE_SMALLMAPWORK = EventFrameWork.SCENE + 3;
	public uint EVENT_SCENE_CAR_NODE_CHANGE = EventFrameWork.SCENE +4;

	public uint EVENT_SCENE_WILL_LOAD = EventFrameWork.SCENE + 5;
	public uint EVENT_SCENE_DOESNNOT_EXISTS = EventFrameWork.SCENE + 6;
	public uint EVENT_SCENE_MD5_NOTMATCH = EventFrameWork.SCENE + 7;
}
