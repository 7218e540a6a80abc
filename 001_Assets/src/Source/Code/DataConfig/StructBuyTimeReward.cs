using System.Collections.Generic;

/// <summary>
/// 购买时间的奖励 (第 N 次购买对应一组物品)
/// </summary>
public class StructBuyTimeReward
{
    public List<StructBuyTimeRewardItemInfo> mRewardInfo = new List<StructBuyTimeRewardItemInfo>();
}
