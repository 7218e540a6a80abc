/*
 * Maps a role attribute type to its localized display suffix by passing a fixed key to
 * Localization.Get. Only six types have a suffix.
 */
using Net;

namespace zenvodor.app.unit
{
    /**
    @brief 角色属性的显示后缀
    */
    public class UnitModTypeHelper
    {

        public static string PostfixByUnitModType(UnitModType type)
        {
            switch (type)
            {
                case UnitModType.Type_Copper:
                    return Localization.Get("金币");
                case UnitModType.Type_Gold:
                    return Localization.Get("钻石");
                case UnitModType.Type_Physical:
                    return Localization.Get("体力");
                case UnitModType.Type_Honour:
                    return Localization.Get("荣誉");
                case UnitModType.Type_Cup:
                    return Localization.Get("奖杯");
                case UnitModType.Type_Morale:
                    return Localization.Get("士气");
                // Any other type yields an empty string rather than an error.
                default:
                    return string.Empty;
            }
        }
    }
}
