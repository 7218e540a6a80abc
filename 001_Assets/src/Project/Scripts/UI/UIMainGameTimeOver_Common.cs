/*
 * Shows the paid extra-time offer when a timed run ends. ShowUI prices the offer, stops the fight
 * and starts the countdown, ClickBuy sends one purchase request, and a successful market reply
 * extends the run through TimeOut(true, ...), while ClickClose ends it through TimeOut(false,
 * ...). Subclasses supply the price, added seconds, score text and reward data through the virtual
 * getters, which, like the currency icon, are read at index 2 - PlayerBuyCount.
 */
using UnityEngine;



/// <summary>
/// 加时赛
/// </summary>
public class UIMainGameCommonTimeOver : UIMainGameTimeOver_Base
{
    public UILabel mMoneyLabel_1;
    public UILabel mMoneyLabel_2;
    public UILabel mInfoLabel_1;
    public UILabel mInfoLabel_2;
    public UILabel mLoseLabel;

    public UIButton mBuyButton;
    public UILabel mCostLabel;
    public UISprite mCostType;

    /// <summary>
    /// Seconds of countdown, copied into mTimer each time ShowUI runs.
    /// </summary>
    public float mLoseTime = 10;
    private float mTimer;
    private float mShowTime;

    /// <summary>
    /// Currency type per purchase step, read at index 2 - PlayerBuyCount, so it needs at least
    /// three entries: PlayerBuyCount 2 reads entry 0 and PlayerBuyCount 0 reads entry 2.
    /// </summary>
    public int[] MoneyType;
    public int[] Money;

    public Color LoseLabelNumberolor;
    public Color LoseLabelTxtColor;
    public Color InfoLabelNumberolor;
    public Color InfoLabelTxtrolor;
    public Color RankLabelNumberolor;
    public Color RankLabelTxtrolor;
    /// <summary>
    /// Set by ClickBuy and cleared by any market reply, so only one purchase request is pending at
    /// a time.
    /// </summary>
    private bool IsClick = false;
    #region 监听

    protected override void OnEnable()
    {
        base.OnEnable();
        // Registered only while enabled and removed in OnDisable, so a hidden panel does not react
        // to market replies.
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_MARKET_RESULT, OnHandleBuyTimeSuccess);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_MARKET_RESULT, OnHandleBuyTimeSuccess);
    }
    #endregion


    #region 虚函数,重载即可

    /// <summary>
    /// 输出当前分数语句
    /// </summary>
    /// <returns></returns>
    public virtual string GetCurrentScoreMessage()
    {
        return string.Empty;
    }

    /// <summary>
    /// 输出没有达到分数语句
    /// </summary>
    /// <returns></returns>
    public virtual string GetTargetScoreMessage()
    {
        return string.Empty;
    }


    /// <summary>
    /// 获取对应的价格
    /// </summary>
    /// <returns></returns>
    public virtual int GetTimePrice()
    {
        return 0;
    }

    /// <summary>
    /// 获取对应的增加时间
    /// </summary>
    /// <returns></returns>
    public virtual int GetTimeAdd()
    {
        return 0;
    }

    #endregion


    public override void  ShowUI(object pSender)
    {
 	    base.ShowUI(pSender);

        // 设置货币icon
        mCostType.spriteName = "UIMainGameTimeOver_Icon_" + MoneyType[2 - PlayerBuyCount];
        //设置价格
        mCostLabel.text = GetTimePrice().ToString();
        //设置增加时间
        mTimeLabel.text = "再跑" + GetTimeAdd().ToString() + "秒";

        //如果没有金币，就把按钮禁用
        if (DataUserManager.Singleton().GetUserInfo().GetIsEnough(
                (uint)MoneyType[2 - PlayerBuyCount], (uint)GetTimePrice()) == false)
        {
            // When the user lacks this step's price in this step's currency, the button is
            // disabled and its sprite is grayed so it also looks unusable.
            mBuyButton.SetEnable(false);

            mBuyButton.tweenTarget.GetComponent<UISprite>().m_IsGray = true;
        }


        //停止局中显示
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP, null);


        // realtimeSinceStartup is not affected by Time.timeScale, so this timestamp keeps counting
        // while the fight is stopped.
        mShowTime = Time.realtimeSinceStartup;

        mTimer = mLoseTime;

        mRankNumberLabel.text = GetCurrentScoreMessage();
    }

    #region 协议

    /// <summary>
    /// 购买时间成功
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    private object OnHandleBuyTimeSuccess(object pSender)
    {
        // Cleared before the result is checked, so a failed purchase also lets the player click
        // again.
        IsClick = false;

        zenvodor.protocol.ss2c.ShopHandleResult shopBuySuccessParam = pSender as zenvodor.protocol.ss2c.ShopHandleResult;
        zenvodor.app.shop.ShopError shopResult = shopBuySuccessParam.err_type;
        // Only a kNone result extends the run: the target score is updated for the current buy
        // count first, then TimeOut resumes with GetTimeAdd seconds.
        if (shopResult == zenvodor.app.shop.ShopError.kNone)
        {
            SetTargetScore(PlayerBuyCount);
            TimeOut(true, GetTimeAdd());
        }

        return null;
    }
    #endregion


    /// <summary>
    /// 点击购买
    /// </summary>
    public void ClickBuy()
    {
        if (IsClick)
        {
            return;
        }
        IsClick = true;
        // Moves the recorded show time 5 seconds later while the request is pending.
        mShowTime += 5f;
        //发送购买事务
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_INSTANCE_BUY_ITEM, new zenvodor.protocol.c2ss.ReqInstanceBuyItem());
    }

    public virtual int GetTargetScore()
    {
        return 0;
    }

    public override void ClickClose()
    {
        // Declining ends through TimeOut(false), still passing the added-time value.
        TimeOut(false, GetTimeAdd());
    }
}
