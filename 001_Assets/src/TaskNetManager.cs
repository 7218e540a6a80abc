/// <summary>
/// 协议通讯
/// </summary>
public class TaskNetManager : DataUserBase
{
    private static TaskNetManager m_instance = null;
    public static TaskNetManager Instance
    {
        get
        {
            return m_instance;
        }
    }
    /// <summary>
    /// Each construction replaces Instance, which TaskDataManager.ReqGetTaskAward calls through;
    /// Instance is null until then.
    /// </summary>
    public TaskNetManager()
    {
        m_instance = this;
    }
    #region 网络发送
    public void ReqGetTaskAward(uint id, byte type, uint pos)
    {
        zenvodor.protocol.c2ss.ReqGetTaskAward req = new zenvodor.protocol.c2ss.ReqGetTaskAward();
        req.id = id;
        req.task_type = type;
        // pos is narrowed to a byte, so values above 255 keep only the low 8 bits.
        req.pos = (byte)pos;
        base.SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_GET_TASK_AWARD, req);
    }
    /// <summary>
    /// Sends a test request that sets progress_count for the given task.
    /// </summary>
    public void ReqTaskTest(uint id, byte type, uint progress)
    {
        zenvodor.protocol.c2ss.ReqTaskTest req = new zenvodor.protocol.c2ss.ReqTaskTest();
        req.task_id = id;
        req.task_type = type;
        req.progress_count = progress;
        base.SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TASK_TEST, req);
    }

    #endregion
}
