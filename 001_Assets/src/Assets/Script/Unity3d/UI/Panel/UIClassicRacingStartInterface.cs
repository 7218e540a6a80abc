/*
 * Drives the start panel for one classic race level, from showing its rules and rankings to
 * sending the request to enter the race. ShowUI stores the level ID, its level config and the
 * player's competition entry; Start then builds the rank list, entry fee and rule display from
 * those fields. The rank list is rebuilt whenever a rank-list or classical-result message arrives.
 * The start button checks stamina and the entry fee, requests the scene transfer and disables
 * itself. OnHandleRepEnterSceneBase re-enables it after a relogin to the main UI, or asks the user
 * instance to update the competition times.
 */
using UnityEngine;
using System.Collections.Generic;
using zenvodor.protocol;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.scene;
public class UIClassicRacingStartControl : UIRaceStartBase
{
    #region UI对象
    public UILabel m_RaceNameLabel;
    public UILabel m_IntroductionLabel;
    public UILabel m_TargetLabel;
    public UILabel m_RankName;
    public Transform raceIconPanel;
    public UILabel m_RewardTimeLabel;
    public Transform m_BgTexture;
    public GameObject m_CoinSprite;
    public GameObject m_DiamondSprite;
    public UILabel m_CostLabel;
    public GameObject m_IntroLabel;
    public TweenColor tweenColor;
    public TweenPosition tweenPos;
    public UIGrid uiGrid;
    public UIScrollView scrollView;
    public UnityEngine.Object m_RangingItemPrefab;
    public UIButton startButton;
    #endregion

    /// <summary>
    /// Compared against 3 (diamonds) and 4 (coins) in IsEnoughMoney; InitEnterFee shows the diamond
    /// icon only for 3.
    /// </summary>
    private uint m_CurrentCostType;//当前关卡扣费类型
    /// <summary>
    /// Stays 0 unless InitEnterFee finds a reward config and a nonzero play count.
    /// </summary>
    private uint m_CurrentLevelEntryfee = 0;
    /// <summary>
    /// Rank list for this level; replaced on each rank message and searched by GetMyRank.
    /// </summary>
    private LevelRankInfo myRank;
    /// <summary>
    /// The player's competition entry for this level. Null or times == 0 makes the race free in
    /// both InitEnterFee and IsEnoughMoney.
    /// </summary>
    private ClientCompetitionEle rankData;

    protected override void OnEnable()
    {
        base.OnEnable();
        // Paired with the UnRegistListen in OnDisable, so ShowRankInfo only rebuilds the list
        // while the panel is enabled.
        RegistListen(GameEvent.WebEvent.kMSGIDX_REP_CLASSICAL_INSTANCE_RESULT, ShowRankInfo);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistListen(GameEvent.WebEvent.kMSGIDX_REP_CLASSICAL_INSTANCE_RESULT, ShowRankInfo);
    }

    protected override void Awake()
    {
        base.Awake();
        InitButtonMessage(transform);
    }

    protected override void Start()
    {
        base.Start();
        // Start reads currentLevelData, m_RacingID and rankData, which ShowUI fills.
        SetTitle(currentLevelData.Intro);
        myRank = m_UserInstance.GetRankInfo(m_RacingID, CompetitionType.CT_CLASSICAL);
        if (myRank != null)
        {
            ShowRankItem(myRank.m_RankDataList);
        }
        // InitEnterFee must run before a start click, since IsEnoughMoney compares against the fee
        // and cost type it stores.
        InitEnterFee();
        InitControl();
        LogManager.Log("经典赛ID:" + m_RacingID);
        showGuide();
        MoveControl();
        
    }

