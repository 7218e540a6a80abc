/// <summary>
/// Codes that stop and resume input, at INPUT plus 0 and 1.
/// </summary>
public class EventInput
{
    public uint EVENT_INPUT_STOP_INPUT = EventFrameWork.INPUT + 0;
    public uint EVENT_INPUT_RESUME_INPUT = EventFrameWork.INPUT + 1;

}
