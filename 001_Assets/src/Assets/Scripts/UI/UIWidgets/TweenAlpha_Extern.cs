/// <summary>
/// TweenAlpha_Extern, 游戏自己的 TweenAlpha (NGUI TweenAlpha 的扩展).
/// </summary>
public class TweenAlpha_Extern : TweenAlpha
{
}
