using Net;

/// <summary>
/// 物品使用的目标对象 (默认值: 作用于玩家自己)
/// </summary>
public struct UseDstObject
{
    public byte dst_type;       // 目标类型, 0 为自己
    public ulong dst_idx;       // 目标唯一id (如赛车)

    public byte[] ToBin()
    {
        ByteArray _ba = new ByteArray();
        _ba.Put(dst_type);
        _ba.Put(dst_idx);
        return _ba.GetData();
    }
}
