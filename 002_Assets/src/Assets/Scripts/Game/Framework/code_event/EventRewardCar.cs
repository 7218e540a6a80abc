/// <summary>
/// Reward-car close code at ACTIVITY plus 0x10, beside EventActivity's codes.
/// </summary>
public class EventRewardCar
{
    public uint CLOSE_REWARDCAR = EventFrameWork.ACTIVITY + 0x00000010;
}
