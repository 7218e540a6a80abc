/*
 * Shows the pre-race screen for an owner-type competition tied to one car, and starts that race.
 * ShowUI takes the car ID, finds its competition entry and loads the level config into carID,
 * times, m_RacingID and currentLevelData, which Start and InitControl then read to fill the
 * labels, fee and rank list. The start button checks stamina, entry validity and the gold or
 * diamond fee, then calls ReqTransferScene. When the enter-scene reply arrives, the class asks the
 * server for AI cars. The AI car reply builds the level description, sends it to the fight system
 * and switches to the main game UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using zenvodor.app.scene;
using static zenvodor.protocol.ss2c;
using static zenvodor.protocol.c2ss;

public class UIOwnersRacingStartInterface : UIRaceStartBase
{
    public GameObject rewardPanel;
    public UIButton startButton;

    public UILabel m_RaceNameLabel;
    public UILabel m_IntroductionLabel;

    public UILabel m_TheFirstRewardLabel;
    public UILabel m_RewardPerDayLabel_1;
    public UILabel m_RewardPerDayLabel_2;
    public UILabel m_RewardPerDayLabel_3;
    public UILabel m_RewardPerDayTime;

    public UILabel m_AccessValueLabel;
    public UILabel m_AccessValueLabel_2;

    public GameObject coinSprite;
    public GameObject diamondSprite;

    public UIGrid uiGrid;
    public UIScrollView scrollView;

    public UnityEngine.Object m_RangingItemPrefab;

    /// <summary>
    /// Car chosen in ShowUI; it is sent as the AI request's car_tmp_id and used as the player's car
    /// in the level description.
    /// </summary>
    private uint carID;
    /// <summary>
    /// Copied from the competition entry's param_1; zero selects the gold fee, any other value
    /// selects the diamond fee that grows with each play.
    /// </summary>
    private uint times;
    /// <summary>
    /// Fee computed by InitControl and compared with the player's coins or diamonds by
    /// StartGameButtonOnClick, so InitControl must run before the button is used.
    /// </summary>
    private uint currentLevelEntryfee;

    List<ClientCompetitionEle> carMasterData;
    ClientCompetitionEle carMaster;
    LevelRankInfo m_RankData;
    /// <summary>
    /// Each registration here is undone in OnDisable, so the handlers only receive events while the
    /// screen is active.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();

        RegistFunctionWithButtonID(ButtonID.UIOwnerRacingPreparation.StartButton, StartGameButtonOnClick);
        RegistListen(GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_INSTANCE, OnHandleUpdateInstance);

        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_AI_CAR_LIST, OnHandleRepAICarInfo);
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        UnRegistFunctionWithButtonID(ButtonID.UIOwnerRacingPreparation.StartButton, StartGameButtonOnClick);
        UnRegistListen(GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_INSTANCE, OnHandleUpdateInstance);

        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_AI_CAR_LIST, OnHandleRepAICarInfo);
    }

    protected override void Start()
    {
        base.Start();

        InitControl();
        // InitControl reads currentLevelData, which ShowUI or OnHandleUpdateInstance must already
        // have set.
        m_RankData = m_UserInstance.GetRankInfo(m_RacingID, CompetitionType.COMPETITION_OWNER);
        if (m_RankData != null)
        {
            ShowRankItem(m_RankData.m_RankDataList);
        }

        SetTitle("车友赛");

        showGuide();
    }

    private  void showGuide()
    {
        // Guide steps are bits in GuideFlag, and each call shows at most one step: the first one
        // not yet seen. Its bit is set before it is shown, so it does not come back on the next
        // visit.
        if ((UIGuideManager.GUIDE_Owner_1 & UIGuideManager.GuideFlag) <= 0)
        {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Owner_1);
            UIGuideManager.Singleton().setCurGuideId(811);
            UIGuideManager.Singleton().showGuide();
            return;
        }
        if ((UIGuideManager.GUIDE_Owner_2 & UIGuideManager.GuideFlag) <= 0)
        {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Owner_2);
            UIGuideManager.Singleton().setCurGuideId(821);
            UIGuideManager.Singleton().showGuide();
            return;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    protected override void Awake()
    {
        base.Awake();

        InitButtonMessage(this.transform);
    }

    /// <summary>
    /// Reacts only to a finished owner-competition update. It reloads the competition list,
    /// re-reads the play count and level for carID, then redraws the labels and fee. If no entry
    /// matches carID, carMaster and the values taken from it stay as they were. The rank data is
    /// refreshed here, but the list is only redrawn by Start and OnHandleRankListInstance.
    /// </summary>
    object OnHandleUpdateInstance(object pSender)
    {
        RepGlobalInstanceList repGlobalInstanceList = (RepGlobalInstanceList)pSender;
        if (repGlobalInstanceList.competition_type != CompetitionType.COMPETITION_OWNER
            || repGlobalInstanceList.is_finish != 1)
        {
            return null;
        }
        LogManager.Log("更新车主赛数据！");
        carMasterData = DataUserManager.Singleton().GetUserInstance().GetTargetCompitionList(CompetitionType.COMPETITION_OWNER, 0);

        if (carMasterData.Count != 0)
        {
            carMaster = carMasterData.Find(p => p.id == carID);
            if (null != carMaster)
            {
                times = carMaster.param_1;
            }
        }

        if (null != carMaster)
        {
            m_RacingID = carMaster.scene_id;
            currentLevelData = DataConfigLevel.Singleton().GetLevelInfoByID(m_RacingID);
        }
       
        InitControl();
        m_RankData = m_UserInstance.GetRankInfo(m_RacingID, CompetitionType.COMPETITION_OWNER);

        return null;
    }

    /// <summary>
    /// Reply to the request sent in OnHandleRepEnterSceneBase. An empty or missing list stops here.
    /// A wrong competition type is only logged and the build goes on.
    /// </summary>
    object OnHandleRepAICarInfo(object pSender)
    {
        NotifyAICarInfoList aiCarInfo = pSender as NotifyAICarInfoList;

        if (aiCarInfo == null || aiCarInfo.elems.Length == 0)
        {
            LogManager.Log("服务端返回的AI数据为空！");
            return null;
        }
        if (aiCarInfo.competition_type != CompetitionType.COMPETITION_OWNER)
        {
            LogManager.Log("赛事类型错误！");
        }

        DataLevelSendInfo levelInfo = new DataLevelSendInfo();
        levelInfo.ID = currentLevelData.ID;
        levelInfo.MainType = (uint)currentLevelData.MainType;
        levelInfo.SubType = currentLevelData.ExType;
        levelInfo.MapPrefab = currentLevelData.MapPrefab.ToString();
        // When MatchParam_Value is too short, the defaults are 2 laps and a 600 time limit.
        levelInfo.LimitLap = currentLevelData.MatchParam_Value.Length >= 2 ? currentLevelData.MatchParam_Value[1] : 2;
        levelInfo.LimitTime = currentLevelData.MatchParam_Value.Length >= 1 ? currentLevelData.MatchParam_Value[0] : 600;
        levelInfo.IsCouldOverTake = false;
        levelInfo.IsSupple = currentLevelData.PathDirector;
        levelInfo.FixRotateCarFactor = currentLevelData.PathDirectorFix;

        // The player is the only main character, at slot 0 and starting position 0. Enemies take
        // positions 1 to NPC_Count.
        levelInfo.mMainCharacterInfo.Add(new DataLevelCarSendInfo());

        levelInfo.mMainCharacterInfo[0].CarID = carID;
        levelInfo.mMainCharacterInfo[0].ModelID = CarGirlDataManager.Singleton().GetGirlList();
        levelInfo.mMainCharacterInfo[0].UnitInfo = m_CarPort.GetPortWithCarID(carID).m_CarParmmeter.m_Data;

        levelInfo.mMainCharacterInfo[0].ControlLevel = ProfileDataManager.Instance.GetSelectDriveLevel(0);
        levelInfo.mMainCharacterInfo[0].DriveLevel = ProfileDataManager.Instance.GetSelectDriveLevel(1);
        levelInfo.mMainCharacterInfo[0].DriftLevel = ProfileDataManager.Instance.GetSelectDriveLevel(2);
        levelInfo.mMainCharacterInfo[0].No2Level_2 = ProfileDataManager.Instance.GetSelectDriveLevel(3);
        levelInfo.mMainCharacterInfo[0].No2Level_3 = ProfileDataManager.Instance.GetSelectDriveLevel(4);

        levelInfo.mMainCharacterInfo[0].Pos = 0;

        levelInfo.mEnemyInfo = new List<DataLevelEnemySendInfo>();
        for (int i = 0; i < currentLevelData.NPC_Count; i++)
        {
            DataLevelEnemySendInfo tmpInfo = new DataLevelEnemySendInfo();

            List<uint> tmpModules = new List<uint>();
            List<uint> tmpParts = new List<uint>();

            // The first amount enemy slots use cars sent by the server. The remaining slots, up to
            // NPC_Count, are built from level config.
            if (i <= aiCarInfo.amount - 1)
            {
                // 使用服务端下发的车辆模板id做车辆id
                tmpInfo.CarID = aiCarInfo.elems[i].template_idx;
                tmpInfo.color = 0;
                for (int j = 0; j < aiCarInfo.elems[i].modules.Length; j++)
                {
                    tmpModules.Add(aiCarInfo.elems[i].modules[j]);
                }
                for (int j = 0; j < aiCarInfo.elems[i].parts.Length; j++)
                {
                    tmpParts.Add(aiCarInfo.elems[i].parts[j]);
                }
                // UnitInfo is built only when the server sent both modules and parts. Otherwise it
                // is left unset.
                if (tmpModules.Count > 0 && tmpParts.Count > 0)
                {
                    tmpInfo.UnitInfo = new DataCarInfo(0, aiCarInfo.elems[i].template_idx, 0, tmpModules.ToArray(), tmpParts.ToArray());
                }
            }
            else//当ai实际数量小于预表中的数量时，配置数据会采用离线人物数据。
            {
                tmpInfo.CarID = currentLevelData.NPC_Model[UnityEngine.Random.Range(0, currentLevelData.NPC_Model.Length)];
                // The exponent counts slots remaining after this one, so later slots get stronger
                // values. With NPC_Count 3 and NPC_Decay 0.1, slot 0 gets 0.81 of NPC_Acceleration
                // and slot 2 gets all of it. AccelerationDecay uses (1 + decay) instead, so
                // earlier slots get more of it.
                tmpInfo.Acceleration = currentLevelData.NPC_Acceleration * Mathf.Pow(1 - currentLevelData.NPC_Decay, (currentLevelData.NPC_Count - 1) - i);
                tmpInfo.AccelerationDecay = currentLevelData.NPC_AccelerationDecay * Mathf.Pow(1 + currentLevelData.NPC_Decay, (currentLevelData.NPC_Count - 1) - i);

                // A third MatchParam_Value entry sets one fixed Hp for every config enemy and
                // replaces the decayed NPC_Hp.
                tmpInfo.Hp = currentLevelData.MatchParam_Value.Length >= 3 ? currentLevelData.MatchParam_Value[2] : (currentLevelData.NPC_Hp * Mathf.Pow(1 - currentLevelData.NPC_Decay, (currentLevelData.NPC_Count - 1) - i));
                tmpInfo.N2OMaxSpeedUp = currentLevelData.NPC_N2OMaxSpeedUp * Mathf.Pow(1 - currentLevelData.NPC_Decay, (currentLevelData.NPC_Count - 1) - i);
                tmpInfo.N2O = currentLevelData.NPC_N2O;
            }

            // Skill levels come from config for every enemy, whether its car came from the server
            // or from config.
            tmpInfo.ControlLevel = currentLevelData.NPC_React;
            tmpInfo.DriveLevel = currentLevelData.NPC_DriveTec;
            tmpInfo.DriftLevel = currentLevelData.NPC_DriftTec;

            tmpInfo.Pos = i + 1;

            levelInfo.mEnemyInfo.Add(tmpInfo);
        }

        levelInfo.rankInfo = m_RankData;

        // The level data goes to the fight system before this screen is hidden and UIMainGame is
        // shown.
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, levelInfo);

        //隐藏、显示界面
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainGame");

        return null;
    }

    /// <summary>
    /// Runs every 0.2 seconds once InitControl has run. It formats carMasterResetTime as
    /// zero-padded hh:mm:ss, so hours 1, minutes 2 and seconds 5 are shown as 01:02:05.
    /// </summary>
    private void RefreshRewardTime()
    {
        uint totalSeconds = m_UserInstance.carMasterResetTime;
        uint hours = TimeUtils.GetHours(totalSeconds);
        uint minutes = TimeUtils.GetMinutes(totalSeconds);
        uint seconds = TimeUtils.GetSeconds(totalSeconds);

        string s = "排行榜奖励在 ";
        if (hours < 10)
        {
            s = s + "0" + hours + ":";
        }
        else
        {
            s = s + hours + ":";
        }

        if (minutes < 10)
        {
            s = s + "0" + minutes + ":";
        }
        else
        {
            s = s + minutes + ":";
        }

        if (seconds < 10)
        {
            s = s + "0" + seconds + " 后发放";
        }
        else
        {
            s = s + seconds + " 后发放";
        }
        m_RewardPerDayTime.text = s;
    }

    /// <summary>
    /// Fills the race name, rules, reward names and entry fee from currentLevelData and starts the
    /// countdown timer. When currentLevelData is null, only a log line is written before its fields
    /// are read.
    /// </summary>
    private void InitControl()
    {
        if (currentLevelData == null)
        {
            LogManager.Log("没有获取到关卡" + m_RacingID + "的数据！");
        }
        //基础控件
        m_RaceNameLabel.text = DataConfigScene.Singleton().GetTargetSceneName(currentLevelData.MapPrefab);
        m_IntroductionLabel.text = currentLevelData.RuleIntro;

        RankDataInfo rankDataInfo = DataConfigRank.Singleton().GetTargetRank(currentLevelData.MainType, currentLevelData.ExType);
        //奖励项
        ItemConfigInfo itemInfo = DataConfigItem.Singleton().getItemConfigInfo(currentLevelData.RewardParam_Type);
        m_TheFirstRewardLabel.text = itemInfo.Name; //首次完成
        // The rank config is expected to hold at least three reward types, one for each daily
        // reward label.
        m_RewardPerDayLabel_1.text = DataConfigItem.Singleton().getItemConfigInfo(rankDataInfo.RewardType[0]).Name;
        m_RewardPerDayLabel_2.text = DataConfigItem.Singleton().getItemConfigInfo(rankDataInfo.RewardType[1]).Name;
        m_RewardPerDayLabel_3.text = DataConfigItem.Singleton().getItemConfigInfo(rankDataInfo.RewardType[2]).Name;

        //参赛费用
        if (times == 0 && currentLevelData.EntryFee_Type[1] == (uint)ItemType.TYPE_GOLD)      //金币
        {
            coinSprite.SetActive(true);
            diamondSprite.SetActive(false);
            currentLevelEntryfee = currentLevelData.EntryFee_Value[1];
            m_AccessValueLabel.text = currentLevelEntryfee.ToString();
        }
        else if (times != 0 && currentLevelData.EntryFee_Type2[0] == (uint)ItemType.TYPE_DIAMOND)  //钻石  
        {
            coinSprite.SetActive(false);
            diamondSprite.SetActive(true);
            // The diamond fee is base times growth to the power times minus 1. With
            // EntryFee_Value2 {10, 2} and times 3, that is 10 * 2^2 = 40. The times != 0 check
            // keeps times - 1 from wrapping below zero.
            currentLevelEntryfee = currentLevelData.EntryFee_Value2[0] * (uint)Math.Pow(currentLevelData.EntryFee_Value2[1], times - 1);
            m_AccessValueLabel.text = currentLevelEntryfee.ToString();
        }
        else
        {
            coinSprite.SetActive(false);
            diamondSprite.SetActive(false);
            LogManager.Log("参赛费用的类型或数据出错！");
        }

        // Cancelling first means calling InitControl again, as OnHandleUpdateInstance does, does
        // not stack a second repeating timer.
        CancelInvoke("RefreshRewardTime");
        InvokeRepeating("RefreshRewardTime", 0, 0.2f);
    }

    /// <summary>
    /// After the base class handles a reset-time event, the stored rank data is re-read for the
    /// current race.
    /// </summary>
    protected override object OnHandleCompletitionResetTime(object pSender)
    {
        base.OnHandleCompletitionResetTime(pSender);
        m_RankData = m_UserInstance.GetRankInfo(m_RacingID, CompetitionType.COMPETITION_OWNER);
        return null;
    }

    protected override object OnHandleRankListInstance(object pSender)
    {
        base.OnHandleRankListInstance(pSender);
        RepFriendCompDataList repFriendCompDataList = pSender as RepFriendCompDataList;

        // Only a finished owner-competition rank list causes the stored rank data to reload and
        // the top entries to be redrawn.
        if (repFriendCompDataList.data_type == CompetitionType.COMPETITION_OWNER
           && repFriendCompDataList.is_finish == 1)
        {
            m_RankData = m_UserInstance.GetRankInfo(m_RacingID, CompetitionType.COMPETITION_OWNER, false);

            if (m_RankData != null)
            {
                ShowRankItem(m_RankData.m_RankDataList);
            }
        }
        return null;
    }

    /// <summary>
    /// Old rows are destroyed back to front so child indices stay valid during removal.
    /// DestroyImmediate takes them out before Reposition lays out the grid. At most the first five
    /// entries are shown. A null entry is skipped but still uses one of the five slots.
    /// </summary>
    void ShowRankItem(List<RankItemInfo> ranks)
    {
        for (int i = uiGrid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.DestroyImmediate(uiGrid.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < 5 && i < ranks.Count; i++)
        {
            if (null == ranks[i])
            {
                continue;
            }
            GameObject newItem = CreateNewItem(m_RangingItemPrefab, (uint)i, uiGrid.transform, new Vector3(0, 0, 0), new Vector3(0, 0, 0));
            newItem.GetComponent<UIPlayerInfo>().ShowRankInfo(ranks[i], currentLevelData);
        }
        uiGrid.Reposition();
    }

    /// <summary>
    /// pSender must be a boxed uint car ID, and null is ignored. If no competition entry matches,
    /// times, m_RacingID and currentLevelData keep their earlier values.
    /// </summary>
    public override void ShowUI(object pSender)
    {
        if (pSender == null)
            return;

        carID = (uint)pSender;
        carMasterData = DataUserManager.Singleton().GetUserInstance().GetTargetCompitionList(CompetitionType.COMPETITION_OWNER, 0);

        if (carMasterData.Count != 0)
        {
            carMaster = carMasterData.Find(p => p.id == carID);
            if (null != carMaster)
            {
                times = carMaster.param_1;
                m_RacingID = carMaster.scene_id;
                currentLevelData = DataConfigLevel.Singleton().GetLevelInfoByID(m_RacingID);
            }
        }
        LogManager.Log("当前关卡ID：" + m_RacingID);
    }

    private void OnClickReturn()
    {
        LogManager.Log("返回");
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIOwnersRacingStartInterface");
    }

    /// <summary>
    /// Checks run in this order: level loaded, at least one stamina point, entry still valid, then
    /// the fee. Missing stamina goes straight to the power purchase request with no dialog.
    /// </summary>
    private object StartGameButtonOnClick(object arg)
    {
        LogManager.Log("开始游戏！");
        SoundManager.Singleton().m_SoundEffect.Play("Button_StartGame", -1.0f);

        if (currentLevelData == null)
            return null;

        if (userManager.GetUserInfo().PhysicalCount < 1)
        {
            GoToBuyPhysical(0, null);
            return null;
        }

        if (!CanEntryGame())
        {
            LogManager.Log("车主赛关卡数据过时！");
            return null;
        }

        LogManager.Log("参赛费用：" + currentLevelEntryfee);
        // The branch tests match those in InitControl, so the fee checked here is the one shown on
        // the screen.
        if (times == 0 && currentLevelData.EntryFee_Type[1] == (uint)ItemType.TYPE_GOLD)      //金币
        {
            if (currentLevelEntryfee > userManager.GetUserInfo().CoinCount)
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(
                    Localization.Get("UITIP_HINT"),
                    Localization.Get("RACE_NOGOLD"),  //您没有金币参加比赛，请到商城买
                    new string[] { Localization.Get("UITIP_SUBMIT") },
                    null,
                    new UITipShowInfo.TipButtonClickCallBack(GoToShop),
                    (int)currentLevelData.EntryFee_Type[0]
                ));
                return null;
            }

            //直接发送。
            ReqTransferScene();
        }
        else if (times != 0 && currentLevelData.EntryFee_Type2[0] == (uint)ItemType.TYPE_DIAMOND)  //钻石  
        {
            if (currentLevelEntryfee > userManager.GetUserInfo().DiamondCount)
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(
                     Localization.Get("UITIP_HINT"),
                     "你没有足够的钻石进入游戏，请到商城购买！",
                    new string[] { Localization.Get("UITIP_SUBMIT") },
                     null,
                     new UITipShowInfo.TipButtonClickCallBack(GoToShop),
                     (int)currentLevelData.EntryFee_Type2[0]
                ));
                return null;
            }
            // Diamonds are only spent after the player confirms. StartGame disables the button
            // itself, because this branch returns before the disable below.
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(
                    Localization.Get("UITIP_HINT"),
                    Localization.Get("RACE_OWNER_GORACINGBYDIA").Replace("{0}", currentLevelEntryfee.ToString()),  //比赛需要{0}钻石，是否参赛？
                    new string[] { Localization.Get("RACE_GORACING") },
                    null,
                    new UITipShowInfo.TipButtonClickCallBack(StartGame),
                    null
            ));
            return null;
        }

        //发送按钮状态
        startButton.SetEnable(false);

        return null;
    }

    /// <summary>
    /// Confirm callback for the diamond dialog; only button index 0 starts the race.
    /// </summary>
    private void StartGame(int index, object vObj)
    {
        if (index == 0)
        {
            LogManager.Log("参赛！");
            //直接发送。
            ReqTransferScene();

            //发送按钮状态
            startButton.SetEnable(false);
        }
    }

    /// <summary>
    /// Called directly with index 0 when stamina runs out, so it always sends ReqBuyPower from that
    /// path.
    /// </summary>
    private void GoToBuyPhysical(int index, object vObj)
    {
        if (index == 0)
        {
            ReqBuyPower();
        }
    }

    /// <summary>
    /// 验证进入的车辆车主赛的是不是已经修改啦
    /// </summary>
    /// <returns></returns>
    private bool CanEntryGame()
    {
        // This local carID hides the field and comes from the level's Unlock_CarsID. The check
        // also reloads the shared carMasterData list.
        uint carID = currentLevelData.Unlock_CarsID;
        carMasterData = m_UserInstance.GetTargetCompitionList(CompetitionType.COMPETITION_OWNER, 0);

        if (carMasterData != null
            && carMasterData.Count != 0)
        {
            // Entry is allowed only while a competition entry still pairs this car with the loaded
            // level's ID.
            if (carMasterData.Exists(p => p.id == carID && p.scene_id == currentLevelData.ID))
                return true;
        }
        return false;
    }

    /// <summary>
    /// After the base class handles scene entry, this asks for as many AI cars as the level has NPC
    /// models. The reply is handled by OnHandleRepAICarInfo.
    /// </summary>
    protected override object OnHandleRepEnterSceneBase(object arg)
    {
        LogManager.Log("更新已玩次数！");
        base.OnHandleRepEnterSceneBase(arg);

        ReqInsAICarInfo ai = new ReqInsAICarInfo();
        ai.car_tmp_id = carID;
        ai.competition_type = CompetitionType.COMPETITION_OWNER;
        ai.amount = (byte)currentLevelData.NPC_Model.Length;
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_INS_CAR_AI_INFO, ai);

        //更新数据
        m_UserInstance.UpdateCompitionTimes(CompetitionType.COMPETITION_OWNER, m_RacingID);

        return null;
    }
}
