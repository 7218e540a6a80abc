/*
 * Gates lottery (treasure) draws on the client and collects the server's award list.
 * LotteryDataManager checks the free-draw count, pack space, diamonds or honor before asking
 * LotteryNetManager to send the draw request. When a check fails it shows a localized tip,
 * sometimes with a button that jumps to another screen. Award list replies may come in several
 * packets, which are appended to one shared list until a packet marks the end; the whole list is
 * then raised as a lottery event. Both classes publish themselves through a static instance set in
 * their constructor.
 */
using System;
using static zenvodor.protocol.ss2c;
using static zenvodor.protocol.c2ss;
using System.Collections.Generic;
using static GameEvent;
using zenvodor.app.treasure;

public class LotteryDataManager : DataUserBase
{
    #region 静态处理

    /// <summary>
    /// Set by the constructor, so it points at the most recently constructed instance and stays
    /// null until one exists.
    /// </summary>
    private static LotteryDataManager m_instance = null;
    public static LotteryDataManager instance
    {
        get { return m_instance; }
    }

    public LotteryDataManager()
    {
        m_instance = this;
    }

    #endregion //============== 静态处理 end//////////////

    /// <summary>
    /// Holds award entries across all packets of one reply, and is the object handed to listeners
    /// when the reply completes.
    /// </summary>
    private List<LottertInfo2C> tmpList = new List<LottertInfo2C>();

    /// <summary>
    /// True when the next award packet starts a new reply, so tmpList must be emptied first.
    /// </summary>
    private bool needClear = true;
    /// <summary>
    /// Only a false argument has an effect: it marks tmpList for clearing, so a partly received
    /// list is dropped rather than merged into the next reply.
    /// </summary>
    public override void SetIsInit(bool IsInit)
    {
        if (IsInit)
        {
            return;
        }

        needClear = true;
    }


    private void OnEnable()
    {
        RegistEvent(WebEvent.kMSGIDX_REP_LOTTTERY_AWARD_LIST, OnHandleLottteryAwardList);
    }

    private void OnDisable()
    {
        UnRegistEvent(WebEvent.kMSGIDX_REP_LOTTTERY_AWARD_LIST, OnHandleLottteryAwardList);
    }

    private object OnHandleLottteryAwardList(object pSender)
    {
        RepLotteryAwardList response = (RepLotteryAwardList)pSender;

        if (null == response)
        {

            return null;
        }
        // First packet of a reply drops the entries of the previous one.
        if (needClear)
        {
            needClear = false;
            tmpList.Clear();
        }
        // amount is read as the number of valid entries at the front of elems.
        for (int i = 0; i < response.amount; i++)
        {
            tmpList.Add(response.elems[i]);
        }
        // An is_over of 0 means more packets follow, so nothing is raised yet and the list keeps
        // growing.
        if (response.is_over == 0)
        {
            return null;
        }
        // Reset before sending so the next reply starts empty; listeners get tmpList itself, which
        // is cleared when the next reply's first packet arrives.
        needClear = true;
        SendEvent(GameEvent.EventLottery.EVENT_LOTTERY_COMEBACK, tmpList);

        return null;
    }

    /// <summary>
    /// Runs the checks for the mode and sends the request only if they pass, returning whether it
    /// was sent; showWarn decides whether failed checks show tips.
    /// </summary>
    public bool reqTreasure(zenvodor.app.treasure.TreasureModeType type, bool showWarn = true)
    {
        switch (type)
        {
            // Free mode checks only the remaining free count, not pack space.
            case TreasureModeType.TREASURE_MODE_FREE_COPPER:
                if (!CanFreeLottery(showWarn))
                {
                    return false;
                }
                break;
            case TreasureModeType.TREASURE_MODE_DIAMOND:
                if (!CanDiamondLottery(showWarn))
                {
                    return false;
                }
                break;
            case TreasureModeType.TREASURE_MODE_HONOR:
                if (!CanHonorLottery(showWarn))
                {
                    return false;
                }
                break;
            default:
                // Any other mode is logged and refused without sending a request.
                LogManager.LogError("type is unlawful, type = " + (uint)type);
                return false;
        }
        LotteryNetManager.instance.reqTreasure(type);
        return true;
    }

    public bool CanFreeLottery(bool showWarn = true)
    {
        String strTip = string.Empty;

        if (LotteryFreeCount <= 0)
        {
            if (showWarn)
            {
                //免费次数不足
                strTip = Localization.Get("UILottery_2");
                TipManager.Instance.ShowTip(strTip);
            }

            return false;
        }

        return true;
    }

    public bool CanDiamondLottery(bool showWarn = true)
    {
        // Pack space is checked before currency, so with a full pack only the pack tip appears.
        if (!CanLotteryCheckPack(showWarn))
        {
            return false;
        }

        if (!CanLotteryCheckMoney(showWarn))
        {
            return false;
        }
        return true;
    }

    public bool CanHonorLottery(bool showWarn = true)
    {
        if (!CanLotteryCheckPack(showWarn))
        {
            return false;
        }

        if (!CanLotteryCheckHonor(showWarn))
        {
            return false;
        }
        return true;
    }

    public bool CanLotteryCheckPack(bool showWarn = true)
    {
        // A value of zero or less is taken to mean there is no free slot.
        int pos = DataUserManager.Singleton().GetItemDataManager().GetCanUsePos();
        string strTip = string.Empty;

        if (pos <= 0)
        {
            if (showWarn)
            {
                //背包已满
                strTip = Localization.Get("SHOP_1");
                TipManager.Instance.ShowTip(strTip);
            }
            return false;
        }
        return true;
    }

