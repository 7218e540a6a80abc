/// <summary>
/// Fleet event codes, each EventFrameWork.FLEET plus a hex offset; the offsets are not contiguous.
/// </summary>
public class EventFleet
{
    public uint EVENT_FLEET_RANK_LIST = EventFrameWork.FLEET + 0x00000000;
    public uint EVENT_FLEET_CHAMPION_LIST = EventFrameWork.FLEET + 0x00000001;
    public uint EVENT_FLEET_RANK_DATA_UPDATE = EventFrameWork.FLEET + 0x00000002;
    public uint EVENT_FLEET_LIST_UPDATE = EventFrameWork.FLEET + 0x00000003;
    public uint EVENT_FLEET_LEVEL_LIST_UPDATE = EventFrameWork.FLEET + 0x00000004;
    public uint EVENT_FLEET_POINT_LIST_UPDATE = EventFrameWork.FLEET + 0x00000005;

    /// <summary>
    /// Offset 6 is not taken: FREE follows POINT_LIST_UPDATE at 5 with 7.
    /// </summary>
    public uint EVENT_FLEET_FREE = EventFrameWork.FLEET + 0x00000007;

    public uint EVENT_FLEET_NOTICE_MEMBER_JOIN = EventFrameWork.FLEET + 0x00000008;
    public uint EVENT_FLEET_NOTICE_MEMBER_KICK = EventFrameWork.FLEET + 0x00000009;
    /// <summary>
    /// 0x10 is sixteen, so after MEMBER_KICK at 9 the offsets skip ten to fifteen and run from
    /// sixteen to 0x15, twenty-one.
    /// </summary>
    public uint EVENT_FLEET_CHANG_EMEMBER_POWER = EventFrameWork.FLEET + 0x00000010;
    public uint EVENT_FLEET_MEMBER_DONATE = EventFrameWork.FLEET + 0x00000011;
    public uint EVENT_FLEET_ADD_APPLY_LIST = EventFrameWork.FLEET + 0x00000012;
    public uint EVENT_FLEET_OPERATION_ERROR = EventFrameWork.FLEET + 0x00000013;
    public uint EVENT_FLEET_DATA_UPDATE = EventFrameWork.FLEET + 0x00000014;
    public uint EVENT_FLEET_RANK_AWARD_FINISHED = EventFrameWork.FLEET + 0x00000015;
}
