/*
 * Drives the start screen for the fleet (team) race: it shows the chosen stage, the player's score
 * on it, the fleet ranking and the entry fee, then gates the start request. ShowUI receives the
 * stage id, finds the matching fleet competition entry and loads its level data, which
 * InitControl, InitEnterFee and the start checks then read. Start fills the rank list, fee, title,
 * slide-in tween and the first unseen guide. OnEnable registers the start button and the
 * global-instance listener, and OnDisable removes them. The start button is disabled once a scene
 * transfer is requested and re-enabled only in the relogin branch of the enter-scene reply.
 */
using UnityEngine;
using zenvodor.app.scene;
using System.Collections.Generic;
using static zenvodor.protocol.ss2c;
using System;

//车队赛界面

public class UITeamRacingStartInterface : UIRaceStartBase {
    public UILabel m_RaceNameLabel;
    public UILabel m_CurrentScoreLabel;
    public UILabel m_RewardPerDayTime;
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

    /// <summary>
    /// Copied from the entry's param_1 in ShowUI and OnHandleUpdateInstance; the fee and start
    /// checks read hk.times instead.
    /// </summary>
    uint times;
    FleetMyData teamData;
    List<RankItemInfo> fleetRank;
    List<ClientCompetitionEle> TeamData;
    uint m_CurrentCostType;
    uint m_CurrentLevelEntryfee;
    /// <summary>
    /// Set once the scroll panel's clip width has been scaled, so repeated InitControl calls do not
    /// multiply it again.
    /// </summary>
    bool m_ClipRegionScaled;

    protected override void OnEnable() {
        base.OnEnable();

        InitButtonMessage(this.transform);
        RegistFunctionWithButtonID(ButtonID.UIOwnerRacingPreparation.StartButton, StartGameButtonOnClick); //RaceStart button
        RegistListen((uint)GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_INSTANCE, OnHandleUpdateInstance);
    }

    protected override void OnDisable() {
        base.OnDisable();

        UnRegistFunctionWithButtonID(ButtonID.UIOwnerRacingPreparation.StartButton, StartGameButtonOnClick); //RaceStart button
        UnRegistListen((uint)GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_INSTANCE, OnHandleUpdateInstance);
    }

    protected override void Awake() {
        base.Awake();
    }

    protected override void Start() {
        base.Start();
        InitControl();
        InitEnterFee();

        // 车队通关信息
        fleetRank = FleetDataManager.Instance.GetFleetRankList();
        // The rank entries are copied into a fresh LevelRankInfo so ShowRankItem gets the same
        // list type used by the other rank handlers.
        if (fleetRank.Count > 0) {
            hl = new LevelRankInfo();
            for (int i = 0; i < fleetRank.Count; i++) {
                hl.m_RankDataList.Add(fleetRank[i]);
            }
            if (hl != null && hl.m_RankDataList.Count > 0) {
                ShowRankItem(hl.m_RankDataList);
            }
        }

        // Falls back to a fixed fleet-race title when no race config exists for the fleet type.
        RaceDataInfo tmpInfo = DataConfigRace.Singleton().GetTargetRace((uint)CompetitionType.FLEET, MainType.None);
        if (tmpInfo != null) {
            SetTitle(tmpInfo.Name);
        }
        else {
            SetTitle("车队赛");
        }

		MoveControl();
        showGuide();
    }
	
	void MoveControl()
	{
		// Widens the tween's x target and stretches its duration by scale_x so the slide keeps the
		// same speed on scaled screens; Start calls this once, so the scaling is not compounded.
		tweenPos.to = new Vector3((tweenPos.to.x * scale_x), tweenPos.to.y, tweenPos.to.z);
		tweenPos.duration = tweenPos.duration * scale_x;
		tweenPos.PlayForward();
	}
	
	public void BgTextureColorChange()
	{
		// Restarts both tweens from their start values; the position tween reuses the x target
		// already scaled in MoveControl.
		tweenPos.ResetToBeginning();
		tweenPos.PlayForward();
		
		tweenColor.ResetToBeginning();
		tweenColor.PlayForward();
	}

    void Update() {


    }

