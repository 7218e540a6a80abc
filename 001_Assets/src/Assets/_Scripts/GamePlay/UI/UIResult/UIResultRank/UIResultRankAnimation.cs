/*
 * Drives the ranking screen shown after a race. ShowUI unpacks a UIResultRankAnimationInfo, reads
 * the main and sub type of the current level, derives the old list from the new one and calls
 * Show. The class overrides the base controller's callbacks that supply the cell count, each
 * cell's object, the rank-change hint and the step after scrolling. Continue sends a transfer
 * request and waits for the enter-scene reply, which hides this UI and opens the mode's start
 * interface. UIResultRankAnimationHelper holds the score postfixes, point formulas and color tags.
 */
using System;
using System.Collections.Generic;
using zenvodor.app.scene;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using UnityEngine;

/// <summary>
/// Payload that ShowUI expects: m_OldIndex goes to GetOldListFromNewList, m_CanNotFind to Show, and
/// the car and race fields feed the start interface opened afterwards.
/// </summary>
public class UIResultRankAnimationInfo
{
    public List<RankItemInfo> m_NewList;
    public int m_OldIndex;
    public bool m_CanNotFind;
    public EGameMainType m_GameMainType;
    public float m_MoveTime;
    public List<uint> m_CarList;
    public uint m_CarId;
    public RaceInfo m_RaceInfo;
    public uint integral;
}

public class UIResultRankAnimation : UIResultRankControllerBase
{
    public List<RankItemInfo> m_NewList;
    public List<RankItemInfo> m_OldList;

    public CompetitionType m_MainType;
    public InstanceRuleType m_SubType;

    public UIResultRankPanel_InfoPanel m_InfoPanel;
    public float m_MoveTime;
    
    private float m_TagLastBut1Score;
    /// <summary>
    /// Score of the last real row, kept so that rows generated past the end of the list continue
    /// from it.
    /// </summary>
    private float m_TagLastScore;
    UIResultRankAnimationInfo info;

    public List<uint> m_CarList;

    public uint m_CarId;

    /// <summary>
    /// Cleared for 6 seconds after each transfer request so that repeated clicks do not resend it;
    /// ShowUI sets it back.
    /// </summary>
    private bool m_IsEnableReqTransfer = true;

    #region Callback

    /// <summary>
    /// 根据Index算名次
    /// </summary>
    public int RankByIndex(int vIndex)
    {
        // Ranks are 1-based: index 0 is rank 1.
        return vIndex + 1;
    }

