
/// <summary>
/// 全局玩家简要数据 (名字, 头像), 按需向服务器请求后缓存
/// </summary>
public class playerGlobalData
{
    public uint char_id;
    public uint pic_id;
    public string name = string.Empty;
}
