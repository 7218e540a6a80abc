/// <summary>
/// Data event codes, each EventFrameWork.DATA plus a consecutive offset from 0x00 to 0x0E, covering
/// failure, copy, update, web log and ranking-clean notifications.
/// </summary>
public class EventData
{
    /// <summary>
    /// The five failure codes take offsets 0 to 4.
    /// </summary>
    public uint EVENT_DATA_FAIL_UPDATEFILE = EventFrameWork.DATA + 0x00000000;
    public uint EVENT_DATA_FAIL_SETTASKLIST = EventFrameWork.DATA + 0x00000001;
    public uint EVENT_DATA_FAIL_GETLOCALLIST = EventFrameWork.DATA + 0x00000002;
    public uint EVENT_DATA_FAIL_GETSERVERLIST = EventFrameWork.DATA + 0x00000003;
    public uint EVENT_DATA_FAIL_SETLOCALLIST = EventFrameWork.DATA + 0x00000004;
    /// <summary>
    /// Copy and update each run start, status, single-file success, finished: copy at 5 to 8,
    /// update at 9 to 0x0C.
    /// </summary>
    public uint EVENT_DATA_STARTCOPY = EventFrameWork.DATA + 0x00000005;
    public uint EVENT_DATA_SETCOPYSTATUS = EventFrameWork.DATA + 0x00000006;
    public uint EVENT_DATA_SUCCESSCOPYSINGLEFILE = EventFrameWork.DATA + 0x00000007;
    public uint EVENT_DATA_FINISHEDCOPY = EventFrameWork.DATA + 0x00000008;
    public uint EVENT_DATA_STARTUPDATE = EventFrameWork.DATA + 0x00000009;
    public uint EVENT_DATA_SETUPDATESTATUS = EventFrameWork.DATA + 0x0000000A;
    public uint EVENT_DATA_SUCCESSUPDATESINGLEFILE = EventFrameWork.DATA + 0x0000000B;
    public uint EVENT_DATA_FINISHEDUPDATE = EventFrameWork.DATA + 0x0000000C;
    public uint EVENT_DATA_WEBLOG = EventFrameWork.DATA + 0x0000000D;

    /// <summary>
    /// 0x0E directly follows WEBLOG at 0x0D, so the next free offset is 0x0F.
    /// </summary>
    public uint EVENT_DATA_CLEAN_BIG_AWARD_RANKING = EventFrameWork.DATA + 0x0000000E;
}