    protected virtual void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);

        // Added here and removed in OnDisable, so re-enabling the object does not subscribe twice.
        m_UIResultRankPanel.m_NotRankUpStringCallBack += NotRankUpStringCallBack;
    }

    protected virtual void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);

        m_UIResultRankPanel.m_NotRankUpStringCallBack -= NotRankUpStringCallBack;
    }

    private string NotRankUpStringCallBack()
    {
        // The key is STRING_ plus an enum name: the sub type for CT_RACE, the main type otherwise.
        if (m_MainType != CompetitionType.CT_RACE)
        {
            return Localization.Get("STRING_" + m_MainType.ToString());
        }
        else
        {
            return Localization.Get("STRING_" + m_SubType.ToString());
        }
    }

    protected override int CellCountCallBack()
    {
        // Pads a short list up to the visible count only for a UIResultRankPanel: 3 entries with 8
        // visible gives 8 cells, and CellGameObjectCallBack hides cells 3 to 7.
        if (m_UIResultRankPanel is UIResultRankPanel && m_OldList.Count < m_UIResultRankPanel.m_VisibleCount)
        {
            return m_UIResultRankPanel.m_VisibleCount;
        }
        return m_OldList.Count;
    }

    protected override GameObject CellGameObjectCallBack( GameObject vObj , int vIndex)
    {
        GameObject tempCellItem = Instantiate(m_CellItemObj) as GameObject;

        if (m_UIResultRankPanel is UIResultRankPanel)
        {
            if (m_OldList.Count < m_UIResultRankPanel.m_VisibleCount &&
                    vIndex > m_OldList.Count - 1)
            {
                // The padding cell is created but inactive, so the panel keeps its size without
                // showing a row.
                tempCellItem.SetActive(false);
                return tempCellItem;
            }
        }
        else if (vIndex > m_OldList.Count - 1)
        {
            // Past the end of the list on other panel types, a row is generated with a random name
            // and a score that continues from m_TagLastScore.
            UIResultRankItemSuper temptempItem1 = tempCellItem.GetComponent<UIResultRankItemSuper>();
            temptempItem1.SetNormalRankIndex(vIndex + 1);
            string colorPrefix = UIResultRankAnimationHelper.PlayerNameColorPrefix(false);
            string randomName = DataConfigPlayer.Singleton().GetRandomName;
            temptempItem1.SetPlayerName(colorPrefix + randomName);

            colorPrefix = UIResultRankAnimationHelper.ScoreColorPrefix(false);
            string postFix = UIResultRankAnimationHelper.PostfixByCompetitionType(m_MainType, m_SubType);
            float showScore = 0;
            // Relay and Pour races count up by 1 or 2 per row (integer Random.Range excludes its
            // max); other modes count down.
            if (m_MainType == CompetitionType.CT_RELAY ||
                m_MainType == CompetitionType.CT_RACE && m_SubType == InstanceRuleType.Pour)
            {
                m_TagLastScore += UnityEngine.Random.Range(1, 3);
                showScore = m_TagLastScore;
            }
            else
            {
                // Drops by a random amount below a twentieth of the score, at least 1, and never
                // goes below 1: from 100 it falls by 1 to 4.
                m_TagLastScore -= Mathf.Max(UnityEngine.Random.Range(0, (int)m_TagLastScore / 20), 1);
                m_TagLastScore = Mathf.Max(m_TagLastScore, 1);
                showScore = m_TagLastScore;
            }
            temptempItem1.SetPlayerScore(UIResultRankAnimationHelper.ScoreColorPrefix(false) 
                + (m_MainType == CompetitionType.CT_DAILY_REWARD ? Localization.Get("UIResultRank_10") : "") + showScore + UIResultRankAnimationHelper.PostfixByCompetitionType(m_MainType, m_SubType));

            return tempCellItem;
        }

        UIResultRankItemSuper tempItem = tempCellItem.GetComponent<UIResultRankItemSuper>();

        IUserIdInterface userObj = null;
        try
        {
            userObj = m_OldList[vIndex];
        }
        catch (Exception e)
        {
            Debug.LogError(" List count:" + m_OldList.Count + " But Index:" + vIndex);
        }

        bool isMySelf = DataUserManager.Singleton().GetUserInfo().IsMySelf(userObj.GetUserId());
        if (isMySelf)
        {
            tempItem.SetIsMySelf();
        }
        tempItem.SetNormalRankIndex(vIndex + 1);

        string colorPrefix0 = UIResultRankAnimationHelper.PlayerNameColorPrefix(isMySelf);
        tempItem.SetPlayerName(colorPrefix0 + userObj.GetPlayerName());

        float desScore = (float)Math.Round(userObj.GetScore() , 2);
        uint uintScore = (uint)userObj.GetScore();

        LogManager.Log("userObj.GetScore ():" + userObj.GetScore() + " floatScore:" + desScore + " uintScore:" + uintScore);

        string postFix0 = UIResultRankAnimationHelper.PostfixByCompetitionType(m_MainType, m_SubType);
        string colorPrefix1 = UIResultRankAnimationHelper.ScoreColorPrefix(isMySelf);
        string lastShowScore = string.Empty; ;
        
        // The score is shown whole when its 2-decimal rounding matches the truncated integer, and
        // always for Challenge races; 12.0 shows 12, and 12.346 shows 12.35.
        if (Mathf.Approximately(desScore, uintScore) || m_MainType == CompetitionType.CT_RACE && m_SubType == InstanceRuleType.Challenge)
        {
            // Daily reward scores carry a localized prefix before the number.
            lastShowScore = colorPrefix1 + (m_MainType == CompetitionType.CT_DAILY_REWARD ? Localization.Get("UIResultRank_10") : "") + uintScore + postFix0;
            // The last real row stores its shown score in m_TagLastScore, the start value for rows
            // generated after it.
            if (vIndex == m_OldList.Count - 1)
            {
                m_TagLastScore = uintScore;
            }
        }
        else
        {
            lastShowScore = colorPrefix1 + (m_MainType == CompetitionType.CT_DAILY_REWARD ? Localization.Get("UIResultRank_10") : "") + desScore + postFix0;
            if (vIndex == m_OldList.Count - 1)
            {
                m_TagLastScore = desScore;
            }
        }

        tempItem.SetPlayerScore(lastShowScore);

        // The portrait id needs the concrete RankItemInfo, which is what m_OldList holds.
        tempItem.SetPlayerPortrait(((object)userObj as RankItemInfo).poriraitID);

        return tempCellItem;
    }

    /// <summary>
    /// Builds the hint for the rank change. With vBetter it gives a points or reward text for the
    /// new rank; without it, the text holds the score gap to the entry ahead, taken from
    /// DeltaScore.
    /// </summary>
    protected override RankFadeInInfo RankBecomeBetterStringCallBack( bool vBetter )
    {
        RankFadeInInfo info = new RankFadeInInfo();
        string showStr = string.Empty;

        if (vBetter)
        {
            switch (m_MainType)
            {
                case CompetitionType.CT_RACE:
                    DataConfigScoreInfo classicConfigInfo = DataConfigScore.Singleton().GetDataConfigScoreInfo(m_MainType, m_SubType);
                    // Classic race points come from the score config for the new index.
                    showStr = Localization.Get("UIResultRank_2") + classicConfigInfo.ScoreByRank(_NewIndex);
                    break;
                case CompetitionType.CT_RELAY:
                    // Relay fills in the reward number and remaining time instead of text;
                    // RankUpFadeInOutRoot builds its label from these when m_MainType is CT_RELAY.
                    RankDataInfo relayRankInfo = DataConfigRank.Singleton().GetTargetRank(CompetitionType.CT_RELAY, 1);
                    int targetRank = relayRankInfo.IndexByRankValue(RankByIndex(_NewIndex));
                    uint rewardNum = 0;
                    // A target index outside RewardValue throws; the catch logs it and the reward
                    // stays 0.
                    try
                    {
                        rewardNum = relayRankInfo.RewardValue[targetRank];
                    }
                    catch (Exception e)
                    {
                        LogManager.Log("无奖励");
                    }

                    info.m_RewardNum = rewardNum;
                    info.m_RewardRemaindTime = DataUserManager.Singleton().GetUserInstance().relayRestTime;
                    break;
                case CompetitionType.CT_TEAM:
                    // Team and daily reward points come from the move time through the helper
                    // formulas below.
                    showStr = Localization.Get("UIResultRank_2") + UIResultRankAnimationHelper.IntegralByMoveTime(m_MoveTime);
                    break;
                case CompetitionType.CT_DAILY_REWARD:
                    showStr = Localization.Get("UIResultRank_2") + UIResultRankAnimationHelper.IntegralHugeRewardByMoveTime(m_MoveTime);
                    break;
                default:
                    Debug.LogError(m_MainType + " 策划并没有给出文字样式");
                    break;
            }
        }
        else
        {
            float floatDeltaScore =  DeltaScore();
            string postFixed = string.Empty + floatDeltaScore + UIResultRankAnimationHelper.PostfixByCompetitionType(m_MainType, m_SubType);

            switch (m_MainType)
            {
                case CompetitionType.CT_RACE:
                    showStr = string.Format(Localization.Get("UIResultRank_4"), postFixed);
                    break;
                // Relay with no rank gain leaves the text empty.
                case CompetitionType.CT_RELAY:
                    break;
                case CompetitionType.CT_TEAM:
                    showStr = string.Format(Localization.Get("UIResultRank_3"), postFixed);
                    break;
                case CompetitionType.CT_DAILY_REWARD:
                    showStr = string.Format(Localization.Get("UIResultRank_4"), postFixed);
                    break;
                default:
                    showStr = "你真厉害！";
                    LogManager.Log(m_MainType + " 策划并没有给出文字样式");
                    break;
            }
        }

        info.m_MainType = m_MainType;
        info.m_ShowStr = showStr;
        return info;
    }

    /// <summary>
    /// Returns the absolute gap between the score at _NewIndex and the one before it, rounded to 2
    /// decimals: 12.5 and 10.25 give 2.25.
    /// </summary>
    private float DeltaScore()
    {
        float laterDeltaScore = 0;
        float lastScore = 0;

        try
        {
            laterDeltaScore = m_NewList[_NewIndex].GetScore();
            lastScore = m_NewList[_NewIndex - 1].GetScore();
        }
        catch (Exception e)
        {
            LogManager.Log(e.Message);
        }
        float ret =  Mathf.Abs(laterDeltaScore - lastScore);
        ret = (float)Math.Round(ret, 2);

        uint intDifferenceValue = (uint)ret;
        // Snaps a result within float tolerance of a whole number to that number.
        if (Mathf.Approximately(ret, intDifferenceValue))
        {
            ret = intDifferenceValue;
        }
        return ret;
    }

    #endregion

    protected override void Start()
    {
        base.Start();
    }

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
              
        // Re-enabled on every show so that Continue works on a fresh screen.
        m_IsEnableReqTransfer = true;
      
        if (pSender is UIResultRankAnimationInfo)
        {
	        info = pSender as UIResultRankAnimationInfo;
	        m_NewList = info.m_NewList;
			// A null list becomes empty so that the count log and the old-list step still run.
			if (m_NewList == null)
			{
				m_NewList = new List<RankItemInfo>();	
			}
	        m_MoveTime = info.m_MoveTime;
	        LogManager.Log("m_NewList.count:" + m_NewList.Count);
	        try
	        {
	            // If the current level can't be read, the error is logged and the types from the
	            // previous show stay.
	            m_MainType = GameSceneManager.Singleton().mCurrentLevel.MainType;
	            m_SubType = GameSceneManager.Singleton().mCurrentLevel.SubType;
	        }
	        catch (System.Exception e)
	        {
	            LogManager.Log(e.Message);
	        }

	        m_CarId = info.m_CarId;
	        m_CarList = info.m_CarList;

	        // Team results pass the player's fleet id as the third argument; all other modes pass
	        // 0.
	        if (m_MainType == CompetitionType.CT_TEAM)
	        {
	            m_OldList = this.GetOldListFromNewList<RankItemInfo>(m_NewList, info.m_OldIndex, FleetMyData.Instance().fleet_id);
	        }
	        else
	        {
	            m_OldList = this.GetOldListFromNewList<RankItemInfo>(m_NewList, info.m_OldIndex, 0);
	        }
	        
	        Show(info.m_CanNotFind);
        }
    }

    protected override void OnContinueButtonClickedCallBack()
    {
        LogManager.Log("OnContinueButtonClickedCallBack");

        // Sends one ReqTransfer and blocks resends for 6 s; unless an enter-scene reply cancels
        // it, a tip after 30 s offers a logout.
        if (m_IsEnableReqTransfer)
        {
            ReqTransfer reqTransferInfo = new ReqTransfer();
            SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, reqTransferInfo);
            m_IsEnableReqTransfer = false;
            Invoke("MakeIsEnableReqTransfer", 6);

            // CancelInvoke by name in OnHandleEnterScene cancels every pending copy, including
            // ones scheduled by later clicks.
            Invoke("TestReqTransferReceived", 30);
        }
    }

    private void MakeIsEnableReqTransfer()
    {
        m_IsEnableReqTransfer = true;
    }

    private void TestReqTransferReceived()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, 
                  new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("UITIP_REQTRANSFER_NO_ANSWER")
                                        , new string[] { Localization.Get("UITIP_OK")}, null, Logout, null, true, true));
    }

    void Logout(int vIndex, object vUserInfo)
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT);
    }

    #region Event

    private object OnHandleEnterScene( object pSender )
    {
        // Cancels the 30 s timeout first, so a reply during relogin still stops it before the
        // early return.
        CancelInvoke("TestReqTransferReceived");

        //离线登录中
        if( NetReLoginFlow.Singleton().GetIsRelogin() ) 
            return null;
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, this.name);
        EnterScene tempEnterScene = pSender as EnterScene;
        // Career returns to the main interface, while other modes open their start interface
        // through ShowUIInfoByType. Both load the same fixed level descriptor, but send it in
        // opposite order relative to the UI event.
        if (m_MainType == CompetitionType.CT_CAREER)
        {
            //返回到游戏主界面
            DataLevelSendInfo levelData = new DataLevelSendInfo();
            levelData.ID = 01000;
            levelData.MainType = 12;
            levelData.SubType = 0;
            levelData.MapPrefab = "Scene_0_1";
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, levelData);
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");
        }
        else
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, ShowUIInfoByType(m_MainType, m_SubType));
            DataLevelSendInfo levelData = new DataLevelSendInfo();
            levelData.ID = 01000;
            levelData.MainType = 12;
            levelData.SubType = 0;
            levelData.MapPrefab = "Scene_0_1";
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, levelData);
        }

        return null;
    }
    #endregion

    /// <summary>
    /// Maps the mode to the UI to open and its payload: level id, car id, race config, car list or
    /// race info. PVP and team send no payload, and unknown modes fall back to UIMainInterface with
    /// an error log.
    /// </summary>
    public ShowUIInfo ShowUIInfoByType(CompetitionType vMainType, InstanceRuleType vSubType)
    {
        ShowUIInfo info = new ShowUIInfo();
        switch (vMainType)
        {
            case CompetitionType.CT_CAREER:
                info.UIName = "UICareerRacingStartInterface";
                info.pSender = GameSceneManager.Singleton().mCurrentLevel.m_ID;
                break;
            case CompetitionType.CT_LEAGUES:
                info.UIName = "UIOwnersRacingStartInterface";
                info.pSender = GetCarId();
                break;
            case CompetitionType.CT_RACE:
                info.UIName = "UIClassicRacingLevelInterface";
                info.pSender = DataConfigRace.Singleton().GetTargetRace((uint)m_SubType, MainType.None);
                break;
            case CompetitionType.CT_RELAY:
                info.UIName = "UIRelayRacingStartInterface";
                info.pSender = GetCarListId();
                break;
            case CompetitionType.CT_PVP:
                info.UIName = "UIRewardRacingStartInterface";
                break;
            case CompetitionType.CT_TEAM:
                info.UIName = "UITeamRacingInterface";
                break;
            case CompetitionType.CT_DAILY_REWARD:
                info.UIName = "UIDailyRewardLevelInterface";
                // Uses the field this.info, not the local ShowUIInfo; it is null if ShowUI never
                // got a UIResultRankAnimationInfo.
                info.pSender = this.info == null ? null : this.info.m_RaceInfo;
                break;
            default:
                info.UIName = "UIMainInterface";
                Debug.LogError("Jump to UIMainInterface:" + GameSceneManager.Singleton().mCurrentLevel.MainType);
                break;
        }
        return info;
    }

    protected List<uint> GetCarListId()
    {
        // A missing list is logged and replaced by an empty one, so the start interface gets a
        // non-null payload.
        if (m_CarList == null)
        {
            Debug.LogError("Need CarListId");
            return new List<uint>();
        }
        return m_CarList;
    }

    protected uint GetCarId()
    {
        // A value of 0 means no car id was set; it is logged but still returned.
        if (m_CarId == 0)
        {
            Debug.LogError("need CarId. e.g. m_Info.carPlayerInfo.mParameter.mCarID;");
        }
        return m_CarId;
    }

    protected int GetLevelIndex()
    {
        return ((GameSceneMainGame)(object)GameSceneManager.Singleton().mCurrentLevel).levelIndex;
    }

    /// <summary>
    /// Only classic races broadcast the rank, the points for that rank and the sub type's total
    /// score as one uint array and return true; other modes return false.
    /// </summary>
    protected override bool OnScrollViewScrollFinishPostHandelCallBack()
    {
        if (m_MainType == CompetitionType.CT_RACE)
        {
            uint ResultRank = (uint)RankByIndex(_NewIndex);

            DataConfigScoreInfo classicConfigInfo = DataConfigScore.Singleton().GetDataConfigScoreInfo(m_MainType, m_SubType);
            uint score = (uint)(classicConfigInfo.ScoreByRank(_NewIndex));
            uint totalScore = DataUserManager.Singleton().GetUserInstance().GetClaasicTotalScore(m_SubType);
            BroadcastMessage("OnHandleShowRankInfoRoot", new uint[] { ResultRank, score, totalScore });
            return true;
        }
        return false;
    }

    void OnGUI()
    {
        
    }
}

