// 腾讯MSDK被拉起(唤醒)时的结果
public class WakeupRet
{
    /// <summary>
    /// Result of the wakeup; eFlag_Succ, which is zero, is also the default.
    /// </summary>
    public TencentFlag flag;
    public EPlatform platform;
    public string media_tag_name;
    public string open_id;
    public string desc;
}
