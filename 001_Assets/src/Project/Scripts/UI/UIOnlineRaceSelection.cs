/*
 * Drives the online race mode selection panel. On Start it fills the title and the honor, score
 * and win-rate labels from cached user info, requests fresh player details, wires the button
 * clicks and shows the first guide step not yet seen. While the panel is enabled, player-detail
 * events that concern this user refresh the score, win rate and title icon, and level-init-finish
 * events re-request those details. Clicking a mode button builds a RaceInfo and asks the UI system
 * to open grade selection. If six-player mode is closed, a tip with its hours is shown instead.
 */
using System;
using UnityEngine;
using zenvodor.app.activity;
using zenvodor.app.scene;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;

public class UIOnlineRaceModelSlection : UIBase
{
    public UIToggle onlyFriendTog;
    public GameObject doubleModelButton;
    public GameObject sixModelButton;
    public GameObject showHonorButton;
    public UITexture titleIcon;
    public UILabel pvpScore;
    public UILabel pvpWinRate;
    public UILabel honorLabel;

    private DataUserInfo m_UserInfo;
    private uint myID = 0;

    void Start()
    {
        // When the config has no online race entry, the title falls back to a fixed string.
        RaceDataInfo raceInfo = DataConfigRace.Singleton().GetTargetRace((uint)CompetitionType.ON_LINE,MainType.None);
        if (raceInfo != null) {
            SetTitle(raceInfo.Name);
        } else {
            SetTitle("在线赛");
        }
        m_UserInfo = DataUserManager.Singleton().GetUserInfo();
        myID = m_UserInfo.ID;
        honorLabel.text = m_UserInfo.honor.ToString();
        pvpScore.text = m_UserInfo.pvp_score.ToString();
        // This guards against dividing by zero before any match has been played.
        if (m_UserInfo.pvp_total_times == 0) {
            pvpWinRate.text = "0";
        } else {
            // The win rate is truncated to a whole percentage; for example, 7 wins out of 9 gives
            // 77.77…, which is shown as 77.
            pvpWinRate.text = ((int)(((float)m_UserInfo.pvp_win_times/(float)m_UserInfo.pvp_total_times)*100)).ToString();
        }
        // The cached values above are overwritten once the reply arrives through
        // OnPlayerDetailInfo.
        FriendsDataManager.Instance.ReqGetPlayerDetail(myID,true);
        // Both mode buttons share one handler, which tells them apart by GameObject name, so the
        // two buttons need distinct names.
        UIEventListener.Get(doubleModelButton).onClick = SelectionRaceReady;
        UIEventListener.Get(sixModelButton).onClick = SelectionRaceReady;
        UIEventListener.Get(showHonorButton).onClick = OnClickShowHonorButton;
        showGuide();
    }

