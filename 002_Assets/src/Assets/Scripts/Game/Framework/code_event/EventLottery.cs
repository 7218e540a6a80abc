/// <summary>
/// One lottery event code, equal to EventFrameWork.LOTTERY itself.
/// </summary>
public class EventLottery
{
	public uint EVENT_LOTTERY_COMEBACK = EventFrameWork.LOTTERY + 0x0000000;
}
