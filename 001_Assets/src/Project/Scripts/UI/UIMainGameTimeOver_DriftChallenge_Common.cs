/*
 * Builds the same offer for the endless drift challenge, driven by drift distance instead of move
 * distance. The MadMan_Drift tables price the time, reward tiers come from key 2u, and
 * SetTargetScore passes 2 where the distance version passes 0.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 无尽漂移挑战赛加时
/// </summary>
public class UIMainGameCommonTimeOver_Drift : UIMainGameCommonTimeOver
{
    /// <summary>
    /// 获取对应的价格
    /// </summary>
    /// <returns></returns>
    public override int GetTimePrice()
    {
        // Entry 2 - PlayerBuyCount, so PlayerBuyCount 1 reads the middle price.
        return (int)DataConfigGame.MadMan_Drift_Time_Price[2 - PlayerBuyCount];
    }

    /// <summary>
    /// 获取对应的增加时间
    /// </summary>
    /// <returns></returns>
    public override int GetTimeAdd()
    {
        return (int)DataConfigGame.MadMan_Drift_Time_Add[2 - PlayerBuyCount];
    }

    /// <summary>
    /// 输出当前分数语句
    /// </summary>
    /// <returns></returns>
    public override string GetCurrentScoreMessage()
    {
        InstanceRewardConfigInfo info = GetNextLevelReward();
        if (info == null)
        {
            // Empty when no next tier exists; otherwise mTargetScore is refreshed before
            // formatting.
            return string.Empty;
        }

        mTargetScore = info.Function_Value;

        // Key Classic_03 receives the drift distance truncated to int and the remainder, so 820.4
        // drifted against 1000 gives 820 and 180.
        return string.Format(Localization.Get("Classic_03", true),
            (int)m_Player.mCurrentDriftDistance,
            info.Function_Value - (int)m_Player.mCurrentDriftDistance);
    }

    /// <summary>
    /// 输出没有达到分数语句
    /// </summary>
    /// <returns></returns>
    public override string GetTargetScoreMessage()
    {
        InstanceRewardConfigInfo info = GetNextLevelReward();

        mTargetScore = info.Function_Value;

        // Same color-tagged layout as the distance version, filled with the drift remainder.
        return OtherTool.ConvertColorToNGUIColor(InfoLabelTxtrolor) + "  再行驶 " +
            OtherTool.ConvertColorToNGUIColor(InfoLabelNumberolor) + (info.Function_Value - (int)m_Player.mCurrentDriftDistance) +
            OtherTool.ConvertColorToNGUIColor(InfoLabelTxtrolor) + " 米可获得";
    }

    protected override List<StructBuyTimeReward> GetRewardList()
    {
        return DataConfigGame.MadManBuyTimeDriftRewardList;
    }


    /// <summary>
    /// 是否需要追加时间奖励
    /// </summary>
    /// <param name="ItemID"></param>
    /// <returns></returns>
    public override int GetTargetExternCount(uint ItemID)
    {
        InstanceRewardConfigInfo info = GetNextLevelReward();
        if (info == null)
        {
            return 0;
        }

        // Returns the RewardValue paired with the first matching RewardID, or 0 when no ID
        // matches.
        for (int i = 0; i < info.RewardID.Length; i++)
        {
            if (info.RewardID[i] == ItemID)
            {
                return (int)info.RewardValue[i];
            }
        }

        return 0;
    }


    /// <summary>
    /// 设置追加的时间分数
    /// </summary>
    public override void SetTargetScore(int CurrentBuyCount)
    {
        // A CurrentBuyCount of 0 sends 3 to SetTimeScore, with the fixed argument 2 and the tier's
        // Function_Value.
        InstanceRewardConfigInfo info = GetNextLevelReward();
        if (info == null)
        {
            return;
        }
        (GameSceneManager.Singleton().mCurrentLevel as GameSceneMainGame).SetTimeScore(3 - CurrentBuyCount, 2, info.Function_Value);
    }

    protected override InstanceRewardConfigInfo GetNextLevelReward()
    {
        // Uses key 2u with the drift distance cast to uint.
        return GetNextLevelReward(2u, (uint)m_Player.mCurrentDriftDistance);
    }
}
