/*
 * Drives the time-over panel for the classic distance mode. ShowUI prices the next time purchase
 * from config arrays indexed by 2 - PlayerBuyCount, greys the buy button when funds are short, and
 * stops the fight. It then writes a hint comparing the current move distance with the level
 * leaderboard. ClickBuy sends one purchase request. The market-result event, which is subscribed
 * only while the panel is enabled, resumes the run with the configured extra seconds on success;
 * ClickClose instead calls TimeOut(false, ...).
 */
using System.Collections.Generic;
using UnityEngine;
using static zenvodor.protocol.ss2c;
using static zenvodor.protocol.c2ss;
using zenvodor.app;
using zenvodor.app.shop;

public class UIMainGameTimeOver : UIMainGameTimeOver_Base
{
    /// <summary>
    /// Copied into mTimer on every ShowUI call.
    /// </summary>
    public float mLoseTime = 10;
    public UILabel mMoneyLabel_1;
    public UILabel mMoneyLabel_2;

    public UILabel mInfoLabel_1;
    public UILabel mInfoLabel_2;
    public UILabel mLoseLabel;
    public UIButton mBuyButton;

    public UILabel mCostLabel;
    public UISprite mCostType;


    private float mTimer = 0;
    private float mShowTime = 0;



    /// <summary>
    /// Indexed the same way as the price arrays. The chosen entry is both the icon suffix and the
    /// currency checked for funds.
    /// </summary>
    public int[] MoneyType;
    public int[] Money;

    public UnityEngine.Color LoseLabelNumberolor;
    public UnityEngine.Color LoseLabelTxtColor;
    public UnityEngine.Color InfoLabelNumberolor;
    public UnityEngine.Color InfoLabelTxtrolor;
    public UnityEngine.Color RankLabelNumberolor;
    public UnityEngine.Color RankLabelTxtrolor;
    /// <summary>
    /// Set by ClickBuy and cleared by the market-result handler, so repeat clicks send no second
    /// request while one is pending.
    /// </summary>
    private bool IsClick = false;

    protected override void OnEnable()
    {
        base.OnEnable();
        // Registering here and unregistering in OnDisable means purchase results reach only an
        // active panel.
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_MARKET_RESULT, OnHandleBuyTimeSuccess);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_MARKET_RESULT, OnHandleBuyTimeSuccess);
    }

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);

        // With PlayerBuyCount 2 the first cost type, price and added time are shown; with
        // PlayerBuyCount 0, the third.
        mCostType.spriteName = "UIMainGameTimeOver_Icon_" + MoneyType[2 - PlayerBuyCount];
        mCostLabel.text = DataConfigGame.Classical_Distance_Time_Price[2 - PlayerBuyCount].ToString();
        mTimeLabel.text = "再跑" + DataConfigGame.Classical_Distance_Time_Add[2 - PlayerBuyCount].ToString() + "秒";

        //检查是否够钱
        if (!DataUserManager.Singleton().GetUserInfo().GetIsEnough((uint)MoneyType[2 - PlayerBuyCount], (uint)DataConfigGame.Classical_Distance_Time_Price[2 - PlayerBuyCount]))
        {
            mBuyButton.SetEnable(false);
            mBuyButton.tweenTarget.GetComponent<UISprite>().m_IsGray = true;
        }

        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP, null);

        mShowTime = Time.realtimeSinceStartup;
        mTimer = mLoseTime;

        LevelRankInfo lRankInfo = ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).rankInfo;

        // The leaderboard lookup runs only when rank data exists, has entries and is led by
        // someone else. If the user holds first place or there is no data, the generic MadMan_01
        // text is shown.
        if (lRankInfo != null && lRankInfo.m_RankDataList.Count > 0 && lRankInfo.m_RankDataList[0].char_idx != DataUserManager.Singleton().GetUserInfo().ID)
        {
            int nRank = lRankInfo.GetRankWithValue(m_Player.mCurrentMoveDistance);
            if (nRank == -1)
            {
                mRankNumberLabel.text = Localization.Get("MadMan_01");
            }
            else
            {
                RankItemInfo lRankItemInfo = lRankInfo.GetValueWithRank(nRank);
                mRankNumberLabel.gameObject.SetActive(true);
                // The entry's score becomes the target. The gap is truncated to int: a score of
                // 1500 against a distance of 1234.7 shows 265.
                mTargetScore = lRankItemInfo.score;

                if (lRankItemInfo.char_idx == DataUserManager.Singleton().GetUserInfo().ID)
                {
                    LogManager.Log("我的最好成绩：" + lRankItemInfo.score + " " + m_Player.mCurrentMoveDistance);
                    mRankNumberLabel.text = string.Format(Localization.Get("MadMan_06"), ((int)(lRankItemInfo.score - m_Player.mCurrentMoveDistance)));
                }
                else
                {
                    LogManager.Log("下一个别人的成绩：" + lRankItemInfo.score + " " + m_Player.mCurrentMoveDistance);
                    // The rank is passed as nRank + 1, so rank index 0 displays as 1.
                    mRankNumberLabel.text = string.Format(Localization.Get("MadMan_07"), nRank + 1, ((int)(lRankItemInfo.score - m_Player.mCurrentMoveDistance)));
                }
            }
        }
        else
        {
            mRankNumberLabel.text = Localization.Get("MadMan_01");
        }

        mMoneyLabel_1.text = ((uint)m_Player.mCurrentGold).ToString();
        mMoneyLabel_2.text = (GameCarPlayer.m_NextReward).ToString();
    }

    object OnHandleBuyTimeSuccess(object pSender)
    {
        // Cleared before the result is checked, so a failed purchase lets the player click again.
        IsClick = false;
        ShopHandleResult lResult = pSender as ShopHandleResult;
        ShopError lError = lResult.err_type;
        switch (lError)
        {
            case ShopError.ShopError_NONE://成功购买
                // Only a zero-error result resumes the run; any other error leaves the panel as it
                // is.
                TimeOut(true, (int)DataConfigGame.Classical_Distance_Time_Add[2 - PlayerBuyCount]);
                break;

            default:

                break;

        }

        return null;
    }


    public void ClickBuy()
    {
        if (IsClick) return;
        IsClick = true;

        // The stored show timestamp moves 5 seconds later each time a request is sent.
        mShowTime += 5;
        ReqInstanceBuyItem lReq = new ReqInstanceBuyItem();
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_INSTANCE_BUY_ITEM, lReq);
    }

    public override void ClickClose()
    {
        TimeOut(false, (int)DataConfigGame.Classical_Distance_Time_Add[2 - PlayerBuyCount]);
    }

    protected override List<StructBuyTimeReward> GetRewardList()
    {
        return DataConfigGame.MadManBuyTimeDistanceRewardList;
    }
}