    void InitControl()
    {
        // With no level config the icon, background and labels are left unchanged and the start
        // button gets no click handler.
        if (currentLevelData == null)
        {
            LogManager.Log("没有获取到关卡" + m_RacingID + "的数据！");
            return;
        }
        // Keeps only the child whose name matches the enum name of the level's rule type; a level
        // whose type matches no child shows no icon.
        for (int i = 0; i < raceIconPanel.childCount; i++)
        {
            if (raceIconPanel.GetChild(i).name == ((InstanceRuleType)currentLevelData.ExType).ToString())
            {
                raceIconPanel.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                raceIconPanel.GetChild(i).gameObject.SetActive(false);
            }
        }
        // The background texture is loaded by that same enum name and parented under m_BgTexture.
        GameObject texture = Instantiate(ResourcesManager.Singleton().LoadRaceStartBGTextureIconInResources(((InstanceRuleType)currentLevelData.ExType).ToString())) as GameObject;
        OtherTool.FixTransformParent(m_BgTexture, texture.transform);
        m_RaceNameLabel.text = currentLevelData.Intro;

        m_IntroductionLabel.text = DataConfigScene.Singleton().GetTargetSceneName(currentLevelData.MapPrefab);

        m_TargetLabel.text = currentLevelData.RuleIntro;
        string rewardGold = ((uint)(rankData == null ? 0 : (int)rankData.param_1)).ToString();
        switch (currentLevelData.ExType)
        {
            case (int)InstanceRuleType.rt_总距离:
                rewardGold += "秒";
                break;
            case (int)InstanceRuleType.rt_NO_Longest_IceWay:
                rewardGold += "米";
                break;
            case (int)InstanceRuleType.rt_Longest_Ice_Way_ONE_TIME:
                rewardGold += "米";
                break;
            case (int)InstanceRuleType.rt_No_Stupid_Time:
                rewardGold += "分";
                break;
            default:
                break;
        }
        // Drops the last character of Intro, so an Intro of "ABC" gives "本站AB排行榜".
        m_RankName.text = "本站" + currentLevelData.Intro.Substring(0, currentLevelData.Intro.Length - 1) + "排行榜";

        // Assigned rather than added, so repeated InitControl calls from the rank handlers leave
        // one click handler.
        UIEventListener.Get(startButton.gameObject).onClick = StartGameButtonOnClick;


    }

    private void InitEnterFee()
    {
        InstanceRewardConfigInfo info = DataConfigInstanceReward.Singleton().GetRewardConfigInfoByExType(3, 0, currentLevelData.SubType);
        if (info != null && null != rankData && rankData.times != 0)
        {
            m_CurrentCostType = info.CostID;
            // The fee grows geometrically with the play count: CostValue [100, 2] and times 3 give
            // 100 * 2^(3-1) = 400. The float result is truncated by the uint cast.
            m_CurrentLevelEntryfee = (uint)((float)info.CostValue[0] * Mathf.Pow((float)info.CostValue[1], (rankData.times - 1)));
            m_CostLabel.text = m_CurrentLevelEntryfee.ToString();
            if(3 == m_CurrentCostType)
            {
                m_DiamondSprite.SetActive(true);
                m_CoinSprite.SetActive(false);
            }
            else
            {
                m_DiamondSprite.SetActive(false);
                m_CoinSprite.SetActive(true);
            }
            LogManager.Log("m_CurrentLevelEntryfee:" + m_CurrentLevelEntryfee + " Times:" + rankData.times);
        }
        else
        {
            // Free entry hides both currency icons, the intro text and the cost label.
            m_DiamondSprite.SetActive(false);
            m_CoinSprite.SetActive(false);
            m_IntroLabel.SetActive(false);
            m_CostLabel.gameObject.SetActive(false);
        }
    }

    private uint GetMyRank()
    {
        if (myRank != null && myRank.m_RankDataList.Count != 0)
        {
            // Matches the entry whose char_idx equals the current user's ID; returns 0 when the
            // list is empty or the user is absent.
            RankItemInfo findRank = myRank.m_RankDataList.Find(p => (p.char_idx == DataUserManager.Singleton().GetUserInfo().ID));
            if (findRank != null)
            {
                return findRank.ranking;
            }
        }
        return 0;
    }
    #region 经典赛界面控制代码
    void Update()
    {

    }

    private void MoveControl()
    {
        // Scales the tween's end x and its duration by scale_x, so distance and speed stay in
        // proportion on wider screens.
        tweenPos.to = new Vector3(tweenPos.to.x * scale_x, tweenPos.to.y, tweenPos.to.z);
        tweenPos.duration = tweenPos.duration * scale_x;
        tweenPos.PlayForward();
    }

    public void BgTextureColorChange()
    {
        // Replays both the slide and the color tween from their start.
        tweenPos.ResetToBeginning();
        tweenPos.PlayForward();
        tweenColor.ResetToBeginning();
        tweenColor.PlayForward();
    }
    #endregion

    object OnHandleUpdateInstance(object pSender)
    {
        RepGlobalInstanceList dataInfo = (RepGlobalInstanceList)pSender;
        // Ignores lists for other competition types and unfinished lists.
        if (dataInfo.competition_type != CompetitionType.CT_CLASSICAL || dataInfo.is_finish != 1)
        {
            return null;
        }
        LogManager.Log("更新经典赛数据！");
        myRank = m_UserInstance.GetRankInfo(m_RacingID, CompetitionType.CT_CLASSICAL);
        InitControl();
        return null;
    }

    object ShowRankInfo(object pSender)
    {
        // Unlike Start, passes false as the third argument to GetRankInfo.
        myRank = m_UserInstance.GetRankInfo(m_RacingID, CompetitionType.CT_CLASSICAL, false);
        if (myRank != null)
        {
            ShowRankItem(myRank.m_RankDataList);
        }
        return null;
    }

