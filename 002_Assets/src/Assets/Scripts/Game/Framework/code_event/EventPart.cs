/// <summary>
/// Part event codes at PART plus 0 to 4: main-unit star-up, then sub-unit star-up, grade-up, unpack
/// and equip.
/// </summary>
public class EventPart
{
	public uint EVENT_UP_STAR_MAIN_UNIT = EventFrameWork.PART + 0x000000;
	public uint EVENT_UP_STAR_SUB_UNIT = EventFrameWork.PART + 0x000001;
	public uint EVENT_UP_GRADE_SUB_UNIT = EventFrameWork.PART + 0x000002;
	public uint EVENT_UNPACK_SUB_UNIT = EventFrameWork.PART + 0x000003;
	public uint EVENT_EQUIP_SUB_UNIT = EventFrameWork.PART + 0x000004;

}
