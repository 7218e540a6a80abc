/*
 * Supplies the No2-mode values for the shared time-over panel: the price and added seconds of the
 * next time purchase, score messages, the target score and per-item reward counts. Every
 * tier-based member starts from GetNextLevelReward, which looks up the next reward tier from the
 * player's current No2 score. The two message methods also store that tier's Function_Value in
 * mTargetScore.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMainGameCommonTimeOver_No2 : UIMainGameCommonTimeOver
{
    public override int GetTimePrice()
    {
        // Both config arrays are read at 2 - PlayerBuyCount, so PlayerBuyCount 2 reads entry 0 and
        // PlayerBuyCount 0 reads entry 2; the count must keep that index inside the array.
        return (int)DataConfigGame.MadMan_No2_Time_Price[2 - PlayerBuyCount];
    }

    public override int GetTimeAdd()
    {
        return (int)DataConfigGame.MadMan_No2_Time_Add[2 - PlayerBuyCount];
    }

    public override string GetCurrentScoreMessage()
    {
        InstanceRewardConfigInfo lInstanceReward = GetNextLevelReward();
        if (lInstanceReward == null)
        {
            return string.Empty;
        }
        // An empty string means no next tier. Example: tier value 500 and score 320 format as 320
        // and a remaining 180.
        mTargetScore = lInstanceReward.Function_Value;
        return string.Format(Localization.Get("Classic_02"), m_Player.GetNo2Score(), lInstanceReward.Function_Value - m_Player.GetNo2Score());
    }

    public override string GetTargetScoreMessage()
    {
        InstanceRewardConfigInfo lInstanceReward = GetNextLevelReward();
        mTargetScore = lInstanceReward.Function_Value;
        return OtherTool.ConvertColorToNGUIColor(InfoLabelTxtrolor) + "  再行驶 " + OtherTool.ConvertColorToNGUIColor(InfoLabelNumberolor) + ((int)lInstanceReward.Function_Value - (int)m_Player.mCurrentMoveDistance).ToString() + OtherTool.ConvertColorToNGUIColor(InfoLabelTxtrolor) + " 米可获得";
    }

    protected override List<StructBuyTimeReward> GetRewardList()
    {
        return DataConfigGame.MadManBuyTimeNo2RewardList;
    }

    public override int GetTargetExternCount(uint ItemID)
    {
        InstanceRewardConfigInfo lInstanceReward = GetNextLevelReward();
        if (lInstanceReward == null)
        {
            return 0;
        }
        // RewardID and RewardValue are parallel arrays. The first matching ID wins, and no match
        // returns 0.
        for (int i = 0; i < lInstanceReward.RewardID.Length; i++)
        {
            if (lInstanceReward.RewardID[i] == ItemID)
            {
                return (int)lInstanceReward.RewardValue[i];
            }
        }
        return 0;
    }

    /// <summary>
    /// Passes 3 - CurrentBuyCount to the scene, so a count of 1 gives 2, with the next tier's value
    /// as the target. Nothing is set when no tier remains.
    /// </summary>
    public override void SetTargetScore(int CurrentBuyCount)
    {
        InstanceRewardConfigInfo lInstanceReward = GetNextLevelReward();
        if (lInstanceReward == null)
        {
            return;
        }
        ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).SetTimeScore(3 - CurrentBuyCount, 1, (float)lInstanceReward.Function_Value);
    }

    protected override InstanceRewardConfigInfo GetNextLevelReward()
    {
        return GetNextLevelReward(3, (uint)m_Player.GetNo2Score());
    }
}
