/*
 * Drives the start screen for one stage of the daily-reward (CHAPTER_REWARD) competition: it shows
 * the stage ranking, the entry fee, the current score and the reward, and starts the race. ShowUI
 * receives a RaceInfo and resolves the competition record, scene id and level config; Start reads
 * raceInfo, so ShowUI must have run before Start. When a finished CHAPTER_REWARD global instance
 * message arrives, the same lookup is repeated and the fee panel and labels are rebuilt, but the
 * ranking list is not. The start button runs a chain of checks, sends the scene request and stays
 * disabled until the enter-scene reply re-enables it in the relogin case.
 */
using System.Collections.Generic;
using UnityEngine;
using zenvodor.app.scene;

public class UIDailyRewardRacingStartInterface : UIRaceStartBase
{
    public UILabel m_RaceNameLabel;   //比赛名称
    public UILabel m_CurrentScoreLabel;	//当前分数
    public UILabel m_TotalScoreLabel;	//总分数

    public GameObject m_DiamondSprite;		//钻石标志
    public GameObject m_CoinSprite;		//金币标志

    public UILabel m_CostLabel;

    public GameObject m_IntroLabel;      //介绍标签

    public GameObject rewardButton;
    public UITexture rewardTexture;

    public TweenColor tweenColor;
    public TweenPosition tweenPos;

    public UIGrid uiGrid;

    public UIScrollView scrollView;

    public Object m_RangingItemPrefab;

    public UIButton startButton;

    /// <summary>
    /// Fee currency code from the level config. IsEnoughMoney treats 3 as diamonds and 4 as coins,
    /// while InitCostPanel shows the coin icon for any code other than 3.
    /// </summary>
    uint m_CurrentCostType = 0;
    uint m_CurrentLevelEntryfee = 0;		//当前关卡的入场费
    RaceInfo raceInfo;
    InstanceRewardConfigInfo rewardInfo;
    ClientCompetitionEle currentCompete;
    LevelRankInfo currentRankInfo;
    int subStationID;
    /// <summary>
    /// Keeps the clip region width from being multiplied by scale_x again when InitControl runs a
    /// second time from the update handler.
    /// </summary>
    bool m_ClipRegionScaled;
    protected override void OnEnable()
    {
        base.OnEnable();
        // The listener is added here and removed in OnDisable, so instance updates only reach this
        // screen while it is active.
        RegistListen(GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_INSTANCE, OnHandleUpdateInstance);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistListen(GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_INSTANCE, OnHandleUpdateInstance);

    }

    protected override void Start()
    {
        base.Start();
        SetTitle("赛事");
        // carQuality serves as the sub-station key for the ranking lookup, matching subStationID
        // set in ShowUI.
        currentRankInfo = m_UserInstance.GetRankInfo((uint)raceInfo.carQuality, CompetitionType.CHAPTER_REWARD);

        if (currentRankInfo != null)
        {
            ShowRankItem(GetDailyRewardSubStationRankInfo(currentRankInfo));
        }

        //input cost
        InitCostPanel();
        InitControl();
        MoveControl();
        UIEventListener.Get(startButton.gameObject).onClick = StartGameButtonOnClick;
    }

    void Update()
    {
    }

    protected override void Awake()
    {
        base.Awake();
        InitButtonMessage(transform);
    }

