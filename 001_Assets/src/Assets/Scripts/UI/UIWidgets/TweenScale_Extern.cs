/// <summary>
/// TweenScale_Extern, 游戏自己的 TweenScale (NGUI TweenScale 的扩展).
/// </summary>
public class TweenScale_Extern : TweenScale
{
}