    /// <summary>
    /// Reads hk, which ShowUI sets; with no hk, no reward config, or hk.times of 0 the cost icons,
    /// intro and cost label are all hidden.
    /// </summary>
    void InitEnterFee() {
        InstanceRewardConfigInfo singleInstanceConfig = hk != null ? DataConfigInstanceReward.Singleton().GetRewardConfigInfoByExType((uint)CompetitionType.FLEET, 0, hk.id) : null;
        if (singleInstanceConfig != null && hk!= null && hk.times != 0) {
            m_CurrentCostType = singleInstanceConfig.CostID;
            // The fee grows geometrically with times: with CostValue {100, 2} and times 3 it is
            // 100 * 2^2 = 400; the uint cast drops any fraction.
            m_CurrentLevelEntryfee = (uint)(singleInstanceConfig.CostValue[0] * Mathf.Pow(singleInstanceConfig.CostValue[1], hk.times - 1));
            m_CostLabel.text = m_CurrentLevelEntryfee.ToString();

            // Only the SysDollar cost type shows the diamond icon; every other cost type shows the
            // coin icon.
            if (m_CurrentCostType == (uint)DropItemID.DropItemID_SysDollar) {
                m_DiamondSprite.gameObject.SetActive(true);
                m_CoinSprite.gameObject.SetActive(false);
            }
            else {
                m_DiamondSprite.gameObject.SetActive(false);
                m_CoinSprite.gameObject.SetActive(true);
            }

            LogManager.Log("m_CurrentLevelEntryfee:" + m_CurrentLevelEntryfee + " Times:" + hk.times);
        }
        else {
            m_DiamondSprite.SetActive(false);
            m_CoinSprite.SetActive(false);

            m_IntroLabel.SetActive(false);
            m_CostLabel.gameObject.SetActive(false);
        }
    }

    object OnHandleUpdateInstance(object pSender) {
        RepGlobalInstanceList repGlobalInstanceList = (RepGlobalInstanceList)pSender;

        // Ignores replies for other competition types and replies whose is_finish is not 1.
        if ((CompetitionType)repGlobalInstanceList.competition_type != CompetitionType.FLEET || repGlobalInstanceList.is_finish != 1) {
            return null;
        }

        LogManager.Log("更新车队赛数据！");

        TeamData = DataUserManager.Singleton().GetUserInstance().GetTargetCompitionList(CompetitionType.FLEET, 0);
        if (TeamData.Count != 0) {
            // Picks the entry by list position levelIndex, whereas ShowUI matches levelIndex
            // against each entry's id.
            hk = (TeamData[levelIndex]);
            if (hk != null) {
                times = hk.param_1;
            }
        }
        if (hk == null) {
            return null;
        }

        m_RacingID = hk.scene_id;
        currentLevelData = DataConfigLevel.Singleton().GetLevelInfoByID(m_RacingID);
        InitControl();

        return null;
    }

	object OnHandleCarTeamRankList(object pSender)
	{
		fleetRank = FleetDataManager.Instance.GetFleetRankList();
		hl = new LevelRankInfo();
		// A null rank list yields an empty LevelRankInfo, which still clears the grid in
		// ShowRankItem.
		for (int i = 0; fleetRank != null && i < fleetRank.Count; i++) {
			hl.m_RankDataList.Add(fleetRank[i]);
		}
		ShowRankItem(hl.m_RankDataList);
		return null;
	}

    object OnHandleCarTeamFriendRankInfo(object pSender) {
        hl = CarTeamDataManager.Instance.GetCarTeamFriendRank(CompetitionType.FLEET, (uint)levelIndex,false);
        if (hl != null && hl.m_RankDataList.Count > 0) {
            ShowRankItem(hl.m_RankDataList);
        }
        return null;
    }

    void RefreshRewardTime() {
        // Builds the remaining time as zero-padded HH:MM:SS between a fixed prefix and suffix;
        // hour 1, minutes 2, seconds 5 gives 01:02:05.
        uint totalSeconds = CarTeamDataManager.Instance.GetDrawRewardRemainTime;

        uint hour = TimeUtils.GetHours(totalSeconds);
        uint minutes = TimeUtils.GetMinutes(totalSeconds);
        uint seconds = TimeUtils.GetSeconds(totalSeconds);

        string tmpSt = "排行榜奖励在 ";
        if (hour < 10) {
            tmpSt += "0" + hour + ":";
        }
        else {
            tmpSt += hour + ":";
        }

        if (minutes < 10) {
            tmpSt += "0" + minutes + ":";
        }
        else {
            tmpSt += minutes + ":";
        }

        if (seconds < 10) {
            tmpSt += "0" + seconds + " 后发放";
        }
        else {
            tmpSt += seconds + " 后发放";
        }

        m_RewardPerDayTime.text = tmpSt;
    }