    void InitCostPanel()
    {
        // The fee arrays are indexed by how many times the stage has been played, clamped to the
        // last entry. With 3 entries, times 1 gives index 1 and times 5 gives index 2. The arrays
        // must hold at least one entry.
        int chapter_times = (int)currentLevelData.EntryFee_Value2.Length <= currentCompete.times ? (int)currentLevelData.EntryFee_Value2.Length - 1 : (int)currentCompete.times;
        m_CurrentLevelEntryfee = currentLevelData.EntryFee_Value2[chapter_times];
        m_CurrentCostType = currentLevelData.EntryFee_Type2[chapter_times];

        // A free stage hides the intro, both currency icons and the cost label; the label text is
        // still set to "0" below.
        if (m_CurrentLevelEntryfee == 0)
        {
            m_IntroLabel.SetActive(false);
            m_DiamondSprite.SetActive(false);
            m_CoinSprite.SetActive(false);
            m_CostLabel.gameObject.SetActive(false);
        }
        else
        {
            if (m_CurrentCostType == 3)
            {
                m_DiamondSprite.SetActive(true);
                m_CoinSprite.SetActive(false);
            }
            else
            {
                m_DiamondSprite.SetActive(false);
                m_CoinSprite.SetActive(true);
            }
        }
        m_CostLabel.text = m_CurrentLevelEntryfee.ToString();
    }

    /// <summary>
    /// Ignores messages for other competition types or unfinished instances. Otherwise it looks the
    /// competition up again with the same key pair as ShowUI, because carQuality and param give the
    /// sub-station and the level index.
    /// </summary>
    object OnHandleUpdateInstance(object pSender)
    {
        zenvodor.protocol.ss2c.RepGlobalInstanceList globalInstance = (zenvodor.protocol.ss2c.RepGlobalInstanceList)pSender;
        if (globalInstance.competition_type != CompetitionType.CHAPTER_REWARD
             || globalInstance.is_finish != 1)
            return null;

        LogManager.Log("更新大奖赛数据！");
        DataUserInstance instance = DataUserManager.Singleton().GetUserInstance();
        currentCompete = instance.GetDailyRewardCompition((uint)raceInfo.carQuality, (uint)raceInfo.param);
        m_RacingID = currentCompete.scene_id;
        currentLevelData = DataConfigLevel.Singleton().GetLevelInfoByID(m_RacingID);
        // InitCostPanel reads currentLevelData without a null check, so it is skipped here.
        // InitControl handles the missing data itself.
        if (currentLevelData != null)
        {
            InitCostPanel();
        }
        InitControl();

        return null;
    }

    void MoveControl()
    {
        // Scales the horizontal target and the duration by scale_x so the slide keeps the same
        // speed on wider screens. Calling this more than once would compound the scaling.
        tweenPos.to = new Vector3(tweenPos.to.x * scale_x, tweenPos.to.y, tweenPos.to.z);
        tweenPos.duration = tweenPos.duration * scale_x;
        tweenPos.PlayForward();
    }

    public void BgTextureColorChange()
    {
        tweenPos.ResetToBeginning();
        tweenPos.PlayForward();

        tweenColor.ResetToBeginning();
        tweenColor.PlayForward();
    }

    /// <summary>
    /// Builds a countdown text from carMasterResetTime and pads each part below 10 with a leading
    /// zero. For example, hour 7, minute 30 and second 5 give "07:30:05".
    /// </summary>
    void RefreshRewardTime()
    {
        uint sec = m_UserInstance.carMasterResetTime;//距刷新的时间
        uint hour = TimeUtils.GetHours(sec);
        uint min = TimeUtils.GetMinutes(sec);
        uint seco = TimeUtils.GetSeconds(sec);
        string timeStr = "排行榜奖励在 ";
        string format;
        if (hour < 10)
        {
            format = timeStr;
            timeStr = format + "0" + hour + ":";
        }
        else
        {
            timeStr = timeStr + hour + ":";

        }
        if (min < 10)
        {
            format = timeStr;
            timeStr = format + "0" + min + ":";
        }
        else
        {
            timeStr = timeStr + min + ":";
        }
        if (seco < 10)
        {
            format = timeStr;
            timeStr = format + "0" + seco + " 后发放";
        }
        else
        {
            timeStr = timeStr + seco + " 后发放";
        }

    }

