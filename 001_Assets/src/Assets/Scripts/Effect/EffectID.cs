/// <summary>
/// 特效资源名（ResourcesManager.LoadGameEffectObj）。
/// </summary>
public static class EffectID
{
    //获得金币
    public const string GAIN_GOLD = "Effect_GainGold";
}