    void OnEnable()
    {
        // On the first enable Start has not run yet, so m_UserInfo is still null; on later enables
        // the honor label is refreshed each time the panel reappears.
        if (m_UserInfo != null) {
            honorLabel.text = m_UserInfo.honor.ToString();
        }
        // Each registration here is removed in OnDisable, so these handlers run only while the
        // panel is active.
        RegistEvent(GameEvent.EventFriend.EVENT_PLAYER_DETAIL_INFO,OnPlayerDetailInfo);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH,OnHandleListenInitLevelFinish);
    }
    
    void OnDisable()
    {
        UnRegistEvent(GameEvent.EventFriend.EVENT_PLAYER_DETAIL_INFO,OnPlayerDetailInfo);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH,OnHandleListenInitLevelFinish);
    }

    private object OnHandleListenInitLevelFinish(object pSender)
    {
        // myID is still 0 if this event fires before Start has stored it.
        if (myID == 0) {
            myID = DataUserManager.Singleton().GetUserInfo().ID;
        }
        FriendsDataManager.Instance.ReqGetPlayerDetail(myID,true);
        return null;
    }

    private void showGuide()
    {
        // Only the first step whose bit is missing from GuideFlag is marked and shown, so each
        // call advances the guide by at most one step.
        if ((UIGuideManager.GUIDE_Online_1 & UIGuideManager.GuideFlag) <= 0) {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Online_1);
            UIGuideManager.Singleton().setCurGuideId(1111u);
            UIGuideManager.Singleton().showGuide();
            return ;
        }
        if ((UIGuideManager.GUIDE_Online_2 & UIGuideManager.GuideFlag) <= 0) {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Online_2);
            UIGuideManager.Singleton().setCurGuideId(1121u);
            UIGuideManager.Singleton().showGuide();
            return ;
        }
        if ((UIGuideManager.GUIDE_Online_3 & UIGuideManager.GuideFlag) <= 0) {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Online_3);
            UIGuideManager.Singleton().setCurGuideId(1131u);
            UIGuideManager.Singleton().showGuide();
            return ;
        }
    }

    void Update()
    {
    }

    private void SelectionRaceReady(GameObject button)
    {
        RaceInfo raceInfo = new RaceInfo();
        CompetitionType type = CompetitionType.ON_LINE;
        raceInfo.competitionType = type;
        if (button.name == doubleModelButton.name) {
            // With the friends-only toggle on, the two-player button requests a private match
            // instead.
            if (onlyFriendTog.value) {
                raceInfo.m_RaceModel = PvpModel.PRIVATE;
            } else {
                raceInfo.m_RaceModel = PvpModel.DOUBLE;
            }
        } else if (button.name == sixModelButton.name) {
            raceInfo.m_RaceModel = PvpModel.SIX;
            // Both config values are divided by 3600 and truncated; for example, 72000 becomes 20
            // in the tip text.
            int openTime = (int)(DataConfigGame.PVPOpenTime / 3600);
            int closeTime = (int)(DataConfigGame.PVPCloseTime / 3600);
            if (!IsPVPOpen()) {
                ActivityInfo info = DataUserManager.Singleton().GetUserActivity().GetActivityInfo(ActivityType.ACT_RACE_ONLINE);
                string value =  Localization.Get("RACE_ONLINE_OPENTIME",true);
                // The {0} and {1} placeholders in the localized text receive the open and close
                // values.
                value = value.Replace("{0}", openTime.ToString());
                value = value.Replace("{1}",closeTime.ToString());
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,
                          new UITipShowInfo(Localization.Get("UITIP_HINT", true),
                                            value+ "\n",
                                            new string[]{ Localization.Get("UITIP_SUBMIT", true) },
                                            null,
                                            null, null, true,true));
                return;
            }
        }
        raceInfo.selectedCarIDs.Clear();
        ShowUIInfo showInfo = new ShowUIInfo();
        // The RaceInfo travels as pSender to the grade selection UI, which receives it with no
        // cars selected.
        showInfo.pSender = raceInfo;
        showInfo.UIName = "UIOnlineRaceGradeSelection";
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showInfo);
    }
    
    private bool IsPVPOpen()
    {
        return DataUserManager.Singleton().GetUserActivity().IsRaceOpen(ActivityType.ACT_RACE_ONLINE);
    }
    
    private object OnPlayerDetailInfo(object pSender)
    {
        PlayerDetailInfo info = pSender as PlayerDetailInfo;
        if (info == null) {
            return null;
        }
        // Replies about any other character are ignored.
        if (info.char_id != myID) {
            return null;
        }
        pvpScore.text = info.pvp_score.ToString();
        // Unlike Start, a zero rate shows a fixed text instead of "0", and other rates get a
        // percent sign.
        if (info.win_rate == 0) {
            pvpWinRate.text = "未有胜场";
        } else {
            pvpWinRate.text = info.win_rate + "%";
        }
        // The title row is looked up by PVP score, and its icon texture is then resized to its own
        // pixel size.
        TitleConfigInfo titleInfo = DataConfigTitle.Singleton().GetInfoByValue(info.pvp_score);
        titleIcon.mainTexture = ResourcesManager.Singleton().LoadIconTitleTexture(titleInfo.icon, true);
        titleIcon.MakePixelPerfect();
        return null;
    }
    
    private void OnClickReturn()
    {
        LogManager.Log("返回！");
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIOnlineRaceModelSelection");
    }
    
    private void OnClickShowHonorButton(GameObject arg)
    {
        ShowUIInfo showInfo = new ShowUIInfo();
        showInfo.UIName = "UIShop";
        showInfo.pSender = 8u;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showInfo);
    }
}