    void InitControl()
    {
        // Both callers reach this point, so a missing level only logs a message and leaves the
        // labels and the reward untouched.
        if (currentLevelData == null)
        {
            LogManager.Log("没有获取到关卡" + m_RacingID + "的数据！");
            return;
        }
        if (!m_ClipRegionScaled)
        {
            UIPanel panel = scrollView.gameObject.GetComponent<UIPanel>();
            Vector4 baseVector = panel.baseClipRegion;
            scrollView.gameObject.GetComponent<UIPanel>().baseClipRegion = new Vector4(baseVector.x, baseVector.y, baseVector.z * scale_x, baseVector.w);
            m_ClipRegionScaled = true;
        }
        m_RaceNameLabel.text = DataConfigScene.Singleton().GetTargetSceneName(currentLevelData.MapPrefab);
        // param_2 is the score earned on this stage. Zero shows a prompt to race instead of the
        // score.
        if (currentCompete.param_2 == 0)
        {
            m_CurrentScoreLabel.text = "快去参加比赛获得积分！";
        }
        else
        {
            m_CurrentScoreLabel.text = "本站积分：" + currentCompete.param_2.ToString();
        }


        // A value of 0 means there is no ranking data or the player is not in the list.
        uint myRank = 0;
        if (currentRankInfo == null || currentRankInfo.m_RankDataList.Count == 0)
        {
            myRank = 0;
        }
        else
        {
            RankItemInfo rankItem = currentRankInfo.m_RankDataList.Find(p => p.char_idx == DataUserManager.Singleton().GetUserInfo().ID);
            if (rankItem != null)
            {
                myRank = rankItem.ranking;
            }
            else
            {
                myRank = 0;
            }
        }

        // The reward is keyed by competition type, sub-station and level index. Only the first
        // reward entry sets the icon; without a config the button is hidden.
        rewardInfo = DataConfigInstanceReward.Singleton().GetRewardConfigInfoByExType((uint)raceInfo.competitionType, (uint)subStationID, (uint)levelIndex);
        if (rewardInfo != null)
        {
            RewardShowInfo temp = AwardHandle.GetRewardShowInfo(rewardInfo.rewards[0]);
            rewardTexture.mainTexture = temp.texture;
            rewardTexture.MakePixelPerfect();

            UIEventListener.Get(rewardButton).onClick = OnClickRewardButton;
        }
        else
        {
            rewardButton.SetActive(false);
        }
    }

