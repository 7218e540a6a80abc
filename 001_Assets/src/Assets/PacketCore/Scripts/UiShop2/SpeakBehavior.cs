/// <summary>
/// 车女郎说话的场合（ModelSpeak 配置的类型）：1 进入女郎界面、2 查看女郎、3 送花成功、4 女郎升级。
/// </summary>
public enum SpeakBehavior
{
    FlowerSeclected = 3,
}