    public override void ShowUI(object pSender)
    {
        if (pSender == null)
        {
            return;
        }
        // pSender must be the level ID as a boxed uint; a null sender leaves all fields unchanged.
        m_RacingID = (uint)pSender;
        currentLevelData = DataConfigLevel.Singleton().GetLevelInfoByID(m_RacingID);

        // Looks up the entry under the level's MainType. InitEnterFee, IsEnoughMoney and
        // OnHandleRepEnterSceneBase all depend on it.
        rankData = m_UserInstance.GetSingleCompetitionEle(currentLevelData.MainType, m_RacingID);
        LogManager.Log("当前关卡ID：" + m_RacingID);
    }
    #region 排行数据
    void RefreshRewardTime()
    {
        uint time = m_UserInstance.classicalResetTime;
        uint hours = TimeUtils.GetHours(time);
        uint minutes = TimeUtils.GetMinutes(time);
        uint seconds = TimeUtils.GetSeconds(time);
        string timeInfo = "排行榜奖励在 ";
        // Each part is zero-padded to two digits, so 5 h 7 min 30 s reads "05:07:30".
        if (hours < 10)
        {
            timeInfo += "0" + hours + ":";
        }
        else
        {
            timeInfo += hours + ":";
        }
        if (minutes < 10)
        {
            timeInfo += "0" + minutes + ":";
        }
        else
        {
            timeInfo += minutes + ":";
        }
        if (seconds < 10)
        {
            timeInfo += "0" + seconds + " 后发放 ";
        }
        else
        {
            timeInfo += seconds + " 后发放 ";
        }

        m_RewardTimeLabel.text = timeInfo;
    }

    uint GetTargetRankRewrd(int rank, RankDataInfo rankData)
    {
        uint reward = 0;

        // Ranks are 1-based; 0 or a negative rank earns nothing.
        if (rank <= 0)
        {
            return 0;
        }
        // Ranks past the table reuse its last value. With RewardValue of length 3, rank 5 gives
        // RewardValue[2] and rank 2 gives RewardValue[1].
        if (rank > rankData.RewardValue.Length)
        {
            reward = rankData.RewardValue[rankData.RewardValue.Length - 1];
        }
        else
        {
            reward = rankData.RewardValue[rank - 1];
        }
        LogManager.Log("rank:" + rank + " reward:" + reward);
        return reward;
    }
    protected override object OnHandleRankListInstance(object pSender)
    {
        RepFriendCompDataList dataInfo = pSender as RepFriendCompDataList;
        // Only finished classical lists rebuild the rank items, but InitControl below runs for
        // every message.
        if (dataInfo.data_type == CompetitionType.CT_CLASSICAL && dataInfo.is_finish == 1)
        {
            myRank = m_UserInstance.GetRankInfo(m_RacingID, CompetitionType.CT_CLASSICAL, false);
            if (myRank != null)
            {
                ShowRankItem(myRank.m_RankDataList);
            }
        }
        InitControl();
        return null;
    }

    private void ShowRankItem(List<RankItemInfo> ranks)
    {
        // Walks backwards because removing children shifts the indices of the remaining ones.
        for (int i = uiGrid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.DestroyImmediate(uiGrid.transform.GetChild(i).gameObject);
        }
        int personalIndex = 0;
        for (int i = 0; i < ranks.Count; i++)
        {
            LogManager.Log("排行榜个数：" + ranks.Count + " " + i + ranks[i]?.char_idx);
            // Null entries are skipped but still use up their index, so item numbers follow list
            // positions.
            if (ranks[i] == null)
            {
                continue;
            }
            GameObject rank = CreateNewItem(m_RangingItemPrefab, (uint)i, uiGrid.transform, Vector3.zero, Vector3.zero);
            rank.GetComponent<UIPlayerInfo>().ShowRankInfo(ranks[i], currentLevelData);
            if (ranks[i].char_idx == userManager.GetUserInfo().ID)
            {
                // If the user is not in the list, personalIndex stays 0 and the view scrolls to
                // the top.
                personalIndex = i;
            }
        }
        uiGrid.Reposition();
        // Keeps the user's row in view. With 10 entries and the user at index 8, the view scrolls
        // to 3; for six or fewer entries it stays at 0.
        if (ranks.Count > 6 && personalIndex > 5)
        {
            personalIndex -= 5;
        }
        else
        {
            personalIndex = 0;
        }
        scrollView.ScrollTo(personalIndex, false);
        // Repositions the grid again after a short delay. The method is called by its name as a
        // string, so renaming DelayToReposition breaks this call.
        Invoke("DelayToReposition",0.1f);
    }
    private void DelayToReposition()
    {
        uiGrid.Reposition();
    }
    #endregion


