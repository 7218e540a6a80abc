/*
 * Runs one race scene from level load to result screen. InitSceneStart starts a coroutine that
 * reads the level payload, collects start markers, spawns player, AI and NPC cars, unfreezes them
 * and announces day or night. During play, Update refreshes two rankings every 0.2 s, drives a
 * three-step resume countdown in unscaled time, and watches for the server's instance result. On
 * game over the player's stats go out in a request; once the first reply and the pre-end event
 * have both arrived, a result payload for the current competition type is sent to the UI.
 * m_GameCarList (main player car plus AI) and m_AllGameCarList (also NPCs) share car objects and
 * must be changed together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using zenvodor.protocol;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.scene;

public class GameSceneMainGame : GameSceneBase
{
    #region 公共变量

    /// <summary>
    /// 起始结束标记位置
    /// </summary>
    public List<Transform> StartPlayerPosList = new List<Transform>();
    //玩家初始位置
    public List<Transform> StartAIPosList = new List<Transform>();
    //AI初始位置
    public List<Transform> StartNPCPosList = new List<Transform>();          //NPC初始位置
    /// <summary>
    /// 玩家车实例，支持四个玩家，第一个玩家为主车
    /// </summary>
    [HideInInspector]
    public GameCarPlayer m_GameCarPlayer;
    /// <summary>
    /// 玩家实例车队列
    /// </summary>
    [HideInInspector]
    public List<GameCarPlayer> m_UserCarList = new List<GameCarPlayer>();
    /// <summary>
    /// !!!引用列表，请在从列表中清除载具是将其引用一并清除!!!
    /// 游戏内物品队列
    /// </summary>
    [HideInInspector]
    public List<GameCarPathNode> m_GameCarList = new List<GameCarPathNode>();
    /// <summary>
    /// Superset of m_GameCarList that also holds NPCs. It is sorted by distance only, and its order
    /// fills mCurrentLapRankNumber.
    /// </summary>
    [HideInInspector]
    public List<GameCarPathNode> m_AllGameCarList = new List<GameCarPathNode>();
    /// <summary>
    /// Copied from the level payload. It is reported in the result info and in the GoldenTeam
    /// competition update.
    /// </summary>
    [HideInInspector]
    public int levelIndex;

    /// <summary>
    /// 关卡排名信息
    /// </summary>
    [HideInInspector]
    public LevelRankInfo rankInfo = new LevelRankInfo();
    #endregion

    #region 成员
    //盖样板车有关，样板车将倒数3个文字,3秒种后游戏开始
    private int mPreContinueTimer = 3;
    /// <summary>
    /// True while the resume countdown runs. It is cleared by the cancel event, by the continue
    /// event, or when the count passes zero.
    /// </summary>
    private bool mIsPreContiner = false;
    /// <summary>
    /// Real time of the last countdown tick. It uses realtimeSinceStartup because timeScale is 0
    /// while paused, which stops deltaTime.
    /// </summary>
    private float mPreContinueTime = 0.0f;
    //结束
    protected bool mIsGameEnd = false;
    //最终结果
    protected RepInstanceResult gu = null;
    /// <summary>
    /// Set once a result request has been sent. OnHandleReLogin uses it to resend when no reply has
    /// arrived.
    /// </summary>
    protected bool mCacheIsSendResultToServer = false;
    /// <summary>
    /// Game over argument kept so a re-login can resend the same request.
    /// </summary>
    protected bool mIsSuccess = false;
    //是否开始计算超时时间
    protected bool mIsStartCalInstanceTimer = false;
    //计算实例结果超时时间(20s)
    protected float mCalInstanceTimer = 0;

    //是否刷新排名，主要用于有样板车的游戏
    protected bool mIsRefreshRank = false;
    //刷新排名时间
    private float m_MarkTime = 0.0f;
    //Car 队列排序器
    private GameCarSortor m_GameCarSortor = new GameCarSortor();
    /// <summary>
    /// Sorter for m_AllGameCarList; m_GameCarSortor orders m_GameCarList.
    /// </summary>
    private GameCarSortorBaseOnlyDistance m_GameCarSortorBaseOnlyDistance = new GameCarSortorBaseOnlyDistance();


    //目标分数
    private float mTargetScore = 0;
    //用于临时结算的目标分数Index
    private int mTargetScoreIndex = 0;
    /// <summary>
    /// -1 means no threshold is set, and SetCurrentFinishScoreIndex ignores it. Values 0, 1 and 2
    /// select move distance, N2 times and drift distance.
    /// </summary>
    private int mCurrentTimeScoreType = -1;
    /// <summary>
    /// Reported as buy_finish_count. It stays 0 until a threshold set by SetTimeScore is beaten.
    /// </summary>
    private int mCurrentScoreIndex = 0;
    #endregion

    #region 系统回调函数
    /// <summary>
    /// Each handler registered here is unregistered with the same method in OnDisable, so enabling
    /// and disabling stay symmetric.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        //核心游戏事件
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP, new RegistFunction(OnHandleGameStop));
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_PRE_CONTINUE, new RegistFunction(OnHandleGamePreContinue));
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP_PRE_CONTINUE, new RegistFunction(OnHandleStopGamePreContinue));
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, new RegistFunction(OnHandleGameContinue));
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_PRE_END, new RegistFunction(OnHandleSendGamePreEnd));
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_INSTANCE_RESULT, new RegistFunction(OnHandleReceiveInstanceResult));
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_LAP_CHANGE, new RegistFunction(OnHandleCarLapChange));
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_READY, new RegistFunction(OnHandleGameReady));

        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, new RegistFunction(OnListenStartUI));
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, new RegistFunction(OnListenGameOver));
        RegistListen(GameEvent.WebEvent.EVENT_WEB_RELOGIN_FINISH, new RegistFunction(OnHandleReLogin));
        // Indexes the first UI camera with no check, so at least one must exist when the scene is
        // enabled.
        UICamera.list[0].allowMultiTouch = true;
    }

    /// <summary>
    /// Mirrors OnEnable so no handler outlives the scene.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        //核心游戏事件
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP, new RegistFunction(OnHandleGameStop));
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_PRE_CONTINUE, new RegistFunction(OnHandleGamePreContinue));
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP_PRE_CONTINUE, new RegistFunction(OnHandleStopGamePreContinue));
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, new RegistFunction(OnHandleGameContinue));
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_PRE_END, new RegistFunction(OnHandleSendGamePreEnd));
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_INSTANCE_RESULT, new RegistFunction(OnHandleReceiveInstanceResult));
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_LAP_CHANGE, new RegistFunction(OnHandleCarLapChange));
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_READY, new RegistFunction(OnHandleGameReady));

        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, new RegistFunction(OnListenStartUI));
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, new RegistFunction(OnListenGameOver));
        UnRegistListen(GameEvent.WebEvent.EVENT_WEB_RELOGIN_FINISH, new RegistFunction(OnHandleReLogin));
        // Guarded so disabling does not throw when no UI camera is left.
        if (UICamera.list.size > 0 && UICamera.list[0] != null)
        {
            UICamera.list[0].allowMultiTouch = false;
        }
    }
    #endregion

    /// <summary>
    /// Turns the ready event into the game start event.
    /// </summary>
    protected virtual object OnHandleGameReady(object pSender)
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START);
        return null;
    }

    /// <summary>
    /// Enables the periodic rank refresh in Update; OnListenGameOver turns it off again.
    /// </summary>
    protected virtual object OnListenStartUI(object pSender)
    {
        mIsRefreshRank = true;
        return null;
    }
    #region 核心游戏事件响应
    /// <summary>
    /// 暂停游戏
    /// </summary>
    /// <param name="pSender">参数</param>
    protected virtual object OnHandleGameStop(object pSender)
    {
        // Freezing timeScale stops every deltaTime-based step, including the result timeout below.
        // The resume countdown keeps running because it reads real time.
        Time.timeScale = 0.0f;
        return null;
    }

    /// <summary>
    /// 取消游戏预备回调
    /// </summary>
    /// <param name="pSender">参数</param>
    /// <returns></returns>
    private object OnHandleStopGamePreContinue(object pSender)
    {
        // Stops the countdown only; timeScale stays 0, so the game remains paused.
        mIsPreContiner = false;
        return null;
    }

    /// <summary>
    /// 游戏预备回调
    /// </summary>
    /// <param name="pSender">参数</param>
    /// <returns></returns>
    private object OnHandleGamePreContinue(object pSender)
    {
        // Stamping one second in the past makes the next Update tick at once. Trace: ticks show
        // hints 2, 1 and 0 a second apart, and the fourth tick reaches -1 and sends continue,
        // about 3 s after the start.
        mPreContinueTimer = 3;
        mPreContinueTime = Time.realtimeSinceStartup - 1.0f;
        mIsPreContiner = true;
        return null;
    }

    /// <summary>
    /// 游戏预备定时器
    /// </summary>
    private void UpdatePreContinueTimer()
    {
        // Decrements before stamping the time, so each later tick lands about one real second
        // after the previous one.
        mPreContinueTimer--;
        mPreContinueTime = Time.realtimeSinceStartup;
        // The test is against -1 rather than 0 so that 0 is still shown as a hint before play
        // resumes.
        if (mPreContinueTimer <= -1)
        {
            mIsPreContiner = false;
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE);
        }
        else
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_HINT_STOP_LOSE_TIME, mPreContinueTimer);
        }
    }

    /// <summary>
    /// 继续游戏
    /// </summary>
    /// <param name="pSender">参数</param>
    protected virtual object OnHandleGameContinue(object pSender)
    {
        // Also clears the countdown flag, for when continue arrives from somewhere other than the
        // countdown.
        LogManager.Log("Continue");
        Time.timeScale = 1.0f;
        mIsPreContiner = false;
        return null;
    }
    #endregion
    #region 场景流程中的响应

    /// <summary>
    /// 当场景被显示开始加载时回调
    /// </summary>
    /// <param name="pSender"></param>
    public override void InitSceneStart(object pSender)
    {
        // The coroutine runs synchronously up to its first yield, so level markers, camera, player
        // cars, environment and AI are built before base.InitSceneStart runs. NPC spawning and the
        // rest continue on later frames and end in InitSceneOver.
        StartCoroutine(OnHandleReceiveLevelData(pSender));
        base.InitSceneStart(pSender);
    }

    /// <summary>
    /// 当场景加载完毕时回调
    /// </summary>
    public override void InitSceneOver()
    {
        base.InitSceneOver();
    }
    #endregion

    /// <summary>
    /// Shows only Target among the user cars. In each shared list it removes the first entry whose
    /// exact type is GameCarPlayer, so subclasses are not matched, and then appends Target.
    /// Position in the lists does not matter, because the next rank refresh re-sorts them.
    /// </summary>
    public void SetMainPlayetCar(GameCarPlayer Target)
    {
        for (int i = 0; i < m_UserCarList.Count; ++i)
        {
            if (Target == m_UserCarList[i])
            {
                m_UserCarList[i].gameObject.SetActive(true);
            }
            else
            {
                m_UserCarList[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < m_GameCarList.Count; ++i)
        {
            if (m_GameCarList[i].GetType() == typeof(GameCarPlayer))
            {
                m_GameCarList.RemoveAt(i);
                break;
            }
        }
        for (int i = 0; i < m_AllGameCarList.Count; ++i)
        {
            if (m_AllGameCarList[i].GetType() == typeof(GameCarPlayer))
            {
                m_AllGameCarList.RemoveAt(i);
                break;
            }
        }

        m_GameCarList.Add(Target);
        m_AllGameCarList.Add(Target);

        m_GameCarPlayer = Target;
    }

    /// <summary>
    /// 以协程的方式实例化关卡
    /// </summary>
    protected IEnumerator OnHandleReceiveLevelData(object pSender)
    {
        // The payload must be a DataLevelSendInfo or the cast throws.
        DataLevelSendInfo tmpInfo = (DataLevelSendInfo)pSender;
        rankInfo = tmpInfo.rankInfo;
        levelIndex = tmpInfo.levelIndex;
        //初始化关卡
        InitLevel();
        //初始化镜头
        InitMainCamera();
        //实例化我方车辆
        for (int i = 0; i < tmpInfo.mMainCharacterInfo.Count; ++i)
        {
            // A second main car with the same Pos gets Pos + i as its slot. Number counts from the
            // back: with 3 enemies and Pos 1, Number is 3 + 1 - 1 = 3.
            InitMainCharacter(tmpInfo.mMainCharacterInfo[i].Pos + i, tmpInfo.mEnemyInfo.Count + 1 - tmpInfo.mMainCharacterInfo[i].Pos,
                tmpInfo.mMainCharacterInfo[i], tmpInfo.LimitLap,
                tmpInfo.LimitTime, tmpInfo.IsAutoDrive, tmpInfo.IsSupple,
                tmpInfo.FixRotateCarFactor, true);
        }
        // Requires at least one user car to have been created above.
        SetMainPlayetCar(m_UserCarList[0]);

        m_ID = tmpInfo.ID;
        m_Level = tmpInfo.level;
        // The payload distance is truncated to int.
        m_maxDistance = (int)tmpInfo.maxDistance;

        // The environment may be missing; each use below checks for null.
        GameSceneEnvironment tmpEnvironment = GameSceneManager.Singleton().mCurrentLevel.GetComponent<GameSceneEnvironment>();
        //初始化雨滴
        if (tmpEnvironment != null && tmpEnvironment.RainLevel > 0)
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INTI_RAIN, tmpEnvironment.RainLevel);
        }
        //初始化雪
        if (tmpEnvironment != null && tmpEnvironment.SnowLevel > 0)
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INTI_SNOW, tmpEnvironment.SnowLevel);
        }
        //实例化对方车辆
        for (int i = 0; i < tmpInfo.mEnemyInfo.Count; ++i)
        {
            // Checked on every pass; when AI is off, the loop runs without spawning anything.
            if (tmpInfo.IsActiveAI)
            {
                // Same counting as the player: with 3 enemies, Pos 1 gets Number 3 and Pos 3 gets
                // Number 1.
                InitEnemy(tmpInfo.mEnemyInfo.Count, tmpInfo.mEnemyInfo[i].Pos,
                    tmpInfo.mEnemyInfo.Count + 1 - tmpInfo.mEnemyInfo[i].Pos,
                    tmpInfo.mEnemyInfo[i],
                    tmpInfo.LimitLap, tmpInfo.LimitTime, tmpInfo.IsCouldOverTake);
            }
        }
        //实例化NPC车辆
        int tmpCount = DataConfigCar.Singleton().GetCarCountWithMainType((byte)CarSelectionType.ENEMY);
        // No NPC is spawned unless the car config holds at least one car of the ENEMY main type.
        if (tmpCount > 0)
        {
            for (int i = 0; i < StartNPCPosList.Count; ++i)
            {
                // Yields at markers 0, 15, 30 and so on, spreading NPC instantiation over several
                // frames.
                if (i % 15 == 0)
                {
                    yield return new WaitForSeconds(0.05f);
                }
                if (tmpInfo.IsActiveNPC)
                {
                    // Picks a random car id from the main car's AI_Attribute array; the int
                    // overload of Random.Range excludes its upper bound.
                    InitNPC(i, DataConfigCar.Singleton().getCarConfigInfo(m_GameCarPlayer.mParameter.m_Info.TypeId).AI_Attribute[Random.Range(0, DataConfigCar.Singleton().getCarConfigInfo(m_GameCarPlayer.mParameter.m_Info.TypeId).AI_Attribute.Length)]);
                }
            }
        }
        // Markers are destroyed whether or not NPCs were spawned. Spawned NPCs were reparented to
        // the marker's parent, so they survive.
        for (int i = 0; i < StartNPCPosList.Count; ++i)
        {
            Destroy(StartNPCPosList[i].gameObject);
        }
        //销毁NPC定义对象池
        StartNPCPosList.Clear();

        // One more short wait before any car is released.
        yield return new WaitForSeconds(0.05f);
        // Player cars sit in several of these lists, so SetIsStop(false) can reach the same car
        // more than once.
        for (int i = 0; i < m_UserCarList.Count; ++i)
        {
            m_UserCarList[i].SetIsStop(false);
        }
        for (int i = 0; i < m_GameCarList.Count; ++i)
        {
            m_GameCarList[i].SetIsStop(false);
        }
        for (int i = 0; i < m_AllGameCarList.Count; ++i)
        {
            m_AllGameCarList[i].SetIsStop(false);
        }
        // Sent only after every car is released, so listeners see the final main car.
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_MAINCHARACTER, m_GameCarPlayer);

        //初始化场景整体显示
        if (tmpEnvironment != null && tmpEnvironment.IsNight)
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_DARK);
        }
        else
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_DAY);
        }
        // Called last, so scene-over logic runs on a fully built scene.
        InitSceneOver();
    }

    /// <summary>
    /// 初始化关卡
    /// </summary>
    protected virtual void InitLevel()
    {
        // Collects at most 20 start markers and stops at the first missing index.
        for (int i = 0; i < 20; ++i)
        {
            Transform mTarget = OtherTool.GetChildWithName("StartPos_" + i, transform);
            if (mTarget == null) break;
            StartAIPosList.Add(mTarget);
        }

        // Requires StartPos_0. The player's default slot is the same marker as AI slot 0.
        StartPlayerPosList.Add(StartAIPosList[0]);

        // Collects NPC markers until the first missing index.
        for (int i = 0; i < 88888; ++i)
        {
            Transform mTarget = OtherTool.GetChildWithName("NPCPos_" + i, transform);
            if (mTarget == null) break;
            StartNPCPosList.Add(mTarget);
        }
    }

    /// <summary>
    /// Example: with one player marker, index 2 returns marker 0.
    /// </summary>
    protected Transform GetPlayerPosWithIndex(int IndexID)
    {
        if (IndexID >= StartPlayerPosList.Count)
        {
            return StartPlayerPosList[0];
        }
        return StartPlayerPosList[IndexID];
    }
    /// <summary>
    /// 初始化主角车辆
    /// </summary>
    /// <param name="Pos">车辆位置</param>
    /// <param name="Number">车辆排名</param>
    /// <param name="Info">技师数据</param>
    protected virtual void InitMainCharacter(int Pos, int Number, DataLevelCarSendInfo Info, uint LapLimit, float LapTime, bool IsAutoDrive, bool IsSupple, float FixRotateFactor, bool IsOverMove)
    {
        // The GreenHand scene subclass loads a different car prefab.
        GameCarPlayer tmpCarPlayer = ((GameObject)GameObject.Instantiate(ResourcesManager.Singleton().
            LoadGameCarObj(this is GameSceneGreenHand_0 ? "CarGreenHand" : "Car", true))).GetComponent<GameCarPlayer>();

        // Returns without adding anything to m_UserCarList.
        if (tmpCarPlayer == null || Info == null)
        {
            return;
        }
        // A local car (ActiveNet 0) uses the player slot list with fallback; any other car uses
        // StartAIPosList[Pos] with no bound check. Zeroing local values under the marker and then
        // setting parent, which keeps world pose, leaves the car at the marker's world position
        // and rotation.
        tmpCarPlayer.transform.parent = (Info.ActiveNet == 0 ? GetPlayerPosWithIndex(Pos) : StartAIPosList[Pos]);
        tmpCarPlayer.transform.localPosition = Vector3.zero;
        tmpCarPlayer.transform.localEulerAngles = Vector3.zero;
        tmpCarPlayer.transform.localScale = Vector3.one;
        tmpCarPlayer.transform.parent = this.transform;
        tmpCarPlayer.name = "Car_" + Pos;

        // The value passed after IsAutoDrive is 200 for a local car and -1 otherwise.
        tmpCarPlayer.InitCar(Info.CarID, Pos, Info.UserID, Number, Info.UnitInfo, Info.ModelID,
            LapLimit, LapTime, true, IsAutoDrive, (Info.ActiveNet == 0 ? 200 : -1), IsSupple, Info.ActiveNet, IsOverMove);
        tmpCarPlayer.SetControlLevel(Info.ControlLevel);
        tmpCarPlayer.SetDriverLevel(Info.DriveLevel);
        tmpCarPlayer.SetDriftLevel(Info.DriftLevel);
        tmpCarPlayer.SetNo2MaxSpeedLevel_2(Info.No2Level_2);
        tmpCarPlayer.SetNo2MaxSpeedLevel_3(Info.No2Level_3);
        tmpCarPlayer.mRotateFixFactor = FixRotateFactor;
        m_UserCarList.Add(tmpCarPlayer);
    }

    /// <summary>
    /// 初始化敌方车辆
    /// </summary>
    /// <param name="Pos">车辆位置</param>
    /// <param name="Number">车辆排名</param>
    /// <param name="Info">技师数据</param>
    protected virtual void InitEnemy(int EnemyCount, int Pos, int Number, DataLevelEnemySendInfo Info, uint LapLimit, float LapTime, bool IsCouldOverTake)
    {
        // The AI car is placed the same way as the player: snapped to its marker, then moved under
        // the scene with its world pose kept.
        GameCarAI tmpCarAI = ((GameObject)GameObject.Instantiate(ResourcesManager.Singleton().LoadGameCarObj("AI", true))).GetComponent<GameCarAI>();
        tmpCarAI.transform.parent = StartAIPosList[Pos];
        tmpCarAI.transform.localPosition = Vector3.zero;
        tmpCarAI.transform.localEulerAngles = Vector3.zero;
        tmpCarAI.transform.localScale = Vector3.one;
        tmpCarAI.transform.parent = this.transform;

        tmpCarAI.gameObject.layer = LayerMask.NameToLayer("Enemy");
        // With unit info, or for a networked car, InitCar sets the stats. Otherwise the level's
        // raw numbers are written over mParameter after InitCar, and InitParameter must run last
        // so they take effect.
        if (Info.UnitInfo != null || Info.ActiveNet != 0)
        {
            tmpCarAI.InitCar(m_GameCarPlayer, Info.CarID, Pos, Info.UserID, Info.UserName, Number, Info.UnitInfo, LapLimit, LapTime, (Info.ActiveNet == 0 ? 200 : -1), IsCouldOverTake, Info.ActiveNet, 1);
        }
        else
        {
            tmpCarAI.InitCar(m_GameCarPlayer, Info.CarID, Pos, Info.UserID, Info.UserName, Number, null, LapLimit, LapTime, (Info.ActiveNet == 0 ? 200 : -1), IsCouldOverTake, Info.ActiveNet, 1);
            tmpCarAI.mParameter.mAcceleration = Info.Acceleration;
            tmpCarAI.mParameter.mAccelerationFactor = Info.AccelerationDecay;
            tmpCarAI.mParameter.mNo2SpeedUp = Info.N2OAccelerationUp;
            tmpCarAI.mParameter.mNo2MaxSpeedUp = Info.N2OMaxSpeedUp;
            tmpCarAI.mParameter.mNo2MaxValue = Info.N2O;
            tmpCarAI.mParameter.InitParameter();
        }
        tmpCarAI.SetControlLevel(Info.ControlLevel);
        tmpCarAI.SetDriverLevel(Info.DriveLevel);
        tmpCarAI.SetDriftLevel(Info.DriftLevel);
        tmpCarAI.SetNo2MaxSpeedLevel_2(Info.No2Level_2);
        tmpCarAI.SetNo2MaxSpeedLevel_3(Info.No2Level_3);

        // Random extra speed runs only in AI mode 1.
        if (Info.AI_Mode == 1)
        {
            tmpCarAI.SetIsStartRandomExterSpeed(true, Info.PropertyFactorTime, Info.PropertyFactorMin, Info.PropertyFactorMax);
        }
        tmpCarAI.SetOverTakeInfo(Info.OverTakeTimeProbability, Info.OverTakeMin, Info.OverTakeMax, Info.MinNo2Time, Info.MaxNo2Time,
            Info.MinWaitTime, Info.MaxWaitTime, Info.OverTakeProbability, Info.OverTakeSpaceTime);
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_ENEMY, tmpCarAI);
        tmpCarAI.name = "AI_" + Pos;
        // Added to both lists so the AI takes part in both rankings and in the result AI list.
        m_GameCarList.Add(tmpCarAI);
        m_AllGameCarList.Add(tmpCarAI);
    }

    /// <summary>
    /// 初始化NPC
    /// </summary>
    /// <param name="Pos">车辆初始位置</param>
    protected virtual void InitNPC(int Pos, uint CarID)
    {
        // NPCs need the path manager with at least one road.
        if (GameSceneCenterPathManager.Singleton() == null || GameSceneCenterPathManager.Singleton().GetRoadPath().Count <= 0)
        {
            return;
        }
        GameStartNPCPos mStartNPCPos = StartNPCPosList[Pos].GetComponent<GameStartNPCPos>();
        //读取层级是否在车辆层级里面
        bool tmpIsMainCarType = false;
        // An empty main type list accepts every scene. Otherwise the scene's m_MainType must equal
        // one entry, for example entries {2, 5} with main type 5.
        if (mStartNPCPos.m_MainType.Length <= 0)
        {
            tmpIsMainCarType = true;
        }
        for (int i = 0; i < mStartNPCPos.m_MainType.Length; ++i)
        {
            if (m_MainType == ((int)mStartNPCPos.m_MainType[i]))
            {
                tmpIsMainCarType = true;
                break;
            }
        }
        //读取子层级是否在车辆层级里面
        bool tmpIsSubCarType = false;
        // Same rule for the sub type.
        if (mStartNPCPos.m_SubType.Length <= 0)
        {
            tmpIsSubCarType = true;
        }
        for (int i = 0; i < mStartNPCPos.m_SubType.Length; ++i)
        {
            if (m_SubType == ((int)mStartNPCPos.m_SubType[i]))
            {
                tmpIsSubCarType = true;
                break;
            }
        }

        // Both filters must pass before any NPC is made.
        if (!tmpIsMainCarType || !tmpIsSubCarType) return;
        // One NPC is spawned per initial position the marker reports.
        List<StructNPCInitPos> tmpInitPos = mStartNPCPos.GetInitStartPos();
        for (int i = 0; i < tmpInitPos.Count; ++i)
        {
            GameCarNPC tmpCarNPC = ((GameObject)GameObject.Instantiate(ResourcesManager.Singleton().LoadGameCarObj("NPC", true))).GetComponent<GameCarNPC>();
            StartNPCPosList[Pos].gameObject.layer = LayerMask.NameToLayer("Npc");
            OtherTool.FixTransformParent(StartNPCPosList[Pos], tmpCarNPC.transform);
            // The NPC goes under the marker's parent, so it survives the marker's later
            // destruction; its world position is then set from the init position.
            tmpCarNPC.transform.parent = StartNPCPosList[Pos].parent;
            tmpCarNPC.transform.position = tmpInitPos[i].InitPos;
            tmpCarNPC.InitCar(m_GameCarPlayer, tmpInitPos[i].CenterPath, mStartNPCPos.IsRevertPath, m_GameCarPlayer.transform, 200, CarID, null, 9999, 9999, true);
            tmpCarNPC.SetControlLevel(8);
            tmpCarNPC.SetControlLevel(8);
            tmpCarNPC.SetControlLevel(8);
            tmpCarNPC.name = "NPC_" + Pos;
            // NPCs go only into m_AllGameCarList, so they have a lap rank but no race rank and are
            // left out of the result AI list.
            m_AllGameCarList.Add(tmpCarNPC);
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_NPC, tmpCarNPC);
        }
    }
    /// <summary>
    /// 玩家切换车辆
    /// </summary>
    private void SwitchMainPlayerCar()
    {
        // If the main car is last, nothing happens. If it is missing, IndexOf gives -1 and the
        // first user car is chosen; with an empty list, -1 >= -1 returns. With 3 user cars, lap
        // changes switch 0→1, then 1→2, and after that do nothing.
        if (m_UserCarList.IndexOf(m_GameCarPlayer) >= m_UserCarList.Count - 1)
        {
            return;
        }
        GameCarPlayer tmpTarget = m_UserCarList[m_UserCarList.IndexOf(m_GameCarPlayer) + 1];
        // Runs while m_GameCarPlayer is still the old car.
        tmpTarget.CopyToTarget(m_GameCarPlayer);
        tmpTarget.gameObject.SetActive(true);
        // Listeners get the new car before SetMainPlayetCar updates m_GameCarPlayer.
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, tmpTarget);
        SetMainPlayetCar(tmpTarget);
        // Applied after the switch so it affects the new main car.
        tmpTarget.SetNo2Level(3, 6.0f);
    }

    private object OnHandleSendGamePreEnd(object pSender)
    {
        // Consumed, together with the server reply, by UpdateInstanceResult.
        mIsGameEnd = true;
        return null;
    }

    protected object OnHandleReceiveInstanceResult(object pSender)
    {
        // Only the first reply is kept; later replies are ignored, and nothing in this class
        // resets gu.
        if (gu == null)
        {
            gu = (RepInstanceResult)pSender;
        }
        return null;
    }

    /// <summary>
    /// 更新实例结果
    /// </summary>
    protected virtual void UpdateInstanceResult()
    {
        // Runs every frame but passes only when both the reply and the pre-end flag are present.
        // Clearing the flag makes the result screen fire once.
        if (!GetIsReceiveResult() || !mIsGameEnd) return;
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_END);
        mIsGameEnd = false;
        StructResult_Info tmpTarget = new StructResult_Info();
        tmpTarget.m_ID = m_ID;
        tmpTarget.m_MainType = m_MainType;
        tmpTarget.m_SubType = m_SubType;
        tmpTarget.m_LevelIndex = levelIndex;
        tmpTarget.m_Level = m_Level;
        tmpTarget.m_MaxDistance = m_maxDistance;
        tmpTarget.m_StarDetail = gu.elems;
        tmpTarget.m_CupCount = gu.cup_amount;
        tmpTarget.m_GoldCount = gu.copper;

        tmpTarget.m_PlayerInfo.Name = m_GameCarPlayer.mParameter.m_Info.Name;
        tmpTarget.m_PlayerInfo.m_Number = m_GameCarPlayer.mCurrentRankNumber;
        // Seconds are scaled by 100 and truncated: 83.456 s becomes 8345.
        tmpTarget.m_PlayerInfo.m_CostTime = (int)(m_GameCarPlayer.mCurrentMoveTime * 100);
        tmpTarget.m_PlayerInfo.m_CollideTimes = m_GameCarPlayer.mCollideTimes;
        tmpTarget.m_PlayerInfo.m_CurrentNo2Times = m_GameCarPlayer.mCurrentNo2Times;
        tmpTarget.m_PlayerInfo.m_CurrentMaxSpeed = (int)m_GameCarPlayer.mCurrentMaxSpeed;

        tmpTarget.rankInfo = rankInfo;
        //添加AI信息
        for (int i = 0; i < m_GameCarList.Count; ++i)
        {
            StructResult_Car_AI aiInfo = new StructResult_Car_AI();
            aiInfo.Name = m_GameCarList[i].mParameter.m_Info.Name;
            aiInfo.m_Number = m_GameCarList[i].mCurrentRankNumber;
            aiInfo.m_CostTime = (int)(m_GameCarList[i].mCurrentMoveTime * 100);
            tmpTarget.m_AIInfo.Add(aiInfo);
        }

        ResultCountInfo tmpResultCountInfo = new ResultCountInfo();
        tmpResultCountInfo.m_RaceType = m_MainType;
        tmpResultCountInfo.m_ResultInfo = tmpTarget;
        tmpResultCountInfo.carPlayerInfo = m_GameCarPlayer;
        // m_MainType is compared as a byte against each type. A type with no case leaves the end
        // event sent but shows no result screen.
        switch (m_MainType)
        {
            // Quicken and Cartel take the same path: update the career stars from the reply, then
            // show the count screen with career info.
            case (byte)CompetitionType.CompetitionType_Quicken:
                DataUserManager.Singleton().GetUserInstance().UpdateCarrerInfo(m_ID, gu.star);

                UIResultCareerInfo tmpRCI = new UIResultCareerInfo();
                tmpRCI.m_CarPlayer = m_GameCarPlayer;
                tmpRCI.resultInfo = tmpTarget;
                // After a rank refresh, index 0 is the first-ranked car; the as cast gives null if
                // it is not a GameCarProps.
                tmpRCI.m_FirstCar = m_GameCarList[0] as GameCarProps;
                tmpRCI.m_RepResult = gu;
                tmpResultCountInfo.m_CareerInfo = tmpRCI;
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultCount", tmpResultCountInfo));
                break;
            case (byte)CompetitionType.CompetitionType_Cartel:
                DataUserManager.Singleton().GetUserInstance().UpdateCarrerInfo(m_ID, gu.star);

                UIResultCareerInfo tmpRCI_1 = new UIResultCareerInfo();
                tmpRCI_1.m_CarPlayer = m_GameCarPlayer;
                tmpRCI_1.resultInfo = tmpTarget;
                tmpRCI_1.m_FirstCar = m_GameCarList[0] as GameCarProps;
                tmpRCI_1.m_RepResult = gu;
                tmpResultCountInfo.m_CareerInfo = tmpRCI_1;
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultCount", tmpResultCountInfo));
                break;
            // GreenHand shows its own screen by name, with no payload.
            case (byte)EGameMainType.GreenHand:
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIGameResult_GreenHand");
                break;
            case (byte)CompetitionType.CompetitionType_Relay:
                UIResultRelayInfo tmpRRI = new UIResultRelayInfo();
                tmpRRI.m_CarPlayerList = m_UserCarList;
                tmpRRI.resultInfo = tmpTarget;
                tmpRRI.carPlayerInfo = m_GameCarPlayer;
                tmpRRI.m_FirstCar = m_GameCarList[0] as GameCarProps;
                tmpRRI.m_RepResult = gu;
                tmpResultCountInfo.m_RelayInfo = tmpRRI;
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultCount", tmpResultCountInfo));
                break;
            case (byte)CompetitionType.CompetitionType_Player:
                GoldenResult_info tmpCHI = new GoldenResult_info();
                tmpCHI.carPlayerInfo = m_GameCarPlayer;
                tmpCHI.resultInfo = tmpTarget;
                tmpCHI.m_FirstCar = m_GameCarList[0] as GameCarProps;
                tmpCHI.m_repResult = gu;
                tmpResultCountInfo.m_CarHostInfo = tmpCHI;
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultCount", tmpResultCountInfo));
                break;
            // This payload carries no server reply, unlike the other count screen cases.
            case (byte)CompetitionType.CompetitionType_PVE:
                UIResultBountyInfo tmpBI = new UIResultBountyInfo();
                tmpBI.carPlayerInfo = m_GameCarPlayer;
                tmpBI.resultInfo = tmpTarget;
                tmpBI.m_FirstCar = m_GameCarList[0] as GameCarProps;
                tmpResultCountInfo.m_BountyInfo = tmpBI;
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultCount", tmpResultCountInfo));
                break;
            case (byte)CompetitionType.CompetitionType_GoldenTeam:
                // Records only the level index for this competition type.
                DataUserManager.Singleton().GetUserInstance().UpdateCompetitionEleInfo((CompetitionType)m_MainType, 0, 0, (uint)levelIndex, 0);
                GoldenResult_info tmpGDI = new GoldenResult_info();
                tmpGDI.carPlayerInfo = m_GameCarPlayer;
                tmpGDI.resultInfo = tmpTarget;
                tmpGDI.m_FirstCar = m_GameCarList[0] as GameCarProps;
                tmpGDI.m_repResult = gu;
                tmpResultCountInfo.m_CarTeamInfo = tmpGDI;
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultCount", tmpResultCountInfo));
                break;
            case (byte)CompetitionType.CompetitionType_Grandprix:
                // Records the id, server score, level and level index.
                DataUserManager.Singleton().GetUserInstance().UpdateCompetitionEleInfo((CompetitionType)m_MainType, m_ID, gu.score, (uint)m_Level, (uint)tmpTarget.m_LevelIndex);

                GoldenResult_info tmpGPI = new GoldenResult_info();
                tmpGPI.carPlayerInfo = m_GameCarPlayer;
                tmpGPI.resultInfo = tmpTarget;
                tmpGPI.m_FirstCar = m_GameCarList[0] as GameCarProps;
                tmpGPI.m_repResult = gu;
                tmpResultCountInfo.m_GrandPrixInfo = tmpGPI;
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultCount", tmpResultCountInfo));
                break;
            case (byte)CompetitionType.CompetitionType_DriftChallenge:
                GoldenResult_info tmpDGI = new GoldenResult_info();
                tmpDGI.carPlayerInfo = m_GameCarPlayer;
                tmpDGI.resultInfo = tmpTarget;
                tmpDGI.m_FirstCar = m_GameCarList[0] as GameCarProps;
                tmpDGI.m_repResult = gu;
                tmpResultCountInfo.m_DriftChallengeInfo = tmpDGI;
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultCount", tmpResultCountInfo));
                break;
            case (byte)CompetitionType.CompetitionType_DistanceChallenge:
                GoldenResult_info tmpDCGI = new GoldenResult_info();
                tmpDCGI.carPlayerInfo = m_GameCarPlayer;
                tmpDCGI.resultInfo = tmpTarget;
                tmpDCGI.m_FirstCar = m_GameCarList[0] as GameCarProps;
                tmpDCGI.m_repResult = gu;
                tmpResultCountInfo.m_DistanceChallengeInfo = tmpDCGI;
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultCount", tmpResultCountInfo));
                break;
            case (byte)CompetitionType.CompetitionType_MadMan:
                GoldenResult_info tmpMMCGI = new GoldenResult_info();
                tmpMMCGI.carPlayerInfo = m_GameCarPlayer;
                tmpMMCGI.resultInfo = tmpTarget;
                tmpMMCGI.m_FirstCar = m_GameCarList[0] as GameCarProps;
                tmpMMCGI.m_repResult = gu;
                tmpResultCountInfo.m_MadManInfo = tmpMMCGI;
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultCount", tmpResultCountInfo));
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 响应圈数改变
    /// </summary>
    /// <param name="arg"></param>
    private object OnHandleCarLapChange(object arg)
    {
        // The distance ranking is refreshed first so lap ranks are current before a relay switch.
        RefreshCarRanckBaseOnlyDistance();
        SwitchMainPlayerCar();
        return null;
    }

    /// <summary>
    /// Linear search of the race ranking; returns null when no car holds that rank. Ranks are only
    /// meaningful after RefreshCarRanck has run.
    /// </summary>
    public GameCarProperty GetCarWithRank(int Rank)
    {
        for (int i = 0; i < m_GameCarList.Count; ++i)
        {
            if (m_GameCarList[i].mCurrentRankNumber == Rank)
            {
                return m_GameCarList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Same search over the lap rank of all cars, including NPCs.
    /// </summary>
    public GameCarProperty GetCarWithAllRank(int Rank)
    {
        for (int i = 0; i < m_AllGameCarList.Count; ++i)
        {
            if (m_AllGameCarList[i].mCurrentLapRankNumber == Rank)
            {
                return m_AllGameCarList[i];
            }
        }
        return null;
    }
    protected virtual object OnHandleReLogin(object pSender)
    {
        // Resends the game over request after a re-login when one was sent and no reply came. It
        // reuses the cached success flag.
        if (gu == null && mCacheIsSendResultToServer == true)
        {
            OnListenGameOver(mIsSuccess);
        }
        return null;
    }

    protected virtual object OnListenGameOver(object pSender)
    {
        // Stops rank refresh so the final ranks stay frozen for the result.
        mIsRefreshRank = false;
        mCacheIsSendResultToServer = true;
        // The argument must be a boxed bool.
        mIsSuccess = (bool)pSender;
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_CALC_INSTANCE_RESULT, GetSendResultStruct());
        return null;
    }

    /// <summary>
    /// Besides building the request, this method sets the guide control flag and starts the 20 s
    /// reply timeout. Calling it has side effects.
    /// </summary>
    protected ReqCalcInstanceResult GetSendResultStruct()
    {
        ReqCalcInstanceResult tmpInfo = new ReqCalcInstanceResult();
        tmpInfo.result.instance_type_idx = m_ID;
        tmpInfo.result.ranking = (byte)m_GameCarPlayer.mCurrentRankNumber;
        // Distances are sent scaled by 100 and time in milliseconds: 12.345 becomes 1234, and
        // 83.456 s becomes 83456. Every field is narrowed by a cast, for example byte or ushort.
        tmpInfo.result.drift_distance = (uint)(m_GameCarPlayer.mCurrentDriftDistance * 100);
        tmpInfo.result.cost_time = (uint)(m_GameCarPlayer.mCurrentMoveTime * 1000);
        tmpInfo.result.destory_car = (byte)m_GameCarPlayer.mCurrentDestroyCar;
        tmpInfo.result.total_distance = (uint)(m_GameCarPlayer.mCurrentMoveDistance * 100);
        tmpInfo.result.perfect_drive = (uint)m_GameCarPlayer.mCurrentPrefectDrive;
        tmpInfo.result.perfect_dirft = (uint)m_GameCarPlayer.mCurrentPerfectDriftTimes;
        tmpInfo.result.trigger_third_N2 = (byte)m_GameCarPlayer.mCurrentNo2Times_3;
        tmpInfo.result.crash_count = (ushort)m_GameCarPlayer.mCollideTimes;
        tmpInfo.result.overtake_count = (ushort)m_GameCarPlayer.mOverTakeCount;
        tmpInfo.result.max_speed = (ushort)m_GameCarPlayer.mCurrentMaxSpeed;
        tmpInfo.result.level_one_N2_times = (ushort)m_GameCarPlayer.mCurrentNo2Times_1;
        tmpInfo.result.level_two_N2_times = (ushort)m_GameCarPlayer.mCurrentNo2Times_2;
        tmpInfo.result.master_drift_times = (byte)m_GameCarPlayer.mCurrentMasterDriftTimes;
        tmpInfo.result.master_drift_distance = (uint)(m_GameCarPlayer.mCurrentMasterDriftDistance * 100);
        tmpInfo.result.perfect_drive_distance = (uint)(m_GameCarPlayer.mCurrentPerfectDriveDistance * 100);
        tmpInfo.result.drift_count = (ushort)m_GameCarPlayer.mCurrentDriftTimes;
        tmpInfo.result.perfect_drift_distance = (uint)(m_GameCarPlayer.mCurrentPerfectDriftDistance * 100);
        tmpInfo.result.buy_finish_count = (byte)GetFinishScoreIndex();
        /*---------------------分按物品类型计算-------------*/
        Dictionary<int, int> tmpPlayerPickDic = m_GameCarPlayer.GetPickItemList();
        List<PickUpAwardParam> mSendPickList = new List<PickUpAwardParam>();
        bool mIsAddMoney = false;
        // Key 3 is sent as gold, with the collected gold added to its count. Key 4 is sent as
        // universal. Any other key is sent as special, with the key as value and the count as
        // expend.
        foreach (int tmpKey in tmpPlayerPickDic.Keys)
        {
            PickUpAwardParam tmpSPCInfo = new PickUpAwardParam();

            if (tmpKey == 3)
            {
                mIsAddMoney = true;
                tmpSPCInfo.award_type = (byte)PickUpType.PickUp_Gold;
                tmpSPCInfo.award_value = (uint)(tmpPlayerPickDic[tmpKey] + m_GameCarPlayer.mCurrentGold);
            }
            else if (tmpKey == 4)
            {
                tmpSPCInfo.award_type = (byte)PickUpType.PickUp_Universal;
                tmpSPCInfo.award_value = (uint)tmpPlayerPickDic[tmpKey];
            }
            else
            {
                tmpSPCInfo.award_type = (byte)PickUpType.PickUp_Special;
                tmpSPCInfo.award_value = (uint)tmpKey;
                tmpSPCInfo.award_expend = (uint)tmpPlayerPickDic[tmpKey];
            }
            // At most 10 entries are sent; the rest are dropped, and which ones depends on
            // dictionary enumeration order.
            if (mSendPickList.Count < 10)
            {
                mSendPickList.Add(tmpSPCInfo);
            }
        }

        // Gold with no key 3 pickup is sent as one universal entry, still within the 10-entry cap.
        if (!mIsAddMoney && m_GameCarPlayer.mCurrentGold > 0)
        {
            PickUpAwardParam tmpMoneyInfo = new PickUpAwardParam();
            tmpMoneyInfo.award_type = (byte)PickUpType.PickUp_Universal;
            tmpMoneyInfo.award_value = (uint)m_GameCarPlayer.mCurrentGold;
            if (mSendPickList.Count < 10)
            {
                mSendPickList.Add(tmpMoneyInfo);
            }
        }
        tmpInfo.result.item_count = (byte)mSendPickList.Count;
        tmpInfo.result.item_list = mSendPickList.ToArray();
        UIGuideManager.Singleton().setGuideUserControlFlag(GlobalValueManager.GetIsEnableOtherControl());
        // Arms the timeout that Update checks while no reply has arrived.
        mIsStartCalInstanceTimer = true;
        return tmpInfo;
    }
    /// <summary>
    /// 刷新小车名次
    /// </summary>
    private void RefreshCarRanck()
    {
        // Sorts and assigns 1-based ranks: with three cars, the sorted order gets 1, 2 and 3.
        if (m_GameCarList.Count > 0)
        {
            m_GameCarList.Sort(m_GameCarSortor);
            for (int i = 0; i < m_GameCarList.Count; ++i)
            {
                GameCarProperty tmpInfo = m_GameCarList[i];
                tmpInfo.mCurrentRankNumber = i + 1;
            }
        }
    }
    /// <summary>
    /// 刷新玩家排名
    /// </summary>
    private void RefreshCarRanckBaseOnlyDistance()
    {
        // Same for all cars, written to the lap rank field by the distance-only sorter.
        if (m_AllGameCarList.Count > 0)
        {
            m_AllGameCarList.Sort(m_GameCarSortorBaseOnlyDistance);
            for (int i = 0; i < m_AllGameCarList.Count; ++i)
            {
                GameCarProperty tmpInfo = m_AllGameCarList[i];
                tmpInfo.mCurrentLapRankNumber = i + 1;
            }
        }
    }
    /// <summary>
    /// Virtual so derived scenes can redefine when a result counts as received;
    /// UpdateInstanceResult, Update and GOTOResult all use it.
    /// </summary>
    protected virtual bool GetIsReceiveResult()
    {
        return gu != null;
    }

    /// <summary>
    /// Order per frame: result check, resume countdown, reply timeout, then rank refresh. The
    /// refresh is skipped whenever it is disabled.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        UpdateInstanceResult();
        // Real time is used so the countdown advances while timeScale is 0.
        if (mIsPreContiner && (Time.realtimeSinceStartup - mPreContinueTime >= 1.0f))
        {
            UpdatePreContinueTimer();
        }
        // Counts scaled time and only while no reply is present. After 20 s it disarms itself and
        // asks the player, and GOTOResult handles the choice.
        if (mIsStartCalInstanceTimer && !GetIsReceiveResult())
        {
            mCalInstanceTimer += Time.deltaTime;
            if (mCalInstanceTimer > 20.0f)
            {
                mIsStartCalInstanceTimer = false;
                mCalInstanceTimer = 0;
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), DataUserManager.Singleton().GetUserInfo().ID + Localization.Get("NET_ERROR_2"),
                    new string[] { "继续等待", "返回登录" }, null, GOTOResult, null, true, true));
            }
        }
        if (!mIsRefreshRank) return;

        m_MarkTime += Time.deltaTime;
        // Refreshes both rankings about five times a second; any time past 0.2 s is dropped when
        // the timer resets.
        if (m_MarkTime > 0.2f)
        {
            RefreshCarRanck();
            RefreshCarRanckBaseOnlyDistance();
            m_MarkTime = 0.0f;
        }
    }

    /// <summary>
    /// Does nothing once a reply exists. Button 0 re-arms the timeout for another 20 s, because the
    /// timer was reset to 0; any other button sends the logout event.
    /// </summary>
    private void GOTOResult(int index, object vObj)
    {
        if (GetIsReceiveResult()) return;
        if (index == 0)
        {
            mIsStartCalInstanceTimer = true;
        }
        else
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT);
        }
    }

    /// <summary>
    /// 设置计时分数
    /// </summary>
    /// <param name="TargetScore"></param>
    public void SetTimeScore(int TargetIndex, int TimeType, float TargetScore)
    {
        // Stores one threshold. A later call replaces it.
        mTargetScoreIndex = TargetIndex;
        mTargetScore = TargetScore;
        mCurrentTimeScoreType = TimeType;
    }

    /// <summary>
    /// Only the threshold type chosen by SetTimeScore is tested, and it must be strictly exceeded.
    /// Example: type 2, target 500 and index 3; drift 510 sets the index to 3, and drift 500 does
    /// not. The index is never reset here.
    /// </summary>
    public void SetCurrentFinishScoreIndex(float TargetMoveDistance, float TargetDriftDistance, float TargetNo2Times)
    {
        switch (mCurrentTimeScoreType)
        {
            case 0://moveDistance
                if (TargetMoveDistance > mTargetScore)
                {
                    mCurrentScoreIndex = mTargetScoreIndex;
                }
                break;
            case 1://No2Times
                if (TargetNo2Times > mTargetScore)
                {
                    mCurrentScoreIndex = mTargetScoreIndex;
                }
                break;
            case 2://driftDistance
                if (TargetDriftDistance > mTargetScore)
                {
                    mCurrentScoreIndex = mTargetScoreIndex;
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 获得当前时间分数
    /// </summary>
    /// <returns></returns>
    public int GetFinishScoreIndex()
    {
        // Read when the result request is built.
        return mCurrentScoreIndex;
    }
}
