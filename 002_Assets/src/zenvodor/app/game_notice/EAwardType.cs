/*
 * GameNoticeInfoDB.FromBin casts one wire byte to these values, which are numbered 0 to 9 in
 * order.
 */
namespace zenvodor.app.game_notice
{
    public enum EAwardType
    {
        ATTR,
        CAR,
        CAR_MOD,
        CHAR_MOD,
        GIRL,
        ITEM,
        kAttr,
        kCar,
        kGirl,
        kItem,
    }
}
