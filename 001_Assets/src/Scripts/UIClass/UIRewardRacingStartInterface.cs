/*
 * Drives the reward-race start screen. On Start it takes the first reward-type competition entry
 * from m_UserInstance and stores its scene id in m_RacingID and the matching level config in
 * currentLevelData. It then fills the labels, asks the server for the server-wide reward count and
 * shows at most one guide step. Server replies arrive through handlers that are registered in
 * OnEnable and removed in OnDisable. The start button checks the level data, stamina and a VIP
 * gate before it requests a scene transfer. The enter-scene reply then either updates the play
 * count or re-enables the button.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using zenvodor.protocol;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.scene;

public class UIRewardRacingStartInterface :UIRaceStartBase {
    public UILabel raceNameLabel;
    public UILabel levelLabel;
    public UILabel rewardLabel;
    public UILabel rewardCountLabel;
    public UILabel accessTimesLabel;
    public UIButton startButton;
    public UIGrid uiGrid;
    public UIScrollView scrollView;
    public UnityEngine.Object m_RangingItemPrefab;
    List<ClientCompetitionEle> m_ServerGoldInfo;
    ClientCompetitionEle m_CurrentGoldInfo;

    protected override void OnEnable(){
        base.OnEnable();
        // Unity runs OnEnable before Start, so both handlers are in place before Start sends its
        // request.
        RegistListen(GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_INSTANCE, OnHandleUpdateInstance);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_TOTAL_OFFER_REWARD_TIMES, OnHandleRewardTimes);
    }

    protected override void OnDisable(){
        base.OnDisable();
        UnRegistListen(GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_INSTANCE, OnHandleUpdateInstance);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_TOTAL_OFFER_REWARD_TIMES, OnHandleRewardTimes);
    }

    protected override void Awake(){
        base.Awake();
        InitButtonMessage(this.transform);
    }

    protected override void Start(){
        base.Start();
        //把ScreIterfaceInfo里的值赋值给mScrollView，修改屏幕适配引起的界面问题
        Vector4 mBaseClipRegion = scrollView.gameObject.GetComponent<UIPanel>().baseClipRegion;
        // Only the clip width (z) is multiplied by scale_x. Centre and height stay as they are;
        // for example, a width of 800 with scale_x 1.25 becomes 1000.
        scrollView.gameObject.GetComponent<UIPanel>().baseClipRegion = new Vector4(mBaseClipRegion.x, mBaseClipRegion.y, mBaseClipRegion.z * scale_x, mBaseClipRegion.w);
        m_ServerGoldInfo = m_UserInstance.GetTargetCompitionList(CompetitionType.REWARD);
        // When the list is empty, m_CurrentGoldInfo stays null, and RefreshRaceInfo then logs an
        // error and leaves the labels untouched.
        if(m_ServerGoldInfo.Count != 0){
            m_CurrentGoldInfo = m_ServerGoldInfo[0];
            m_RacingID = m_CurrentGoldInfo.scene_id;
            currentLevelData = DataConfigLevel.Singleton().GetLevelInfoByID(m_RacingID);
        }
        
        RefreshRaceInfo();
        SetTitle("悬赏赛");
        UIEventListener.Get(startButton.gameObject).onClick = StartGameButtonOnClick;
        ReqTotalOfferRewardTimes req = new ReqTotalOfferRewardTimes();
        // The reply is handled by OnHandleRewardTimes.
        this.SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TOTAL_OFFER_REWARD_TIMES, req);
        showGuide();
    }

    private void showGuide() {
        // Each call shows at most one guide: the first whose bit is not yet set in GuideFlag. That
        // bit is set before the guide is shown, so later openings move on to the next guide, and
        // once all three bits are set nothing is shown.
        if ((UIGuideManager.GUIDE_Reward_1 & UIGuideManager.GuideFlag) <= 0) {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Reward_1);
            UIGuideManager.Singleton().setCurGuideId(911);
            UIGuideManager.Singleton().showGuide();
        }
        else if ((UIGuideManager.GUIDE_Reward_2 & UIGuideManager.GuideFlag) <= 0) {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Reward_2);
            UIGuideManager.Singleton().setCurGuideId(921);
            UIGuideManager.Singleton().showGuide();
        }
        else if ((UIGuideManager.GUIDE_Reward_3 & UIGuideManager.GuideFlag) <= 0) {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Reward_3);
            UIGuideManager.Singleton().setCurGuideId(931);
            UIGuideManager.Singleton().showGuide();
        }
    }

    void Update(){
        
    }

    /// <summary>
    /// 更新服务端关卡信息
    /// </summary>
    /// <returns>返回null</returns>
    private System.Object OnHandleUpdateInstance(System.Object pSender){
        RepGlobalInstanceList msg = (RepGlobalInstanceList)pSender;
        // Ignores replies for other competition types and replies whose is_finish is not 1, so
        // only a finished reward-type list refreshes the screen.
        if (msg.competition_type != CompetitionType.REWARD || msg.is_finish != 1) {
            return null;
        }
        LogManager.Log("更新悬赏赛数据！");
        m_ServerGoldInfo = m_UserInstance.GetTargetCompitionList(CompetitionType.REWARD);
        if (m_ServerGoldInfo.Count == 0) {
            return null;
        }
        m_CurrentGoldInfo = m_ServerGoldInfo[0];
        m_RacingID = m_CurrentGoldInfo.scene_id;
        currentLevelData = DataConfigLevel.Singleton().GetLevelInfoByID(m_RacingID);
        
        RefreshRaceInfo();
        return null;
    }

    private System.Object OnHandleRewardTimes(System.Object pSender) {
        RepTotalOfferRewardTimes msg = pSender as RepTotalOfferRewardTimes;
        LogManager.Log("全服悬赏次数：" + msg.times);
        rewardCountLabel.text = msg.times.ToString();
        // The "/" suffix is added only when the fourth match parameter type is 4. For example,
        // times 37 and MatchParam_Value[3] of 100 give "37/100"; otherwise the label shows "37".
        if (currentLevelData != null && currentLevelData.MatchParam_Type[3] == 4) {
            rewardCountLabel.text += "/" + currentLevelData.MatchParam_Value[3];
        }
        return null;
    }

    /// <summary>
    /// 刷新滚动视图的XB排名信息
    /// </summary>
    private void ShowRankItem(List<RankItemInfo> ranks){
        //删除原有的
        for (int i = uiGrid.transform.childCount - 1; i >= 0 && uiGrid.transform.childCount > 0; i--){
            DestroyImmediate(uiGrid.transform.GetChild(i).gameObject);
        }

        //显示新的
        for (int j = 0; j < ranks.Count; j++){
            if (ranks[j] == null){
                continue;
            }
            // The loop index j is passed as the item index, so skipped null entries leave gaps in
            // the numbering.
            GameObject newLevel = CreateNewItem(m_RangingItemPrefab, (uint)j, uiGrid.transform, new Vector3(), new Vector3());
            newLevel.GetComponent<UIPlayerInfo>().ShowRankInfo(ranks[j],currentLevelData);
            // With fewer than five ranks, every created item has its BoxCollider disabled.
            if (ranks.Count<5){
                newLevel.GetComponent<BoxCollider>().enabled = false;
            }
        }
        uiGrid.Reposition();
    }

    /// <summary>
    /// 刷新当前UI上的悬赏赛数据
    /// </summary>
    private void RefreshRaceInfo(){
        if (m_CurrentGoldInfo == null){//服务端没有下发悬赏活动关卡数据
            Debug.LogError("服务端的黄金赛关卡数据为空！");
            return;
        }
        raceNameLabel.text = currentLevelData.Name;
        levelLabel.text = GetQuality(currentLevelData.ExType);
        rewardLabel.text = currentLevelData.RewardResource_Value[0].ToString()+"金币";
        // The difference is cast to int before the comparison. For example, VipLevel 3 with
        // param_1 2 shows 3 + 1 - 2 = 2. VipLevel 1 with param_1 2 gives a negative difference and
        // shows "0".
        if ((int)(m_UserInfo.VipLevel - m_CurrentGoldInfo.param_1) < 0) {
            accessTimesLabel.text = "0";
        } else {
            accessTimesLabel.text = (m_UserInfo.VipLevel + 1 - (int)m_CurrentGoldInfo.param_1).ToString();
        }
    }

    /// <summary>
    /// 获得关卡难度
    /// </summary>
    /// <param name="qua">难度参数</param>
    private string GetQuality(uint qua){
        string temp = string.Empty;
        // Any value outside 0 to 4 falls through every case and returns an empty string.
        switch (qua){
            case 0:
                temp = "C级通缉令";
                break;
            case 1:
                temp = "B级通缉令";
                break;
            case 2:
                temp = "A级通缉令";
                break;
            case 3:
                temp = "S级通缉令";
                break;
            case 4:
                temp = "SS级通缉令";
                break;
        }
        return temp;
    }

    protected override System.Object OnHandleCompletitionResetTime(System.Object pSender) {
        base.OnHandleCompletitionResetTime(pSender);
        return null;
    }

    private void StartGameButtonOnClick(GameObject arg){
        LogManager.Log("开始游戏！");
        SoundManager.Singleton().m_SoundEffect.Play("Button_StartGame", -1f);
        if (currentLevelData == null) {
            LogManager.Log("本地的关卡数据为空！");
            return;
        }
        // With less than one unit of stamina, GoToBuyPhysical is called with index 0, which
        // requests a power purchase instead of starting.
        if (userManager.GetUserInfo().PhysicalCount < 1.0f){
            GoToBuyPhysical(0, null);
            return;
        }
        // The gate applies only when the third match parameter type is 3 and the VIP level is
        // below param_1. At VipLevel 12 the tip offers only a confirm button with no callback.
        // Otherwise its single button calls GoToVIP.
        if (currentLevelData.MatchParam_Type[2] == 3 && ((int)(m_UserInfo.VipLevel - m_CurrentGoldInfo.param_1) < 0)) {
            if (m_UserInfo.VipLevel == 12) {
                this.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("RACE_REWARD_NOTIMES"), new string[] { Localization.Get("UITIP_SUBMIT") }, null, null, null, true, true));
            } else {
                this.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("RACE_REWARD_UPDATEVIP"), new string[] { Localization.Get("RACE_REWARD_GOVIP") }, null, GoToVIP, null, true, true));
            }
            return;
        }
        // The button stays disabled after the transfer request. OnHandleRepEnterSceneBase
        // re-enables it only on the relogin path.
        ReqTransferScene();
        startButton.SetEnable(false);
    }

    private bool CanEntryGame(){
        m_ServerGoldInfo = m_UserInstance.GetTargetCompitionList(CompetitionType.LIMIT_TIME);//独立周赛挑战次数
        if (m_ServerGoldInfo != null){
            m_CurrentGoldInfo = m_ServerGoldInfo.Find(p => p.scene_id == currentLevelData.ID);
            if (m_CurrentGoldInfo != null && ((int)(currentLevelData.MatchParam_Value[1] - m_CurrentGoldInfo.param_1) >= 1)){
                return true;
            }
        }
        return false;
    }

    private void GoToBuyPhysical(int index, System.Object vObj){
        // Only index 0 triggers the purchase; other indices do nothing.
        if (index == 0){
            ReqBuyPower();
        }
    }

    protected override System.Object OnHandleRepEnterSceneBase(System.Object arg) {
        LogManager.Log("更新已玩次数！");
        base.OnHandleRepEnterSceneBase(arg);
        // During a relogin whose last scene id is 0, or whose cached scene is the main UI scene,
        // the button is re-enabled and the play count is not updated.
        if (NetReLoginFlow.Singleton().GetIsRelogin() == true){
            if ((NetReLoginFlow.Singleton().m_LastSceneId == 0) || (NetReLoginFlow.Singleton().m_LastCacheSceneId == GlobalCacheValueManager.MainUISceneId)){
                startButton.SetEnable(true);
                return null;
            }
        }

        if (m_UserInstance != null){
            // Passes the reward type and the current m_RacingID, so this relies on Start or
            // OnHandleUpdateInstance having set m_RacingID.
            m_UserInstance.UpdateCompitionTimes(CompetitionType.REWARD, m_RacingID);
        }
        return null;
    }

    /// <summary>
    /// 跳转去VIP界面
    /// </summary>
    private void GoToVIP(int index, System.Object vObj) {
        // Acts only for the first tip button (index 0). It opens UIProfile with UIProfile.TAG_VIP
        // as the sender.
        if (index == 0) {
            LogManager.Log("进入VIP商城！");
            ShowUIInfo showInfo = new ShowUIInfo();
            showInfo.UIName = "UIProfile";
            showInfo.pSender = UIProfile.TAG_VIP;
            this.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showInfo);
        }
    }

    private void OnClickReturn(){
        // Asks for this interface to be hidden by sending its own UI name.
        this.SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIRewardRacingStartInterface");
    }

}
