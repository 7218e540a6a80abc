
/// <summary>
/// 角色信息字段索引: 数值即 EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER 的偏移 (同 zenvodor.app.unit.UnitModType)
/// </summary>
public enum eChangeCharInfoAttrIdx
{
    SC_CHARINFO_BUY_DIAMOND = 20,           //累计购买钻石
    SC_CHARINFO_LASTENTERDAYCOUNT = 25,     //累计登录天数
    SC_CHARINFO_COST_GIFT = 43,             //累计消费礼包次数
}
