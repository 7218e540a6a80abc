
/// <summary>
/// UIResultRelayItemInfo, 接力赛结果详情的参数: 滑入的节奏和接力赛的结果.
/// </summary>
public class UIResultRelayItemInfo : PhaseInfomation
{
    public UIResultRelayInfo m_RelayResult;
}
