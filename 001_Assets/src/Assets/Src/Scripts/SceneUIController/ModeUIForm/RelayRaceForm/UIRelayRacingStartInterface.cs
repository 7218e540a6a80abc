/*
 * Drives the relay-race start screen: it shows the level's scene name, the three chosen cars, a
 * leaderboard scrolled toward the player, and a live countdown to the ranking reward. ShowUI
 * stores the selected car IDs and takes the current relay level from the first relay competition
 * entry; Start then fills the labels and the leaderboard. Pressing start checks level data and
 * stamina, then requests a scene transfer. The enter-scene reply asks the server for AI cars, and
 * the AI reply builds a DataLevelSendInfo from the player's cars plus the level's enemies, then
 * hands it to the fight system and opens the main game UI. RaceInfo is a plain holder for a race's
 * type, quality, model, multiplier and chosen car IDs.
 */
using UnityEngine;
using System.Collections.Generic;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using System;
using zenvodor.app.scene;

public class UIRelayRacingStartInterface : UIRaceStartBase
{
    #region 属性
    public UIButton startButton;
    public UILabel m_RaceNameLabel;
    public UILabel m_slectedCarLabel;//已经挑选的赛车的车名
    public UILabel m_RaceLabel;
    public UILabel m_RankLabel;
    public UILabel m_RewardLabel;
    public UIButton startGameButton;
    public UILabel m_RewardPerDayTime;
    public TweenColor tweenColor;
    public TweenPosition tweenPos;
    public UIGrid uiGrid;
    public UIScrollView scrollView;
    public UnityEngine.Object m_RangingItemPrefab;
    /// <summary>
    /// Rank reward config for the current level's type pair; loaded on first use in InitRankInfo
    /// and kept after that.
    /// </summary>
    private RankDataInfo currentLevelRank;
    private DataConfigCar configCarInstance;
    private RaceDataInfo raceData;
    private DataUserActivity userActivity;
    /// <summary>
    /// Relay competition entries from the user instance; only element 0 is used, and it decides
    /// m_RacingID and currentLevelData.
    /// </summary>
    private List<ClientCompetitionEle> carRelayData;
    /// <summary>
    /// Stays null until a non-empty relay list arrives, and StartGameButtonOnClick refuses to start
    /// while it is null.
    /// </summary>
    private ClientCompetitionEle relayRaceTimeData;
    /// <summary>
    /// Leaderboard for the relay competition, replaced by Start, OnHandleUpdateInstance,
    /// OnHandleCompletitionResetTime and OnHandleRankListInstance.
    /// </summary>
    private LevelRankInfo rankInfo;
    #endregion
    protected override void Awake()
    {
        base.Awake();
        // Button messages are bound once per object, in Awake, not on every enable.
        InitButtonMessage(transform);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Each registration here has a matching removal in OnDisable, so these handlers only run
        // while the screen is active.
        RegistListen(GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_INSTANCE, OnHandleUpdateInstance);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_AI_CAR_LIST, OnHandleRepAICarInfo);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistListen(GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_INSTANCE, OnHandleUpdateInstance);
        base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_AI_CAR_LIST, OnHandleRepAICarInfo);
    }

    //画面初始化
    protected override void Start()
    {
        base.Start();
        if (userManager == null)
        {
            LogManager.LogError("userManager is null!");
        }
        userActivity = userManager.GetUserActivity();
        // When the race config lookup returns null, the title falls back to the literal relay-race
        // text below.
        raceData = DataConfigRace.Singleton().GetTargetRace(4, MainType.None);
        if (raceData != null)
        {
            SetTitle(raceData.Name);
        }
        else
        {
            SetTitle("接力赛");
        }
        configCarInstance = DataConfigCar.Singleton();
        InitControl();

        //重新刷新一下数据
        rankInfo = m_UserInstance.GetRankInfo(500001, CompetitionType.e_competition_type_Relay, true);
        if (rankInfo != null)
        {
            ShowRankItem(rankInfo.m_RankDataList);
        }
        // Starts the slide-in tween after the labels have been filled.
        MoveControl();
        UIEventListener.Get(startGameButton.gameObject).onClick = StartGameButtonOnClick;
    }

    void Update()
    {
    }

    //动画
    private void MoveControl()
    {
        // The x target and the duration are both multiplied by scale_x, so the slide speed stays
        // the same on wider screens. For example, to.x 400 with duration 0.5 and scale_x 1.5
        // becomes 600 over 0.75.
        tweenPos.to = new Vector3(tweenPos.to.x * scale_x, tweenPos.to.y, tweenPos.to.z);
        tweenPos.duration = tweenPos.duration * scale_x;
        tweenPos.PlayForward();
    }

    /// <summary>
    /// Rewinds and replays both the position and colour tweens, so repeated calls always animate
    /// from the start.
    /// </summary>
    public void BgTextureColorChange()
    {
        tweenPos.ResetToBeginning();
        tweenPos.PlayForward();

        tweenColor.ResetToBeginning();
        tweenColor.PlayForward();
    }

    private object OnHandleUpdateInstance(object pSender)
    {
        RepGlobalInstanceList _repData = (RepGlobalInstanceList)pSender;
        // Replies for other competition types, and any reply whose is_finish is not 1, are
        // ignored, so the screen only refreshes once the instance list is complete.
        if (_repData.competition_type != CompetitionType.e_competition_type_Relay || _repData.is_finish != 1)
        {
            return null;
        }
        LogManager.Log("更新接力赛数据！");

        // Uses the same selection as ShowUI. When the list is empty, the previous m_RacingID and
        // level data stay in place.
        carRelayData = DataUserManager.Singleton().GetUserInstance().GetTargetCompitionList(CompetitionType.e_competition_type_Relay, 0);
        if (carRelayData.Count != 0)
        {
            relayRaceTimeData = carRelayData[0];
            m_RacingID = relayRaceTimeData.scene_id;
            currentLevelData = DataConfigLevel.Singleton().GetLevelInfoByID(m_RacingID);
        }

        // Refreshes the labels and restarts the reward countdown for the possibly changed level.
        InitControl();

        //重新刷新一下数据
        rankInfo = m_UserInstance.GetRankInfo(500001, CompetitionType.e_competition_type_Relay, true);
        return null;
    }

    /// <summary>
    /// Runs every 0.2 s through InvokeRepeating and pads each part to two digits. For example, hour
    /// 5, min 7 and sec 42 give "05:07:42" inside the reward sentence.
    /// </summary>
    private void RefreshRewardTime()
    {
        if (userActivity == null)
        {
            LogManager.LogError("userActivity is null!");
        }
        uint time = userActivity.GetRelayRaceReSetTime;

        uint hour = TimeUtils.GetHours(time);
        uint min = TimeUtils.GetMinutes(time);
        uint sec = TimeUtils.GetSeconds(time);
        string displayText = "排行榜奖励在 ";
        if (hour < 10)
        {
            displayText += "0" + hour + ":";
        }
        else
        {
            displayText += hour + ":";
        }
        if (min < 10)
        {
            displayText += "0" + min + ":";
        }
        else
        {
            displayText += min + ":";
        }
        if (sec < 10)
        {
            displayText += "0" + sec + " 后发放";
        }
        else
        {
            displayText += sec + " 后发放";
        }
        m_RewardPerDayTime.text = displayText;
    }

    /// <summary>
    /// Fills the level, car and race labels. The car label indexes carIDs 0 to 2, so ShowUI must
    /// have supplied at least three IDs, each with a car config.
    /// </summary>
    private void InitControl()
    {
        if (currentLevelData == null)
        {
            LogManager.Log("没有获取到关卡" + m_RacingID + "的数据！");
        }
        if (configCarInstance == null)
        {
            LogManager.LogError("configCarInstance is null!");
        }
        // The scene-name label is only updated when level data exists; otherwise it keeps its
        // previous text.
        if (currentLevelData != null)
            m_RaceNameLabel.text = DataConfigScene.Singleton().GetTargetSceneName(currentLevelData.MapPrefab);

        m_slectedCarLabel.text = "1、" + configCarInstance.getCarConfigInfo(carIDs[0]).Name + "   2、" + configCarInstance.getCarConfigInfo(carIDs[1]).Name + "   3、" + configCarInstance.getCarConfigInfo(carIDs[2]).Name;
        m_RaceLabel.text = raceData.Name;

        // Cancelling first keeps only one countdown timer running when InitControl is called again
        // by OnHandleUpdateInstance.
        CancelInvoke("RefreshRewardTime");
        InvokeRepeating("RefreshRewardTime", 0, 0.2f);
    }

    /// <summary>
    /// Looks up the player's own row by char_idx. A missing row, ranking 0 or no rank data all show
    /// the not-participated text and 0 coins; any other ranking shows the rank and its reward.
    /// </summary>
    private void InitRankInfo()
    {

        if (currentLevelRank == null)
        {
            // Needs currentLevelData to be set, because the reward table is chosen by the level's
            // MainType and ExType.
            currentLevelRank = DataConfigRank.Singleton().GetTargetRank(currentLevelData.MainType, currentLevelData.ExType);
        }

        if (rankInfo != null)
        {
            RankItemInfo rankData = rankInfo.m_RankDataList.Find(p => p.char_idx == userManager.GetUserInfo().ID);
            if (rankData == null || rankData.ranking == 0)
            {
                m_RankLabel.text = "未参加比赛";
                m_RewardLabel.text = "0金币";
            }
            else
            {
                m_RankLabel.text = rankData.ranking.ToString();
                m_RewardLabel.text = GetTargetRankRewrd((int)rankData.ranking, currentLevelRank) + "金币";
            }
        }
        else
        {
            m_RankLabel.text = "未参加比赛";
            m_RewardLabel.text = "0金币";
        }
        LogManager.Log("刷新接力赛信息！");
    }

    /// <summary>
    /// Rank is 1-based into RewardValue, and ranks past the end get the last entry. With
    /// RewardValue {500, 300, 100}: rank 2 gives 300, rank 7 gives 100, and rank 0 or below gives
    /// 0.
    /// </summary>
    private uint GetTargetRankRewrd(int rank, RankDataInfo rankData)
    {
        uint result = 0;
        if (rank <= 0)
        {
            return 0;
        }
        if (rank > rankData.RewardValue.Length)
        {
            result = rankData.RewardValue[rankData.RewardValue.Length - 1];
        }
        else
        {
            result = rankData.RewardValue[rank - 1];
        }
        LogManager.Log("rank:" + rank + " reward:" + result);
        return result;
    }

    /// <summary>
    /// 刷新比赛冷却时间
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    protected override object OnHandleCompletitionResetTime(object pSender)
    {
        // After the base handling, asks for the relay leaderboard again so ranks reflect the
        // reset.
        base.OnHandleCompletitionResetTime(pSender);
        //重新刷新一下数据
        rankInfo = m_UserInstance.GetRankInfo(500001, CompetitionType.e_competition_type_Relay, true);
        return null;
    }

    /// <summary>
    /// 服务器返回的排行榜
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    protected override object OnHandleRankListInstance(object pSender)
    {
        base.OnHandleRankListInstance(pSender);
        RepFriendCompDataList _repData = pSender as RepFriendCompDataList;
        // Only a finished relay reply redraws the list. The false flag reads the rank info that
        // has just arrived.
        if (_repData.data_type == CompetitionType.e_competition_type_Relay && _repData.is_finish == 1)
        {
            rankInfo = m_UserInstance.GetRankInfo(500001, CompetitionType.e_competition_type_Relay, false);
            if (rankInfo != null)
            {
                ShowRankItem(rankInfo.m_RankDataList);
            }
        }

        LogManager.Log("排行榜返回！");

        return null;
    }

    private void ShowRankItem(List<RankItemInfo> ranks)
    {
        //创建子物体之前先删除
        for (int i = uiGrid.transform.childCount - 1; i >= 0; --i)
        {
            DestroyImmediate(uiGrid.transform.GetChild(i).gameObject);
        }

        //找到玩家自身的位置
        int playerPos = 0;
        // Null entries are skipped but still use up their index, so item indices match list
        // positions. playerPos stays 0 when the player is not in the list.
        for (int i = 0; i < ranks.Count; i++)
        {
            if (ranks[i] == null)
            {
                continue;
            }
            GameObject go = CreateNewItem(m_RangingItemPrefab, (uint)i, uiGrid.transform, Vector3.zero, Vector3.zero);
            go.GetComponent<UIPlayerInfo>().ShowRankInfo(ranks[i], currentLevelData);
            // Marks which row is the player's, so the scroll step below can bring that row into
            // view.
            if (ranks[i].char_idx == userManager.GetUserInfo().ID)
            {
                playerPos = i;
            }
        }
        uiGrid.Reposition();

        // With more than 6 rows and the player past index 5, the view scrolls so the player sits
        // near the bottom of the visible rows. For example, a player at index 9 scrolls to 4;
        // anyone else scrolls to the top.
        if (ranks.Count > 6 && playerPos > 5)
        {
            playerPos = playerPos - 5;
        }
        else
        {
            playerPos = 0;
        }
        scrollView.ScrollTo(playerPos, false);
        // Repositions the grid again 0.1 s later, after the new rows and the scroll have had time
        // to update.
        Invoke("DelayToReposition", 0.1f);
    }

    private void DelayToReposition()
    {
        uiGrid.Reposition();
    }

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
        // Only a List<uint> payload replaces the car selection; any other payload keeps the
        // previous carIDs.
        if (pSender is List<uint>)
        {
            carIDs = pSender as List<uint>;
        }

        //获取服务器传来的当前接力赛关卡
        carRelayData = m_UserInstance.GetTargetCompitionList(CompetitionType.e_competition_type_Relay, 0);
        if (carRelayData.Count != 0)
        {
            relayRaceTimeData = carRelayData[0];
            m_RacingID = relayRaceTimeData.scene_id;
            currentLevelData = DataConfigLevel.Singleton().GetLevelInfoByID(m_RacingID);
        }
        LogManager.Log("当前关卡ID：" + m_RacingID);
    }

    private void OnClickReturn()
    {
        LogManager.Log("返回");
        // Asks the UI system to hide this screen by its name.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIRelayRacingStartInterface");
    }

    private void StartGameButtonOnClick(GameObject arg)
    {
        LogManager.Log("开始游戏！");
        SoundManager.Singleton().m_SoundEffect.Play("Button_StartGame", -1);
        // Without a relay entry and level config there is nothing to launch, so the click stops
        // here.
        if (relayRaceTimeData == null || currentLevelData == null)
        {
            Debug.LogError("接力赛的关卡数据为空！");
            return;
        }

        // With under 1 stamina, the purchase flow opens instead of the scene transfer.
        if (userManager.GetUserInfo().PhysicalCount < 1)
        {
            //体力不足购买
            GoToBuyPhysical(0, null);
            return;
        }
        //根据服务器传来的关卡id请求传送关卡
        ReqTransferScene();
        // startButton stays disabled until the relogin branch of the enter-scene reply or a failed
        // AI build turns it back on.
        startButton.SetEnable(false);
    }

    private void GoToBuyPhysical(int index, object vObj)
    {
        // Only choice 0 sends a power purchase request; any other index does nothing.
        if (index == 0)
        {
            ReqBuyPower();
        }
    }

    protected override object OnHandleRepEnterSceneBase(object arg)
    {
        // A reply that arrives during relogin does not start the race; it only re-enables the
        // button.
        if (NetReLoginFlow.Singleton().GetIsRelogin())
        {
            startButton.SetEnable(true);
            return null;
        }

        LogManager.Log("更新已玩次数！");
        base.OnHandleRepEnterSceneBase(arg);
        ReqInsAICarInfo _repData = new ReqInsAICarInfo();
        _repData.competition_type = CompetitionType.e_competition_type_Relay;
        // The number of AI cars requested equals the length of the level's NPC_Model array.
        _repData.amount = (byte)currentLevelData.NPC_Model.Length;
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_INS_CAR_AI_INFO, _repData);
        if (m_UserInstance != null)
        {
            // Records one more play of this relay level.
            m_UserInstance.UpdateCompitionTimes(CompetitionType.e_competition_type_Relay, m_RacingID);
        }

        return null;
    }

    /// <summary>
    /// 进入游戏之前服务端返回的AI数据
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    private object OnHandleRepAICarInfo(object pSender)
    {
        NotifyAICarInfoList _repData = pSender as NotifyAICarInfoList;

        // A null reply or one with no AI cars ends the launch here.
        if (_repData == null || _repData.elems.Length == 0)
        {
            LogManager.Log("服务端返回的AI数据为空！");
            return null;
        }

        // A mismatched competition type is only logged, and the build still goes ahead.
        if (_repData.competition_type != CompetitionType.e_competition_type_Relay)
        {
            LogManager.Log("赛事类型错误！");
        }

        DataLevelSendInfo _data = null;

        try
        {
            _data = new DataLevelSendInfo();

            _data.ID = currentLevelData.ID;
            _data.MainType = (uint)currentLevelData.MainType;
            _data.SubType = currentLevelData.ExType;
            _data.MapPrefab = currentLevelData.MapPrefab.ToString();
            // MatchParam_Value[0] is the time limit (default 600) and [1] is the lap limit
            // (default 2).
            _data.LimitLap = currentLevelData.MatchParam_Value.Length >= 2 ? currentLevelData.MatchParam_Value[1] : 2;
            _data.LimitTime = currentLevelData.MatchParam_Value.Length >= 1 ? currentLevelData.MatchParam_Value[0] : 600;
            _data.IsCouldOverTake = false;
            _data.IsSupple = currentLevelData.PathDirector;
            _data.FixRotateCarFactor = currentLevelData.PathDirectorFix;
			_data.IsAutoDrive = GlobalConst.IsAutoDriveInPVP;

            DataUserCarPort userCarPort = DataUserManager.Singleton().GetUserCarPort();
            // Adds one main-character entry per selected car, each with Pos 0 and the same five
            // profile driving levels, indexes 0 to 4.
            for (int i = 0; i < carIDs.Count; ++i)
            {
                DataCarInfo carInfo = userCarPort.GetCarDataWithCarID(carIDs[i]);
                //主角
                _data.mMainCharacterInfo.Add(new DataLevelCarSendInfo());
                _data.mMainCharacterInfo[i].CarID = carIDs[i];
                _data.mMainCharacterInfo[i].ModelID = CarGirlDataManager.Singleton().GetGirlList();
                _data.mMainCharacterInfo[i].UnitInfo = carInfo;
                _data.mMainCharacterInfo[i].ControlLevel = ProfileDataManager.Instance.GetSelectDriveLevel(0);
                _data.mMainCharacterInfo[i].DriveLevel = ProfileDataManager.Instance.GetSelectDriveLevel(1);
                _data.mMainCharacterInfo[i].DriftLevel = ProfileDataManager.Instance.GetSelectDriveLevel(2);
                _data.mMainCharacterInfo[i].No2Level_2 = ProfileDataManager.Instance.GetSelectDriveLevel(3);
                _data.mMainCharacterInfo[i].No2Level_3 = ProfileDataManager.Instance.GetSelectDriveLevel(4);
                _data.mMainCharacterInfo[i].Pos = 0;
            }

            _data.mEnemyInfo = new List<DataLevelEnemySendInfo>();
            // Builds NPC_Count enemies. The first _repData.amount of them use server cars, and the
            // rest get a random NPC_Model with stats that decay by position.
            for (int i = 0; i < currentLevelData.NPC_Count; ++i)
            {
                DataLevelEnemySendInfo one = new DataLevelEnemySendInfo();
                List<uint> modules = new List<uint>();
                List<uint> parts = new List<uint>();

                if (i <= _repData.amount - 1)
                {
                    one.CarID = _repData.elems[i].template_idx;
                    for (int j = 0; j < _repData.elems[i].modules.Length; ++j)
                    {
                        modules.Add(_repData.elems[i].modules[j]);
                    }
                    for (int j = 0; j < _repData.elems[i].parts.Length; ++j)
                    {
                        parts.Add(_repData.elems[i].parts[j]);
                    }
                    // A server car gets UnitInfo only when it has both modules and parts.
                    if (modules.Count > 0 && parts.Count > 0)
                    {
                        one.UnitInfo = new DataCarInfo(0, _repData.elems[i].template_idx, 0, modules.ToArray(), parts.ToArray());
                    }
                }
                else
                {
                    one.CarID = currentLevelData.NPC_Model[UnityEngine.Random.Range(0, currentLevelData.NPC_Model.Length)];
                    // The exponent NPC_Count-1-i gives the last enemy the full base value and
                    // weakens earlier ones. With NPC_Count 4, decay 0.1 and i 0, acceleration is
                    // scaled by 0.9^3 = 0.729 and AccelerationDecay by 1.1^3 = 1.331.
                    one.Acceleration = currentLevelData.NPC_Acceleration * Mathf.Pow(1.0f - currentLevelData.NPC_Decay, currentLevelData.NPC_Count - 1 - i);
                    one.AccelerationDecay = currentLevelData.NPC_AccelerationDecay * Mathf.Pow(1.0f + currentLevelData.NPC_Decay, currentLevelData.NPC_Count - 1 - i);
                    // A third MatchParam_Value entry sets a fixed Hp for every random enemy, which
                    // replaces the decayed NPC_Hp.
                    one.Hp = (currentLevelData.MatchParam_Value.Length >= 3 ? (float)currentLevelData.MatchParam_Value[2] : currentLevelData.NPC_Hp * Mathf.Pow(1.0f - currentLevelData.NPC_Decay, currentLevelData.NPC_Count - 1 - i));
                    one.N2OMaxSpeedUp = currentLevelData.NPC_N2OMaxSpeedUp * Mathf.Pow(1.0f - currentLevelData.NPC_Decay, currentLevelData.NPC_Count - 1 - i);
                    one.N2O = currentLevelData.NPC_N2O;
                    one.N2OAccelerationUp = currentLevelData.NPC_N2OAccelerationUp;
                }
                one.ControlLevel = currentLevelData.NPC_React;
                one.DriveLevel = currentLevelData.NPC_DriveTec;
                one.DriftLevel = currentLevelData.NPC_DriftTec;
                // NPC_AI is read at indexes 0 to 8, so the level config needs at least nine AI
                // values.
                one.OverTakeTimeProbability = currentLevelData.NPC_AI[0];
                one.OverTakeMin = currentLevelData.NPC_AI[1];
                one.OverTakeMax = currentLevelData.NPC_AI[2];
                one.MinNo2Time = currentLevelData.NPC_AI[3];
                one.MaxNo2Time = currentLevelData.NPC_AI[4];
                one.MinWaitTime = currentLevelData.NPC_AI[5];
                one.MaxWaitTime = currentLevelData.NPC_AI[6];
                one.OverTakeProbability = currentLevelData.NPC_AI[7];
                one.OverTakeSpaceTime = currentLevelData.NPC_AI[8];
                // Enemies take grid positions from 1 upward, behind the player's cars at 0.
                one.Pos = i + 1;
                _data.mEnemyInfo.Add(one);
            }

            _data.rankInfo = rankInfo;
        }
        catch(Exception e)
        {
            // The checks below rethrow with the first null found in the car-port chain, wrapping
            // the original exception. If none is null, the error is logged, the button is
            // re-enabled and the launch stops.
            if(m_CarPort == null)
                throw new Exception("m_CarPort is null!\n" + e);
            if (m_CarPort.GetCurrentCar() == null)
                throw new Exception("m_CarPort.GetCurrentCar is null!\n" + e);
            if (m_CarPort.GetCurrentCar().m_CarConfig == null)
                throw new Exception("m_CarPort.GetCurrentCar().m_CarConfig is null!\n" + e);
            if (m_CarPort.GetCurrentCar().m_CarParmmeter == null)
                throw new Exception("m_CarPort.GetCurrentCar().m_CarParmmeter is null!\n" + e);
            if (ProfileDataManager.Instance == null)
                throw new Exception("ProfileDataManager.Instance is null!\n" + e);
            if(ProfileDataManager.Instance == null)
                throw new Exception("ProfileDataManager.Instance is null!\n" + e);
            LogManager.LogError(e.ToString());
            startButton.SetEnable(true);
            return null;
		}

        if (_data == null)
        {
            return null;
        }
        // The level data is sent to the fight system before the main game UI is shown.
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, _data);

        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainGame");
		return null;
    }
}

/// <summary>
/// Holds the settings of one race: competition type, car quality, PvP model, a multiplier and the
/// selected car IDs.
/// </summary>
public class RaceInfo
{
    public CompetitionType competitionType;
    public int carQuality;
    public PvpModel m_RaceModel;
    //倍率
    public int param;
    /// <summary>
    /// Starts as an empty list, so callers can add IDs without creating it first.
    /// </summary>
    public List<uint> selectedCarIDs = new List<uint>();
}
