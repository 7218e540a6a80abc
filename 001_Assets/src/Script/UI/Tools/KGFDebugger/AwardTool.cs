// Texts of awards and costs: an amount as shown, and the name of a resource type.
public class AwardTool
{
    // Amounts of ten thousand and more are shown in 万 with vDecimal decimals (trailing zeros dropped).
    public static string ChangeValue(uint vValue, int vDecimal = 1)
    {
        if (vValue < 10000)
            return vValue.ToString();
        return System.Math.Round(vValue / 10000.0, vDecimal, System.MidpointRounding.AwayFromZero).ToString() + "万";
    }

    public static string GetTypeName(uint vType)
    {
        switch ((ResourceType)vType)
        {
            case ResourceType.RMB:
                return Localization.Get("CURRENCY_RMB");
            case ResourceType.Gold:
                return Localization.Get("CURRENCY_GOLD");
            case ResourceType.Power:
                return Localization.Get("CURRENCY_POWER");
            case ResourceType.Honor:
                return Localization.Get("CURRENCY_HONOR");
            default:
                return Localization.Get("CURRENCY_DIAMOND");
        }
    }
}
