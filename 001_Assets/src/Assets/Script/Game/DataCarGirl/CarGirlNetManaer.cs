/*
 * Builds car-girl request objects and posts them as web events rather than sending them itself.
 * Instance returns whatever the constructor last stored, and it is null before any construction.
 */
using static GameEvent;
using static zenvodor.protocol.c2ss;
using zenvodor.app.item;

/// <summary>
/// 车女郎相关请求
/// </summary>
public class CarGirlNetManaer : DataUserBase
{
    static CarGirlNetManaer m_instance = null;
    public CarGirlNetManaer()
    {
        m_instance = this;
    }

    public static CarGirlNetManaer Instance
    {
        get
        {
            return m_instance;
        }
    }

    /// <summary>
    /// 选择出战的女郎
    /// </summary>
    public void ReqSelectCarGirl(uint girl_id)
    {
        ReqSelectCarGirl req = new ReqSelectCarGirl();
        req.girl_id = girl_id;
        SendEvent(WebEvent.kMSGIDX_REQ_SELECT_CAR_GIRL, req);
    }

    /// <summary>
    /// 女郎操作: 1 激活, 2 升级; 消耗背包中 group/slot 位置的物品 count 个
    /// </summary>
    public void ReqOperatorCarGirl(byte opt_type, uint girl_id, byte group, ushort slot, uint count)
    {
        ReqOperatorCarGirl req = new ReqOperatorCarGirl();
        req.opt_type = opt_type;
        req.girl_id = girl_id;
        // The byte is cast straight to ItemGroupID, so it must already hold a valid group value.
        req.group = (ItemGroupID)group;
        req.index = slot;
        // Callers keep count within 0..65535, because the unchecked cast wraps larger values; for
        // example 65536 is sent as 0.
        req.rose_count = (ushort)count;
        SendEvent(WebEvent.kMSGIDX_REQ_OPERATOR_CAR_GIRL, req);
    }
}
