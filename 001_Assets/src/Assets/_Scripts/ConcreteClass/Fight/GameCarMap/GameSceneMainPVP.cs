/*
 * Drives a networked PVP race. InitSceneStart loads level data in a coroutine. InitSceneOver tells
 * the server resources are loaded and starts a 35-second timeout. A server RaceStart update
 * finishes level init and cancels the timeout; if it runs out instead, a tip sends the player back
 * to the main scene. A local game over sends a PVP result request and starts an 8-second countdown
 * shown through hint events. The server's RaceOver update is cached, and once the game has also
 * ended locally, UpdateInstanceResult builds the ranking and opens the result UI.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.scene;
using Object = UnityEngine.Object;

public class GameSceneMainPVP : GameSceneMainGame
{
    public uint Server_Scene_Object_ID;

    private bool mIsOtherFinish = false;

    /// <summary>
    /// This is non-null once RaceOver arrives. It gates both the result display and whether a local
    /// game over still sends a request.
    /// </summary>
    private NotifyInstanceInfoUpdate mCacheResult = null;

    /// <summary>
    /// mIsRefreshLoseTimer marks the countdown as started. mLoseTimer holds the seconds left,
    /// counted down in Update.
    /// </summary>
    private bool mIsRefreshLoseTimer = false;
    private float mLoseTimer = 0.0f;

    /// <summary>
    /// A negative value means the load timeout is not running.
    /// </summary>
    private float mLoadedTimer = -1.0f;

    /// <summary>
    /// This starts at -1 so the first countdown second always differs and is sent.
    /// </summary>
    private int CacheLoseTime = -1;

    protected override void Awake()
    {
        // Only the network flag is set. The base Awake is not invoked.
        IsConnectNet = true;
    }

    public override void InitSceneStart(object pSender)
    {
        DataLevelSendInfo mSendInfo = (DataLevelSendInfo)pSender;
        StartCoroutine(OnHandleReceiveLevelData(pSender));

        SoundManager.Singleton().m_SoundBackground.PlaySoundBackground(m_ID);
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_START, this);
    }

    public override void InitSceneOver()
    {
        SceneResLoaded _WebSendStruct = new SceneResLoaded();
        SendEvent(GameEvent.WebEvent.kMSGIDX_SCENE_RES_LOADED, _WebSendStruct);

        // In debug mode the level finishes at once without waiting for RaceStart, and no timeout
        // is started.
        if (GlobalConst.IsDebugPVP)
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, m_MainType);
        }

        if (!GlobalConst.IsDebugPVP)
        {
            mLoadedTimer = 35;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_INSTANCE_UDPATE, OnHandlePVPInfo);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CHANGE_PVP_SCENE, OnHandleRepEnterScene);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_INSTANCE_UDPATE, OnHandlePVPInfo);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CHANGE_PVP_SCENE, OnHandleRepEnterScene);
    }

    protected override object OnHandleGameStop(object pSender)
    {
        return null;
    }

    protected override object OnHandleGameContinue(object pSender)
    {
        return null;
    }

    /// <summary>
    /// A relogin here only hides the loading block.
    /// </summary>
    protected override object OnHandleReLogin(object pSender)
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_BLOCK, -1.0f);
        return null;
    }

    private object OnHandlePVPInfo(object pSender)
    {
        NotifyInstanceInfoUpdate mUpdateInfo = (NotifyInstanceInfoUpdate)pSender;

        // RaceStart completes level init and stops the load timeout.
        if (mUpdateInfo.type == InstanceEventType.InstanceEventType_RaceStart)
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, m_MainType);
            mLoadedTimer = -1.0f;
        }
        else if (mUpdateInfo.type == InstanceEventType.InstanceEventType_RaceOver)
        {
            // The result is cached, and every car in m_GameCarList is ended with false.
            mCacheResult = mUpdateInfo;

            for (int i = 0; i < m_GameCarList.Count; i++)
            {
                m_GameCarList[i].SetGameOver(false);
            }
        }
        else if (mUpdateInfo.type == InstanceEventType.InstanceEventType_RaceQuit)
        {
            for (int i = 0; i < m_GameCarList.Count; i++)
            {
                // The quitting player is matched by user ID. That car must be a GameCarNetWork or
                // the cast throws.
                if (m_GameCarList[i].mUserID == mUpdateInfo.m_combat_player_quit.charid)
                {
                    ((GameCarNetWork)m_GameCarList[i]).SetNetIsBreak(true);
                    break;
                }
            }
        }
        else if (mUpdateInfo.type == InstanceEventType.InstanceEventType_ReadyToOver)
        {
            InitPVPLoseTimer();
        }

        return null;
    }

    public void InitPVPLoseTimer()
    {
        // The first call starts the 8-second countdown. Later calls do not restart it.
        if (mIsRefreshLoseTimer)
        {
            return;
        }
        mLoseTimer = 8.0f;
        mIsRefreshLoseTimer = true;
    }

    private object OnHandlePVPOver(object pSender)
    {
        if (mIsRefreshLoseTimer)
        {
            return null;
        }

        mLoseTimer = 8.0f;
        mIsRefreshLoseTimer = true;

        return null;
    }

    private void UpdateLoseTime()
    {
        if (!mIsRefreshLoseTimer)
        {
            return;
        }

        // Counting stops once below zero. The last value shown is 0, because a value such as 0.3
        // truncates to 0 before the final decrement.
        if (mLoseTimer < 0)
        {
            return;
        }

        ShowTxt((int)mLoseTimer);
        mLoseTimer -= Time.deltaTime;
    }

    private void ShowTxt(int LoseTime)
    {
        // An event is sent only when the whole-second value changes. Counting down from 8.0, that
        // gives one hint each for 8, 7, …, 0.
        if (LoseTime != CacheLoseTime)
        {
            CacheLoseTime = LoseTime;
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_HINT_PVP_LOSE_TIME, CacheLoseTime);
        }
    }

    /// <summary>
    /// This is a linear search by user ID. It returns null when no car matches.
    /// </summary>
    protected GameCarPathNode GetGameCarWithUserID(uint ID)
    {
        for (int i = 0; i < m_GameCarList.Count; i++)
        {
            if (m_GameCarList[i].mUserID == ID)
            {
                return m_GameCarList[i];
            }
        }
        return null;
    }

     protected override bool GetIsReceiveResult()
     {
         return mCacheResult != null;
     }

     protected override void UpdateInstanceResult()
     {
         // This needs both the server result and a local game end. Clearing mIsGameEnd below makes
         // the body run once.
         if (!GetIsReceiveResult() || !mIsGameEnd)
         {
             return;
         }

         mIsGameEnd = false;

         LogManager.Log("UpdateInstanceResult");

         StructResult_Info mResultInfo = new StructResult_Info();

         mResultInfo.m_ID = m_ID;
         mResultInfo.m_MainType = m_MainType;
         mResultInfo.m_SubType = m_SubType;
         mResultInfo.m_LevelIndex = levelIndex;

         mResultInfo.m_GoldCount = mCacheResult.m_combat_over.copper;
         mResultInfo.m_Honor = mCacheResult.m_combat_over.honor;

         mResultInfo.m_PlayerInfo.Name = m_GameCarPlayer.mParameter.m_Info.Name;
         mResultInfo.m_PlayerInfo.m_Number = m_GameCarPlayer.mCurrentRankNumber;
         // The player's time is stored in hundredths of a second, while opponent times below use
         // thousandths (×1000).
         mResultInfo.m_PlayerInfo.m_CostTime = (int)(m_GameCarPlayer.mCurrentMoveTime * 100);

         mResultInfo.m_PlayerInfo.m_CollideTimes = m_GameCarPlayer.mCollideTimes;
         mResultInfo.m_PlayerInfo.m_CurrentNo2Times = m_GameCarPlayer.mCurrentNo2Times;
         mResultInfo.m_PlayerInfo.m_CurrentMaxSpeed = (int)m_GameCarPlayer.mCurrentMaxSpeed;

        

         mResultInfo.rankInfo = rankInfo;

         uint mPvPReward = DataConfigPVPReward.Singleton().GetPVPRewardValue((uint)(m_GameCarList.Count > 2 ? 2 : 1), (uint)m_GameCarPlayer.mParameter.m_Info.Quality);

         int mPlayerRank = 0;

         bool mIsSuccess = false;

         List<GameCarPathNode> mRankShowCarList = new List<GameCarPathNode>();

         // rank_list gives the finishing order. Zero entries are skipped but still use up a place,
         // so [0, 42] gives user 42 rank 2. Ranked cars not found locally add no entry but also
         // use up their place.
         for (int i = 0; i < mCacheResult.m_combat_over.rank_list.Length; i++)
         {
             if (mCacheResult.m_combat_over.rank_list[i] != 0)
             {
                 GameCarPathNode car = GetGameCarWithUserID(mCacheResult.m_combat_over.rank_list[i]);

                 if (car != null)
                 {
                     LogManager.Log(car.name + " " + mCacheResult.m_combat_over.rank_list[i]);

                     StructResult_Car_AI mCarAI = new StructResult_Car_AI();
                     mCarAI.Name = car.mUserName;

                     mCarAI.m_UserId = car.mUserID;
                     mCarAI.m_picId = car.mPictureId;

                     mCarAI.m_Number = i + 1;
                     mCarAI.m_CostTime = (int)(car.mCurrentRealMoveTime * 1000);

                     mResultInfo.m_AIInfo.Add(mCarAI);

                     mRankShowCarList.Add(car);
                 }

                 // Appearing in rank_list counts as finishing, so the player is marked successful
                 // with that rank.
                 if (mCacheResult.m_combat_over.rank_list[i] == m_GameCarPlayer.mUserID)
                 {
                     mPlayerRank = i + 1;
                     mIsSuccess = true;
                 }
             }

         }

         // Each pass adds the first car not yet listed, with a rank one past the last and cost -1.
         // For example, with 3 cars and 1 ranked, two entries follow, ranked 2 and 3. A player
         // found here is marked as not finished.
         for (int j = mResultInfo.m_AIInfo.Count; j < m_GameCarList.Count; j++)
         {
             for (int i = 0; i < m_GameCarList.Count; i++)
             {
                 if (!mRankShowCarList.Contains(m_GameCarList[i]))
                 {
                     StructResult_Car_AI mCarAI = new StructResult_Car_AI();
                     mCarAI.Name = m_GameCarList[i].mUserName;

                     mCarAI.m_UserId = m_GameCarList[i].mUserID;
                     mCarAI.m_Number = j + 1;
                     mCarAI.m_CostTime = -1;
                     mCarAI.m_picId = m_GameCarList[i].mPictureId;
                     mResultInfo.m_AIInfo.Add(mCarAI);

                     mRankShowCarList.Add(m_GameCarList[i]);
                     LogManager.Log(mCarAI.m_Number);

                     if (m_GameCarPlayer.mUserID == m_GameCarList[i].mUserID)
                     {
                         mPlayerRank = j + 1;
                         mIsSuccess = false;
                     }

                     break;
                 }
             }
         }

          try
        {
            // Walking upward from the entry just above the player, any positive time not less than
            // the time below it is set to that time minus 200–2000 ms. This keeps the finishers
            // above the player strictly faster.
            for (int i = mPlayerRank - 1 - 1; i >= 0; i--)
            {
                if (mResultInfo.m_AIInfo[i].m_CostTime > 0 && mResultInfo.m_AIInfo[i + 1].m_CostTime > 0&&
                    mResultInfo.m_AIInfo[i].m_CostTime >=
                    mResultInfo.m_AIInfo[i + 1].m_CostTime)
                {
                    mResultInfo.m_AIInfo[i].m_CostTime = mResultInfo.m_AIInfo[i + 1].m_CostTime - (int)(UnityEngine.Random.Range(0.2f, 2) * 1000);
                }
            }

            // Below the player, each positive time not greater than the one above it becomes that
            // time plus 200–2000 ms.
            for (int i = mPlayerRank; i < mResultInfo.m_AIInfo.Count; i++)
            {
                if (mResultInfo.m_AIInfo[i].m_CostTime > 0 && mResultInfo.m_AIInfo[i].m_CostTime <= mResultInfo.m_AIInfo[i - 1].m_CostTime)
                {
                    mResultInfo.m_AIInfo[i].m_CostTime = mResultInfo.m_AIInfo[i - 1].m_CostTime + (int)(UnityEngine.Random.Range(0.2f, 2) * 1000);
                }
            }
           
        }
        catch (Exception e)
        {
            LogManager.LogError(mPlayerRank + ":Sort PVP Ranking Error:" + e);
        }



         UIResultPVPInfo mPVPInfo = new UIResultPVPInfo();
         mPVPInfo.m_CarPlayerRank = mPlayerRank;
         mPVPInfo.m_IsFinish = mIsSuccess;
         mPVPInfo.resultInfo = mResultInfo;
         mPVPInfo.m_PlayerNum = GetPlayerNum();
         mPVPInfo.carPlayerInfo = m_GameCarPlayer;


         ResultCountInfo mResultCount = new ResultCountInfo();
         mResultCount.m_RaceType = m_MainType;
         mResultCount.m_ResultInfo = mResultInfo;
         mResultCount.m_PVPInfo = mPVPInfo;
         mResultCount.carPlayerInfo = m_GameCarPlayer;

         SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI
             , new ShowUIInfo("UIResultCount", mResultCount));
     }

    protected override void Update()
    {
        base.Update();
        UpdateLoseTime();

        // The timeout is counted with RealTime.deltaTime and only runs while mLoadedTimer is
        // non-negative.
        if (mLoadedTimer < 0)
        {
            return;
        }

        mLoadedTimer -= RealTime.deltaTime;

        if (mLoadedTimer < 0)
        {
            // It is reset to -1 so the timeout tip is shown once. Depth 100 places the tip above
            // other UI.
            mLoadedTimer = -1.0f;
            UITipShowInfo mTipInfo = new UITipShowInfo("提示", "您的连接已超时！",
                new string[] { "确定" }, null, GoToMainScene, null, true, true);
            mTipInfo.m_Depth = 100;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, mTipInfo);
        }
    }

    protected override object OnListenGameOver(object pSender)
    {
        // If the server's race result already arrived, no result request is sent.
        if (mCacheResult != null)
        {
            return null;
        }

        mCacheIsSendResultToServer = true;
        mIsSuccess = ((bool)pSender);

        ReqCalcPvpResult mBetResult = new ReqCalcPvpResult();
        mBetResult.char_idx = m_GameCarPlayer.mUserID;

        // The request only carries the player's ID. Starting the countdown here means a late
        // server result still leaves a visible timer.
        mIsStartCalInstanceTimer = true;

        SendEvent(GameEvent.WebEvent.kMSGIDX_CALC_PVP_RESULT, mBetResult);
        InitPVPLoseTimer();
        return null;
    }

    /// <summary>
    /// This is the timeout tip's button handler. It hides the loading block, shows the main
    /// interface and loads a fixed main level.
    /// </summary>
    private void GoToMainScene(int index, object vObj)
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_BLOCK, -1.0f);

        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");

        DataLevelSendInfo mSendInfo = new DataLevelSendInfo();
        mSendInfo.ID = 1000;
        mSendInfo.MainType = 12;
        mSendInfo.SubType = 0;
        mSendInfo.MapPrefab = "Scene_0_1";
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, mSendInfo);
    }

    private object OnHandleRepEnterScene(object arg)
    {
        return null;
    }

    /// <summary>
    /// The base ready handling is replaced by a single pre-start event.
    /// </summary>
    protected override object OnHandleGameReady(object pSender)
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_PRE_START, null);
        return null;
    }

    /// <summary>
    /// Start points are "PVP_0", "PVP_1", and so on, up to 20 or the first gap. The player shares
    /// the first one, so "PVP_0" must exist.
    /// </summary>
    protected override void InitLevel()
    {
        for (int i = 0; i < 20; i++)
        {
            Transform PathPos = OtherTool.GetChildWithName("PVP_" + i, transform);
            if (PathPos == null)
            {
                break;
            }
            StartAIPosList.Add(PathPos);
        }
        StartPlayerPosList.Add(StartAIPosList[0]);

        for (int i = 0; i < 88888; i++)
        {
            Transform mPos = OtherTool.GetChildWithName("NPCPos_" + i, transform);
            if (mPos == null)
            {
                break;
            }
            StartNPCPosList.Add(mPos);
        }
    }

    protected override void InitMainCharacter(int Pos, int Number, DataLevelCarSendInfo Info, uint LapLimit, float LapTime, bool IsAutoDrive,bool IsSupple, float FixRotateFactor, bool IsOverMove)
    {
        base.InitMainCharacter(Pos, Number, Info, LapLimit, LapTime, IsAutoDrive, IsSupple,FixRotateFactor, IsOverMove);
        // The player's car starts with its throttle disabled, like each enemy car below.
        m_UserCarList[m_UserCarList.Count - 1].SetIsEnableThrottle(false);
    }

    protected override void InitEnemy(int EnemyCount, int Pos, int Number, DataLevelEnemySendInfo Info, uint LapLimit, float LapTime,bool IsCouldOverTake)
    {
        Object _Object = ResourcesManager.Singleton().LoadGameCarObj("AI");
        GameObject _Car = Object.Instantiate(_Object) as GameObject;
        GameCarAI mGameCar = _Car.GetComponent<GameCarAI>();
        LogManager.Log(StartAIPosList[Pos]);
        _Car.transform.parent = StartAIPosList[Pos];
        _Car.transform.localPosition = Vector3.zero;
        _Car.transform.localEulerAngles = Vector3.zero;
        _Car.transform.localScale = Vector3.one;
        _Car.transform.parent = transform;
        _Car.gameObject.layer = LayerMask.NameToLayer("Enemy");
        // With UnitInfo present, the car is built from it. Otherwise the acceleration, nitro, HP
        // and nitro capacity are taken straight from Info and applied by InitParameter.
        if (Info.UnitInfo != null)
        {
            mGameCar.InitCar(m_GameCarPlayer, Info.CarID, Pos, Info.UserID, Info.UserName, Number, Info.UnitInfo, LapLimit, LapTime, Info.ActiveNet != 0 ? -1 : 200, IsCouldOverTake,
            Info.ActiveNet, 1.0f);
        }
        else
        {
            mGameCar.InitCar(m_GameCarPlayer, Info.CarID, Pos, Info.UserID, Info.UserName, Number, null, LapLimit, LapTime, Info.ActiveNet != 0 ? -1 : 200, IsCouldOverTake,
            Info.ActiveNet, 1.0f);


            mGameCar.mParameter.mAcceleration = Info.Acceleration;
            mGameCar.mParameter.mAccelerationFactor = Info.AccelerationDecay;
            mGameCar.mParameter.mNo2SpeedUp = Info.N2OAccelerationUp;
            mGameCar.mParameter.mNo2MaxSpeedUp = Info.N2OMaxSpeedUp;
            mGameCar.mParameter.mMaxHP = Info.Hp;
            mGameCar.mParameter.mNo2MaxValue = Info.N2O;
            mGameCar.mParameter.InitParameter();
        }

            mGameCar.SetPictureID(Info.PictureId);

        mGameCar.SetControlLevel(Info.ControlLevel);
        mGameCar.SetDriverLevel(Info.DriveLevel);
        mGameCar.SetDriftLevel(Info.DriftLevel);
        mGameCar.SetNo2MaxSpeedLevel_2(Info.No2Level_2);
        mGameCar.SetNo2MaxSpeedLevel_3(Info.No2Level_3);
        mGameCar.SetControlByID(Info.ControlID);
        mGameCar.SetIsEnableThrottle(false);
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_ENEMY, mGameCar);
        _Car.name = "AI_" + Pos;

        m_GameCarList.Add(mGameCar);
        m_AllGameCarList.Add(mGameCar);
    }

    protected override void InitNPC(int Pos, uint CarID)
    {
        // NPCs are spawned only when the path manager exists and has at least one road path.
        if (GameSceneCenterPathManager.Singleton() == null || GameSceneCenterPathManager.Singleton().GetRoadPath().Count <= 0)
        {
            return;
        }
        GameStartNPCPos StartPos = StartNPCPosList[Pos].GetComponent<GameStartNPCPos>();
        // An empty type list matches any main type. Otherwise m_MainType must appear in it. The
        // sub type is checked the same way, and both must match.
        bool IsExecuteByChanged = StartPos.m_MainType.Length > 0 ? false : true;
        for (int i = 0; i < StartPos.m_MainType.Length; i++)
        {
            if (m_MainType == (uint)(int)StartPos.m_MainType[i])
            {
                IsExecuteByChanged = true;
                break;
            }
        }

        bool IsExecuteByChangedSub = StartPos.m_SubType.Length > 0 ? false : true;
        for (int i = 0; i < StartPos.m_SubType.Length; i++)
        {
            if (m_SubType == (uint)(int)StartPos.m_SubType[i])
            {
                IsExecuteByChangedSub = true;
                break;
            }
        }

        if (!IsExecuteByChanged||!IsExecuteByChangedSub)
        {
            return;
        }

        List<StructNPCInitPos> IniPos = StartPos.GetInitStartPos();

        // One NPC car is spawned for each init position of this start point. Each is placed at its
        // InitPos under the start point's parent, then added to m_AllGameCarList.
        for (int i = 0; i < IniPos.Count; i++)
        {
            Object _Object = ResourcesManager.Singleton().LoadGameCarObj("NPC");
            GameObject _Car = Object.Instantiate(_Object) as GameObject;
            GameCarNPC mGameCar = _Car.GetComponent<GameCarNPC>();
            StartNPCPosList[Pos].gameObject.layer = LayerMask.NameToLayer("Npc");
            OtherTool.FixTransformParent(StartNPCPosList[Pos], mGameCar.transform);
            mGameCar.transform.parent = StartNPCPosList[Pos].parent;
            mGameCar.transform.position = IniPos[i].InitPos;
            mGameCar.InitCar(m_GameCarPlayer, IniPos[i].CenterPath,
                StartPos.IsRevertPath, m_GameCarPlayer.transform, 0, CarID, null, 9999, 9999, true);

            mGameCar.SetControlLevel(8);
            mGameCar.SetControlLevel(8);
            mGameCar.SetControlLevel(8);
            mGameCar.name = "NPC_" + Pos;

            m_AllGameCarList.Add(mGameCar);

            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_NPC, mGameCar);
        }
    }

    /// <summary>
    /// The count is the size of m_GameCarList. It also sets the reward tier and the fill-in loop
    /// bounds in UpdateInstanceResult.
    /// </summary>
    public uint GetPlayerNum()
    {
        return (uint)m_GameCarList.Count;
    }
}
