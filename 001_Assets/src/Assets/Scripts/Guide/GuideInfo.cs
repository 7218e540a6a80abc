
/// <summary>
/// GuideInfo, 引导的一步 (Guide 配置的一行): 在哪个界面 (screenId), 指向哪个按钮 (btnName, 界面下的路径),
/// 说明文字和文字框上按钮的字, 是否强制 (遮住别处), 下一步 (0 为结束).
/// </summary>
public class GuideInfo
{
    public uint id;
    public string screenId = string.Empty;
    public string btnName = string.Empty;
    public string txt = string.Empty;
    public string btnTxt = string.Empty;
    public bool isForce;
    public uint nextId;
}
