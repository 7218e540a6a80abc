/// <summary>
/// TweenPosition_Extern, 游戏自己的 TweenPosition (NGUI TweenPosition 的扩展).
/// </summary>
public class TweenPosition_Extern : TweenPosition
{
}