    void InitControl() {

        // Without level data nothing on the screen is filled, including the one-time clip scaling.
        if (currentLevelData == null) {
            LogManager.Log("没有获取到关卡" + m_RacingID + "的数据！");
            return;
        }

        if (!m_ClipRegionScaled) {
            UIPanel tmpPanel = scrollView.gameObject.GetComponent<UIPanel>();
            Vector4 tmpRegion = tmpPanel.baseClipRegion;
            tmpPanel.baseClipRegion = new Vector4(tmpRegion.x, tmpRegion.y, tmpRegion.z * scale_x, tmpRegion.w);
            m_ClipRegionScaled = true;
        }
        if (teamData == null) {
            teamData = FleetMyData.Instance();
        }

        m_RaceNameLabel.text = DataConfigScene.Singleton().GetTargetSceneName(currentLevelData.MapPrefab);
        // The score is read from the player's member data at index levelIndex and is shown only
        // when positive and the fleet data is in the same period; otherwise a prompt to race is
        // shown.
        uint currentRaceScore = teamData.GetMyMemberData.branch_integer[levelIndex];
        if (currentRaceScore > 0 && FleetDataManager.Instance.isSamePeriod) {
            m_CurrentScoreLabel.text = "本站积分：" + currentRaceScore.ToString();
        }
        else {
            m_CurrentScoreLabel.text = "快去参加比赛获得积分！";
        }

    }

    void ShowRankItem(List<RankItemInfo> ranks) {
        // Children are destroyed from the last index down so removing one does not shift the
        // indices still to visit.
        for (int i = uiGrid.transform.childCount - 1; i >= 0; i--) {
            DestroyImmediate(uiGrid.transform.GetChild(i).gameObject);
        }

        // Shows at most the first five entries; a null entry is skipped but its index is not
        // reused, so the item numbers can have gaps.
        for (int i = 0; i < 5 && i < ranks.Count; i++) {
            if (ranks[i] == null) {
                continue;
            }
            GameObject tmpIdfIns = CreateNewItem(m_RangingItemPrefab, (uint)i, uiGrid.transform, Vector3.zero, Vector3.zero);
            tmpIdfIns.GetComponent<UIPlayerInfo>().ShowRankInfo(ranks[i], currentLevelData);
        }

		// The grid is repositioned 0.1 s later, by method name, so renaming DelayToReposition
		// would silently stop the layout.
		Invoke("DelayToReposition", 0.1f);
    }

	void DelayToReposition()
	{
		uiGrid.Reposition();
	}

    public override void ShowUI(object pSender) {
        base.ShowUI(pSender);
        if (pSender == null) {
            return;
        }

        // pSender must be a boxed int holding the stage id; a null sender leaves all stage state
        // unchanged.
        levelIndex = (int)pSender;

        TeamData = DataUserManager.Singleton().GetUserInstance().GetTargetCompitionList(CompetitionType.FLEET, 0);
        if (TeamData.Count != 0) {
            for (int i = 0; i < TeamData.Count; i++) {
                // When no entry matches, hk keeps its previous value and m_RacingID is not
                // updated, yet the level data is reloaded from m_RacingID.
                if ((long)TeamData[i].id == levelIndex) {
                    hk = (TeamData[i]);
                    break;
                }
            }
            if (hk != null) {
                times = hk.param_1;
                m_RacingID = hk.scene_id;
            }

            currentLevelData = DataConfigLevel.Singleton().GetLevelInfoByID(m_RacingID);
        }
        LogManager.Log("当前关卡ID：" + m_RacingID);
    }

    void OnClickReturn() {
        LogManager.Log("返回");
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UITeamRacingStartInterface");
    }

    object StartGameButtonOnClick(object arg) {
        LogManager.Log("开始游戏！");
        SoundManager.Singleton().m_SoundEffect.Play("Button_StartGame");
        if (currentLevelData == null) {
            return null;
        }