    private void StartGameButtonOnClick(object arg)
    {
        LogManager.Log("开始游戏！");
        SoundManager.Singleton().m_SoundEffect.Play("Button_StartGame"); 

        if (currentLevelData == null)
        {
            return;
        }

        // Without stamina the player is sent straight to ReqBuyPower through GoToBuyPhysical, with
        // index 0.
        if (userManager.GetUserInfo().PhysicalCount < 1)
        {
            GoToBuyPhysical(0, null);
            return;
        }

        if (!IsEnoughMoney())
        {
            return;
        }
        ReqTransferScene();

        // Disabled after the request; OnHandleRepEnterSceneBase re-enables it only on the relogin
        // path.
        startButton.SetEnable(false);
    }

    private void PayForGame(int index, object vobj)
    {
        // Only index 0 sends the transfer request; any other index does nothing.
        if (index == 0)
        {
            ReqTransferScene();
            startButton.SetEnable(false);
        }
    }

    bool IsEnoughMoney()
    {
        // Matches the free-entry case in InitEnterFee.
        if (null == rankData || rankData.times == 0)
        {
            return true;
        }
        LogManager.Log("Times:" + rankData.times + " Cost:" + m_CurrentLevelEntryfee);
        // Cost type 3 is checked against diamonds and 4 against coins. Any other type fails the
        // check and shows the gold tip.
        if ((m_CurrentCostType == 3 && userManager.GetUserInfo().DiamondCount >= m_CurrentLevelEntryfee)
            || (m_CurrentCostType == 4 && userManager.GetUserInfo().CoinCount >= m_CurrentLevelEntryfee))
        {
            return true;
        }
        if (m_CurrentCostType == 3)
        {
            // The tip's callback is GoToShop, passed with the cost type so the shop can be opened
            // for the missing currency.
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("RACE_NODIAMOND", true),
                new string[] { Localization.Get("UITIP_SUBMIT", true) }, null, GoToShop, 3));
        }
        else
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("RACE_NOGOLD", true),
                new string[] { Localization.Get("UITIP_SUBMIT", true) }, null, GoToShop,4));
        }
        return false;
    }

    private void GoToBuyPhysical(int index, object vObj)
    {
        if (index == 0)
        {
            ReqBuyPower();
        }
    }

    protected override object OnHandleRepEnterSceneBase(object arg)
    {
        LogManager.Log("更新已玩次数！");
        base.OnHandleRepEnterSceneBase(arg); 
        //重新登录后第一次跳转到主界面不更新
        if (NetReLoginFlow.Singleton().GetIsRelogin())
        {
            // After a relogin, when the last scene ID is 0 or the cached scene is the main UI, the
            // button is re-enabled and the times update is skipped.
            if (NetReLoginFlow.Singleton().m_LastSceneId == 0 || NetReLoginFlow.Singleton().m_LastCacheSceneId == GlobalCacheValueManager.MainUISceneId)
            {
                startButton.SetEnable(true);
                return null;
            }
        }

        if (m_UserInstance == null)
        {
            LogManager.LogError("m_UserInstance为空！");
            return null;
        }

        // The times update only happens when the entry's param_2 is positive.
        if (null != rankData && rankData.param_2 > 0)
        {
            m_UserInstance.UpdateCompitionTimes(CompetitionType.CT_CLASSICAL, m_RacingID);
        }
        return null;
    }

    void OnClickReturn()
    {
        LogManager.Log("返回！");
        // Hides this panel by its UI name, then reopens the level list for the race that matches
        // this level's ExType.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIClassicRacingStartInterface");
        ShowUIInfo showUIInfo = new ShowUIInfo();
        showUIInfo.UIName = "UIClassicRacingLevelInterface";
        showUIInfo.pSender = DataConfigRace.Singleton().GetTargetRace(currentLevelData.ExType, MainType.None);
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
    }
    /// <summary>
    /// 新手引导
    /// </summary>
    private void showGuide()
    {
        // Picks the first of the three classic guide flags not set in GuideFlag, sets it and shows
        // that guide, so at most one guide starts per call.
        if ((UIGuideManager.GUIDE_Classic_1 & UIGuideManager.GuideFlag) == 0)
        {    
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Classic_1);
            UIGuideManager.Singleton().setCurGuideId(611);
            UIGuideManager.Singleton().showGuide();
        } 
        else if ((UIGuideManager.GUIDE_Classic_2 & UIGuideManager.GuideFlag) == 0)
        {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Classic_2);
            UIGuideManager.Singleton().setCurGuideId(621);
            UIGuideManager.Singleton().showGuide();
        }
        else if ((UIGuideManager.GUIDE_Classic_3 & UIGuideManager.GuideFlag) == 0)
        {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Classic_3);
            UIGuideManager.Singleton().setCurGuideId(631);
            UIGuideManager.Singleton().showGuide();
        }
    }
}
