/// <summary>
/// Task add, delete, update and award-draw codes at TASK plus 0 to 3.
/// </summary>
public class EventTask
{
	public uint TASK_ADD = EventFrameWork.TASK + 0x00000000;
	public uint TASK_DEL = EventFrameWork.TASK + 0x00000001;
	public uint TASK_UPDATE = EventFrameWork.TASK + 0x00000002;
	public uint TASK_DRAW_AWARD = EventFrameWork.TASK + 0x00000003;
	
}
