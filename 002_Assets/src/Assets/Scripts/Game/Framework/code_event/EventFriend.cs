/// <summary>
/// Friend and player-search codes, placed at MESSAGE_CENTER plus 0x10 to 0x12.
/// </summary>
public class EventFriend
{
	public uint EVENT_PLAYER_DETAIL_INFO = EventFrameWork.MESSAGE_CENTER + 0x00000010;
	public uint EVENT_FRIEND_UPDATE = EventFrameWork.MESSAGE_CENTER + 0x00000011;
    public uint EVENT_SEARCH_PLAYER_INFO = EventFrameWork.MESSAGE_CENTER + 0x00000012;
}
