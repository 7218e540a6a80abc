/// <summary>
/// UITweener_Extern, 游戏自己的 UITweener 扩展的基类: current (正在结束的动画) 和 Style 同 NGUI 的 UITweener.
/// </summary>
public abstract class UITweener_Extern : UITweener
{
}