public class UIResultRankAnimationHelper
{
    /// <summary>
    /// Localized unit text keyed by the sub type name for classic races and by the main type name
    /// otherwise.
    /// </summary>
    public static string PostfixByCompetitionType(CompetitionType vMainType, InstanceRuleType vSubType = InstanceRuleType.NULL)
    {
        string postfixStr = string.Empty;
        switch (vMainType)
        {
            case CompetitionType.CT_RACE:
                postfixStr = Localization.Get(vSubType.ToString());
                break;
            default:
                postfixStr = Localization.Get(vMainType.ToString());
                break;
        }
        return postfixStr;
    }
    
    /// <summary>
    /// Divides 9000 by the move time and rounds half up: a move time of 40 gives 225, and 45 gives
    /// 200.
    /// </summary>
    public static uint IntegralByMoveTime( float vMoveTime )
    {
        int integral = (int)((9000f / vMoveTime) + 0.5);
        // Negative results become 0.
        return integral > 0 ? (uint)integral : 0;
    }

    public static uint IntegralHugeRewardByMoveTime( float vMoveTime )
    {
        // Truncates to 3 decimals, then applies a quadratic curve up to 150 and a linear one up to
        // 600: 100 gives 45, 300 gives 10, and anything above 600 gives 0.
        vMoveTime = (int)(vMoveTime * 1000f)/1000f;

        uint hugeReward = 0;
        if (vMoveTime <= 150f)
        {
            hugeReward = (uint)(((220 - vMoveTime) * (220 - vMoveTime)) / 320 + 0.5f);
        }
        else if (vMoveTime <= 600)
        {
            hugeReward = (uint)((600 - vMoveTime) / 30 + 0.5f);
        }
        else
        {
            hugeReward = 0;
        }
        return hugeReward;
    }

    /// <summary>
    /// NGUI color tags: the local player's rows use one color for names and scores, and everyone
    /// else's rows use another.
    /// </summary>
    public static string ScoreColorPrefix( bool isMyself )
    {
        return isMyself ? "[ffffff]" : "[faf580]";
    }

    public static string PlayerNameColorPrefix( bool isMyself )
    {
        return isMyself ? "[ffffff]" : "[6cb5f9]";
    }
}