    public bool CanLotteryCheckMoney(bool showWarn = true)
    {
        DataUserInfo userInfo = DataUserManager.Singleton().GetUserInfo();
        string strTip = string.Empty;

        // A diamond draw needs at least IndianaDiamond diamonds; the tip's buy button opens the
        // shop through OnClickGoShop.
        if (userInfo.DiamondCount < DataConfigGame.IndianaDiamond)
        {
            if (showWarn)
            {
                //钻石不足
                strTip = Localization.Get("SHOP_0");
                TipManager.Instance.ShowTip(strTip,
                    OnClickGoShop, new string[] { Localization.Get("COMMON_BUY") });

            }
            return false;
        }
        return true;
    }

    public bool CanLotteryCheckHonor(bool showWarn = true)
    {
        DataUserInfo userInfo = DataUserManager.Singleton().GetUserInfo();
        string strTip = string.Empty;

        // Required honor grows with draws already made: with a ratio of 100 and
        // treasure_honour_count of 2, at least 200 honor is needed.
        if (userInfo.honor < DataConfigGame.LotteryHonorRatio * userInfo.treasure_honour_count)
        {
            if (showWarn)
            {
                //车队荣誉积分不足
                strTip = Localization.Get("UILottery_6");
                TipManager.Instance.ShowTip(strTip,
                    GoOnlineRaceCarSelection, new string[] { Localization.Get("RACE_GORACING") });

            }
            return false;
        }
        return true;
    }

	void OnClickGoPack(int index, object vObj)
	{
        if (index == 0)
        {
            SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UIPack");
        }
    }

    void OnClickGoShop(int index, object vObj)
    {
        // Index 0 is the single button added to the tip; other indexes do nothing.
        if (index == 0)
        {
            ShowUIInfo uiInfo = new ShowUIInfo();
            uiInfo.UIName = "UIShop";
            uiInfo.pSender = (uint)5;
            SendEvent(UIEvent.EVENT_UI_SHOW_UI, uiInfo);
        }
    }

    void GoOnlineRaceCarSelection(int index, object vObj)
    {
        if (index == 0)
        {
            ShowUIInfo uiInfo = new ShowUIInfo();
            uiInfo.UIName = "UIOnlineRaceModelSelection";
            SendEvent(UIEvent.EVENT_UI_SHOW_UI, uiInfo);
        }
    }

    /// <summary>
    /// 免费次数
    /// </summary>
    public uint LotteryFreeCount
    {
        get
        {
            // Free draws allowed equal chapters played plus FreeLimit, minus draws used, never
            // below zero: 3 chapters and a limit of 2 with 4 used gives 1.
            uint playChapter = DataUserManager.Singleton().GetUserInstance().GetPlayedChapter();
            playChapter += DataConfigGame.FreeLimit;

            DataUserInfo userInfo = DataUserManager.Singleton().GetUserInfo();
            // The difference is taken as long so that more draws used than allowed gives a
            // negative number instead of wrapping, and that is then clamped to 0.
            uint count = (uint)UnityEngine.Mathf.Max(0f, (float)((long)playChapter - userInfo.treasure_free_count));
            return count;
        }
    }

    /// <summary>
    /// 铜币次数
    /// </summary>
    public uint LotteryCopperCount
    {
        get
        {
            uint Limit = DataConfigGame.LotteryCopperLimit;
            DataUserInfo userInfo = DataUserManager.Singleton().GetUserInfo();
            // Same clamp as the free count: a limit of 10 with 12 used gives 0.
            uint count = (uint)UnityEngine.Mathf.Max(0f, (float)((long)Limit - userInfo.lottery_copper_count));

            return count;
        }
    }

    /// <summary>
    /// 剩余CD时间
    /// </summary>
    public int LotteryTime
    {
        get
        {
            DataUserInfo userInfo = DataUserManager.Singleton().GetUserInfo();
            // The CD length is read from the style config entry with id 1.
            LotteryConfigInfoStyle configInfo = DataConfigLotteryStyle.Singleton().GetConfigInfo(1u);

            // Time since the last draw; the remaining time is CD minus that, floored at 0, so a CD
            // of 600 with 150 elapsed gives 450.
            int cdTime = (int)(TimeUtils.CurrentServerTime - userInfo.lottery_op_time);
            int gapTime = UnityEngine.Mathf.Max(0, (int)configInfo.CD - cdTime);

            return gapTime;
        }
    }
}

/// <summary>
/// Sends draw requests; LotteryDataManager.reqTreasure reaches it through the static instance, so
/// one must have been constructed before a draw is requested.
/// </summary>
public class LotteryNetManager : DataUserBase
{
    #region 静态处理

    private static LotteryNetManager m_instance = null;
    public static LotteryNetManager instance
    {
        get { return m_instance; }
    }

    public LotteryNetManager()
    {
        m_instance = this;
    }

    #endregion //============== 静态处理 end//////////////

    /// <summary>
    /// 请求抽奖数据
    /// </summary>
    public void reqTreasure(TreasureModeType type)
    {
        ReqOpenIndiana req = new ReqOpenIndiana();
        req.type = type;
        base.SendEvent(WebEvent.kMSGIDX_REQ_GET_TREASURE, req);
    }
}