    void OnClickRewardButton(GameObject arg)
    {
        ShowUIInfo temInfo = new ShowUIInfo();
        temInfo.UIName = "UIItemInfoBox";
        // The info box shows the first RewardID, which matches the first reward used for the icon.
        temInfo.pSender = DataConfigItem.Singleton().getItemConfigInfo(rewardInfo.RewardID[0]);
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, temInfo);
    }

    /// <summary>
    /// Builds a per-stage ranking from the whole-competition list. Each entry's param must be a
    /// float[] long enough for levelIndex. Only players with a positive score at that index are
    /// copied, with that value as their score. It returns null when the input is null or empty.
    /// </summary>
    List<RankItemInfo> GetDailyRewardSubStationRankInfo(LevelRankInfo rankInfo)
    {
        if (rankInfo == null || rankInfo.m_RankDataList.Count == 0)
        {
            return null;
        }
        LevelRankInfo tempRank = new LevelRankInfo();
        tempRank.ID = rankInfo.ID;
        tempRank.competitionType = rankInfo.competitionType;
        RankItemInfo tempItem = null;
        for (int i = 0; i < rankInfo.m_RankDataList.Count; i++)
        {
            float[] items = rankInfo.m_RankDataList[i].param as float[];
            if (items[levelIndex] > 0)
            {
                tempItem = new RankItemInfo(0, string.Empty, 0, 0);
                tempItem.char_idx = rankInfo.m_RankDataList[i].char_idx;
                tempItem.name = rankInfo.m_RankDataList[i].name;
                tempItem.ranking = rankInfo.m_RankDataList[i].ranking;
                tempItem.score = items[levelIndex];
                tempRank.m_RankDataList.Add(tempItem);
            }
        }

        tempRank.RefreshRank();
        return tempRank.m_RankDataList;
    }

    void ShowRankItem(List<RankItemInfo> ranks)
    {
        // Children are destroyed from the end so the child indices stay valid. DestroyImmediate
        // removes them before Reposition counts them.
        for (int i = uiGrid.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(uiGrid.transform.GetChild(i).gameObject);
        }

        if (ranks == null || ranks.Count == 0)
        {
            LogManager.Log("大奖赛排行榜为空！");
            return;
        }
        int mySelfIndex = 0;
        for (int i = 0; i < ranks.Count; i++)
        {
            if (ranks[i] == null)
            {
                continue;
            }
            GameObject rankItem = CreateNewItem(m_RangingItemPrefab, (uint)i, uiGrid.transform, Vector3.zero, Vector3.zero);
            rankItem.GetComponent<UIPlayerInfo>().ShowRankInfo(ranks[i], currentLevelData);

            // If the player appears more than once, the last match wins. If the player is missing,
            // the index stays 0.
            if (ranks[i].char_idx == userManager.GetUserInfo().ID)
            {
                mySelfIndex = i;
            }
        }


        uiGrid.Reposition();
        // Scrolls so the player's row sits near the bottom of the view. With 10 rows and the
        // player at index 8, the view scrolls to 3; with the player at index 4, it stays at 0.
        if (ranks.Count > 6 && mySelfIndex > 5)
        {
            mySelfIndex = mySelfIndex - 5;
        }
        else
        {
            mySelfIndex = 0;
        }
        scrollView.ScrollTo(mySelfIndex, false);

        // Invoke looks the method up by name string, so renaming DelayToReposition would silently
        // stop this second layout pass.
        Invoke("DelayToReposition", 0.1f);
    }

    void DelayToReposition()
    { 
        uiGrid.Reposition();
    }
    /// <summary>
    /// Rejects a null or non-RaceInfo argument. carQuality becomes both the sub-station id and
    /// bigLevelIndex, and param becomes levelIndex.
    /// </summary>
    public override void ShowUI(object pSender)
    {
        if (pSender == null)
        {
            LogManager.LogError("pSender参数为空！");
            return;
        }
        if (!(pSender is RaceInfo))
        {

            LogManager.LogError("pSender参数不为RaceInfo类型！");
            return;
        }
        raceInfo = pSender as RaceInfo;

        subStationID = raceInfo.carQuality;
        bigLevelIndex = subStationID;    //关卡的难度 (GetLevelSendInfo 的 level)
        levelIndex = raceInfo.param;
        // This only logs; the GetLevelInfoByID call below still runs against the same singleton.
        if (DataConfigLevel.Singleton() == null)
        {
            LogManager.LogError("DataConfigLevel.Singleton为空！");
        }
        currentCompete = m_UserInstance.GetDailyRewardCompition((uint)raceInfo.carQuality, (uint)levelIndex);
        m_RacingID = currentCompete.scene_id;

        currentLevelData = DataConfigLevel.Singleton().GetLevelInfoByID(m_RacingID);
        // Only the first selected car is added to carIDs.
        carIDs.Add(raceInfo.selectedCarIDs[0]);
        LogManager.Log("分站ID" + currentCompete.scene_id);
        LogManager.Log("当前关卡ID：" + m_RacingID);
    }

    /// <summary>
    /// Hides this screen by name and reopens the level list with the same raceInfo.
    /// </summary>
    void OnClickReturn()
    {
        LogManager.Log("返回");
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIDailyRwardRacingStartInterface");
        ShowUIInfo temInfo = new ShowUIInfo();
        temInfo.pSender = raceInfo;
        temInfo.UIName = "UIDailyRewardLevelInterface";
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, temInfo);

    }

    /// <summary>
    /// Checks run in this order: activity open, level data present, at least one stamina point,
    /// enough currency. Any failure stops before the scene request.
    /// </summary>
    void StartGameButtonOnClick(GameObject arg)
    {
        LogManager.Log("开始游戏！");
        SoundManager.Singleton().m_SoundEffect.Play("Button_StartGame", -1f);

        if (!IsRewardRaceOpen())
        {
            string temStr = Localization.Get("RACE_BIGREWARD_RACECLOSE");
            // The close tip's "{0}" placeholder is filled with the fixed text "0".
            temStr = temStr.Replace("{0}", "0");
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"),temStr ,
            new string[] { Localization.Get("UITIP_SUBMIT") }, null, null, null, true));
            return;
        }
        if (currentLevelData == null)
        {
            return;
        }
        if (userManager.GetUserInfo().PhysicalCount < 1)
        {

            // Passing index 0 takes the confirm branch directly, so the stamina purchase request
            // is sent without a prompt.
            GoToBuyPhysical(0, null);
            return;
        }

        if (!IsEnoughMoney())
        {
            return;
        }

        ReqTransferScene();
        // The button stays disabled to block repeat requests. OnHandleRepEnterSceneBase re-enables
        // it only in its relogin branch.
        startButton.SetEnable(false);
    }

    /// <summary>
    /// Dialog callback: only button index 0 (confirm) starts the race.
    /// </summary>
    void PayForGame(int index, object vobj)
    {
        if (0 == index)
        {
            ReqTransferScene();
            startButton.SetEnable(false);
        }
    }

    void GoToBuyPhysical(int index, object vObj)
    {
        if (0 == index)
        {
            ReqBuyPower();
        }
    }

    bool IsEnoughMoney()
    {
        // The first play (times 0) is always allowed, whatever fee the config lists.
        if (currentCompete.times == 0)
        {
            return true;
        }
        LogManager.Log("Times:" + currentCompete.times + " Cost:" + m_CurrentLevelEntryfee);
        // A cost type other than 3 or 4 never passes this check and falls through to the coin tip.
        if ((m_CurrentCostType == 3 && userManager.GetUserInfo().DiamondCount >= m_CurrentLevelEntryfee)
            || (m_CurrentCostType == 4 && userManager.GetUserInfo().CoinCount >= m_CurrentLevelEntryfee))
        {
            return true;
        }
        // goto shop
        if (m_CurrentCostType == 3)
        {
            // The tip passes the currency code (3 or 4) to GoToShop as its argument.
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("RACE_NODIAMOND"),
               new string[] { Localization.Get("UITIP_SUBMIT") }, null, GoToShop, (object)3, true));
        }
        else
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("RACE_NOGOLD"),
               new string[] { Localization.Get("UITIP_SUBMIT") }, null, GoToShop, (object)4, true));
        }
        return false;
    }

    /// <summary>
    /// After the base handling, a relogin with no last scene or with the cached scene set to the
    /// main UI re-enables the start button and skips the count update. Otherwise the play count is
    /// updated only when this stage already has a score.
    /// </summary>
    protected override object OnHandleRepEnterSceneBase(object arg)//更新赛车次数
    {
        LogManager.Log("更新已玩次数！");
        base.OnHandleRepEnterSceneBase(arg);
        if (NetReLoginFlow.Singleton().GetIsRelogin())
        {
            if (NetReLoginFlow.Singleton().m_LastSceneId == 0 || NetReLoginFlow.Singleton().m_LastCacheSceneId == GlobalCacheValueManager.MainUISceneId)
            {
                startButton.SetEnable(true);
                return null;
            }
        }
        if (this.m_UserInstance != null && currentCompete != null && currentCompete.param_2 > 0)
        {
            m_UserInstance.UpdateCompitionTimes(CompetitionType.CHAPTER_REWARD, currentCompete.scene_id);
        }
        return null;
    }

    /// <summary>
    /// The open state comes from the user's activity data for the DAILY_REWARD activity.
    /// </summary>
    bool IsRewardRaceOpen()
    {
        return DataUserManager.Singleton().GetUserActivity().IsRaceOpen(zenvodor.app.activity.ActivityType.DAILY_REWARD);
    }
}
