using zenvodor.app.scene;

/// <summary>
/// RankFadeInInfo, 排名结果的提示: 赛事类型, 提示文字, 接力赛的奖励数和奖励剩余的秒数.
/// </summary>
public class RankFadeInInfo
{
    public CompetitionType m_MainType;
    public string m_ShowStr = string.Empty;
    public uint m_RewardNum;
    public uint m_RewardRemaindTime;
}