        // Checks run in order: level data present, fleet rules allow play, at least one physical
        // point (else the buy offer), enough money; only then is the scene transfer requested.
        if (FleetDataManager.Instance.CanGoPlayGame(true) == false) {
            return null;
        }

        if (userManager.GetUserInfo().PhysicalCount < 1) {
            GoToBuyPhysical(0, null);
            return null;
        }

        if (!IsEnoughMoney()) {
            return null;
        }

        ReqTransferScene();
        // Disabling the button prevents a second transfer request while the first is pending.
        startButton.SetEnable(false);
        return null;
    }

    void PayForGame(int index, object vobj) {
        // Index 0 is the first button of the tip dialog and is the only choice that starts the
        // race.
        if (index == 0) {
            ReqTransferScene();
            startButton.SetEnable(false);
        }
    }

    //花费金币或钻石
    bool IsEnoughMoney() {
        // The first attempt (times 0) is free, matching InitEnterFee hiding the cost in that case.
        if (hk.times == 0) {
            return true;
        }
        LogManager.Log("Times:" + hk.times + " Cost:" + m_CurrentLevelEntryfee);

        if ((m_CurrentCostType == (uint)DropItemID.DropItemID_SysDollar && userManager.GetUserInfo().DiamondCount >= m_CurrentLevelEntryfee) ||
            (m_CurrentCostType == (uint)DropItemID.DropItemID_SysCoin && userManager.GetUserInfo().CoinCount >= m_CurrentLevelEntryfee)) {
            return true;
        }

        // Any cost type other than SysDollar gets the not-enough-gold tip, even when the coin
        // comparison above was not the type checked.
        if (m_CurrentCostType == (uint)DropItemID.DropItemID_SysDollar) {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("RACE_NODIAMOND"), new string[] { Localization.Get("UITIP_SUBMIT") }, null, GoToShop, (int)DropItemID.DropItemID_SysDollar));
        }
        else {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("RACE_NOGOLD"), new string[] { Localization.Get("UITIP_SUBMIT") }, null, GoToShop, (int)DropItemID.DropItemID_SysCoin));
        }
        return false;
    }

    void GoToBuyPhysical(int index, object vObj) {
        if (index == 0) {
            ReqBuyPower();
        }
    }

    #region 网络
    protected override object OnHandleRepEnterSceneBase(object arg) {
        LogManager.Log("更新已玩次数！");
        base.OnHandleRepEnterSceneBase(arg);

        // After a relogin that returns to no scene or to the main UI scene, the button is
        // re-enabled and the play count is left unchanged.
        if (NetReLoginFlow.Singleton().GetIsRelogin()) {
            if (NetReLoginFlow.Singleton().m_LastSceneId == 0 ||
                NetReLoginFlow.Singleton().m_LastCacheSceneId == GlobalCacheValueManager.MainUISceneId) {
                startButton.SetEnable(true);
                return null;
            }
        }

        // A score from an earlier period counts as 0, so the competition play count is updated
        // only when this stage already has a current-period score.
        uint currentRaceScore = FleetDataManager.Instance.isSamePeriod ? FleetMyData.Instance().GetMyMemberData.branch_integer[levelIndex] : 0;
        if (m_UserInstance != null && hk != null && currentRaceScore > 0) {
            m_UserInstance.UpdateCompitionTimes(CompetitionType.FLEET, m_RacingID);
        }
        return null;
    }

    void SwitchToMainInterface(int index, object obj) {
        if (index == 0) {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");
        }
    }
    #endregion
    #region 引导
    private void showGuide() {
        // 微引导
        if ((UIGuideManager.GUIDE_Team_1 & UIGuideManager.GuideFlag) <= 0) {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Team_1);
            UIGuideManager.Singleton().setCurGuideId(711);
            UIGuideManager.Singleton().showGuide();
        }
        else if ((UIGuideManager.GUIDE_Team_2 & UIGuideManager.GuideFlag) <= 0) {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Team_2);
            UIGuideManager.Singleton().setCurGuideId(721);
            UIGuideManager.Singleton().showGuide();
        }
        else if ((UIGuideManager.GUIDE_Team_3 & UIGuideManager.GuideFlag) <= 0) {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Team_3);
            UIGuideManager.Singleton().setCurGuideId(731);
            UIGuideManager.Singleton().showGuide();
        }
    }
    #endregion
}
