/*
 * Base for the window shown when the player's time runs out, listing the rewards tied to buying
 * more time. ShowUI takes the player from the sender, reads its buy count and fills the reward
 * slots from the list a subclass supplies. Subclasses also supply extra item counts, the
 * next-level reward and the target score. TimeOut closes the window, resumes the game and reports
 * whether the time purchase succeeded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIMainGameTimeOver_Base : UIBase
{
    public UILabel mTimeLabel;
    protected int PlayerBuyCount;
    protected GameCarPlayer m_Player;

    public UILabel mRankNumberLabel;

    public GameObject[] mItemList;
    public UITexture[] mItemSpriteList;
    public UILabel[] mItemCountList;
    public UILabel[] mItemTitleList;

    protected float mTargetScore;

    public override void ShowUI(object pSender)
    {
        // The sender must be a GameCarPlayer, or the cast throws. The buy count is stored before
        // base.ShowUI so InitRewardItem can use it afterwards.
        m_Player = (GameCarPlayer)pSender;
        PlayerBuyCount = m_Player.mBuyTimeCount;

        base.ShowUI(pSender);

        InitRewardItem(PlayerBuyCount);
    }

    protected void TimeOut(bool IsSuccess, int TargetTime)
    {
        // Hide, resume and then report the result, passing TargetTime as the event data.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, null);
        SendEvent(IsSuccess ? GameEvent.FightingEvent.EVENT_FIGHT_BUY_TIME_SUCCESS : GameEvent.FightingEvent.EVENT_FIGHT_BUY_TIME_FAILED, TargetTime);
    }

    public virtual int GetTargetExternCount(uint ItemID)
    {
        return 0;
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    protected virtual List<StructBuyTimeReward> GetRewardList()
    {
        return null;
    }

    public virtual void ClickClose()
    {

    }

    protected List<StructBuyTimeRewardItemInfo> GetBuyTimeRewardItemList(int BuyTimeCount)
    {
        List<StructBuyTimeReward> lRewardList = GetRewardList();
        // Returns null when there is no list, the count is zero or less, or it exceeds the list
        // length.
        if (lRewardList == null || BuyTimeCount <= 0 || BuyTimeCount > lRewardList.Count) return null;

        // Counts from the end. With three rewards, a buy count of 1 picks index 2 and a count of 3
        // picks index 0.
        return lRewardList[lRewardList.Count - BuyTimeCount].mRewardInfo;
    }

    protected void InitRewardItem(int BuyCount)
    {
        List<StructBuyTimeRewardItemInfo> lRewardList = GetBuyTimeRewardItemList(BuyCount);
        if (lRewardList == null)
        {
            // With no rewards, only the first two slots are hidden.
            SetIsShowReward(0, 0, 0);
            SetIsShowReward(1, 0, 0);
            return;
        }

        // Any slot beyond this list's count keeps whatever state it had before.
        for (int i = 0; i < lRewardList.Count; i++)
        {
            SetIsShowReward(i, lRewardList[i].GetItemID(), lRewardList[i].GetItemCount());
        }

    }

    protected void SetIsShowReward(int Index, uint ItemID, uint ItemCount)
    {
        if (Index >= mItemList.Length) return;

        if (ItemID != 0)
        {
            mItemList[Index].SetActive(true);
            mItemSpriteList[Index].mainTexture = ResourcesManager.Singleton().LoadIconItemTexture(ItemID.ToString());
            mItemCountList[Index].enabled = true;
            // Adds the subclass's extra count, so a base of 10 with 5 extra shows 15.
            mItemCountList[Index].text = (ItemCount + GetTargetExternCount(ItemID)).ToString();
            // Items 3 and 4 get fixed titles; every other item takes its name from the item
            // config.
            if (ItemID == 3)
            {
                mItemTitleList[Index].text = "钻石";
            }
            else if (ItemID == 4)
            {
                mItemTitleList[Index].text = "金币";
            }
            else
            {
                mItemTitleList[Index].text = DataConfigItem.Singleton().getItemConfigInfo(ItemID).Name;
            }
        }
        else
        {
            mItemList[Index].SetActive(false);
        }

    }

    protected virtual InstanceRewardConfigInfo GetNextLevelReward()
    {
        return null;
    }

    protected InstanceRewardConfigInfo GetNextLevelReward(uint RuleType, uint TargetScore)
    {
        // Looks up the reward for the current level's main and sub type with the given rule and
        // score, then asks for the one after it.
        InstanceRewardConfigInfo lInstanceReward = DataConfigInstanceReward.Singleton().getRewardInfo(GameSceneManager.Singleton().mCurrentLevel.m_MainType, GameSceneManager.Singleton().mCurrentLevel.m_SubType, RuleType, TargetScore);

        if (lInstanceReward == null) return null;

        return DataConfigInstanceReward.Singleton().GetNextLevelReward(lInstanceReward.ID, 1);
    }

    public virtual void SetTargetScore(int CurrentBuyCount)
    {

    }
}
