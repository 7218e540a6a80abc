/*
 * Drives the player's car in a race: it loads extra mesh pieces, reacts to fight events, steers
 * itself while AI control is on and decides what happens when time runs out. Awake finds child
 * transforms, InitCar sets limits and builds the mesh, and OnEnable hooks events for game start,
 * game over, buy-time results and added No2. FixedUpdate calls UpdateCar each physics step; with
 * AI control on it runs UpdateAI and then UpdateDrive, which reads the angle UpdateAI cached.
 * SetGameOver either ends the run through MakeGameOver or, while buy-time chances remain, opens a
 * time-over UI whose buy result later resumes or ends the run.
 */
using UnityEngine;
using System.Collections;
using static GameEvent;

public class GameCarPlayer : GameCarHint
{
    /// <summary>
    /// 下一个活动开启的距离
    /// </summary>
    public static uint m_NextDistance = 0;

    /// <summary>
    /// 下一个活动 胜利后的奖励
    /// </summary>
    public static uint m_NextReward = 0;
    
    /// <summary>
    /// 已经买了几次次数
    /// </summary>
    [HideInInspector]
    public int mBuySuccessTimeCount = 0;

    /// <summary>
    /// 买了几次
    /// </summary>
	[HideInInspector]
	public int mBuyTimeCount = 2;

    /// <summary>
    /// 自动驾驶，是否开始漂移
    /// </summary>
    bool m_IsAutoDrive;
    /// <summary>
    /// When set, UpdateDrive may fire No2 at random while the car is neither drifting nor braking;
    /// m_IsAutoDrive, set in InitCar, keeps AI control on when the game starts.
    /// </summary>
    bool m_IsAutoNo2;
    /// <summary>
    /// 时间结束后是否结束GameOver
    /// </summary>
    protected bool m_IsOverMove = false;
    /// <summary>
    /// UpdateDrive only brakes into drifts while this is true; it defaults to on.
    /// </summary>
    bool m_IsAutoDrift = true;

	/// <summary>
	/// Stays null when the car has no HPSlider child, so each use checks it first.
	/// </summary>
	UIMainGame_Rank_Component_HP mHPBar;

    [HideInInspector]
    public Transform mLeftUIPos;
    [HideInInspector]
    public Transform mRightUIPos;

    [HideInInspector]
    public GameCameraMainGame   mCameraNo2;

    /// <summary>
    /// UpdateAI writes this and UpdateDrive reads it in the same step, so UpdateAI must run first
    /// or the brake decision uses a stale angle.
    /// </summary>
    float mCacheTargetAngle;

	protected override void Awake ()
	{
		base.Awake ();
		m_CarType = ECarType.Player;
        mLeftUIPos = OtherTool.GetChildWithName("CarUIPos_Left", transform);
        mRightUIPos = OtherTool.GetChildWithName("CarUIPos_Right", transform);
        mCameraNo2 = transform.GetComponentInChildren<GameCameraMainGame>();
        // The HPSlider lookup is done twice: once to test for it, once to fetch the component.
        if (OtherTool.GetChildWithName("HPSlider", transform)!=null)
        {
            mHPBar = OtherTool.GetChildWithName("HPSlider", transform).GetComponent<UIMainGame_Rank_Component_HP>();
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();

		// Each registration here has a matching removal in OnDisable, so a disabled car gets no
		// fight events.
		RegistEvent (FightingEvent.EVENT_FIGHT_BUY_TIME_SUCCESS , OnHandleBuyTimeSuccess);
		RegistEvent (FightingEvent.EVENT_FIGHT_BUY_TIME_FAILED, OnHandleBuyTimeFailed);
		RegistListen (FightingEvent.EVENT_FIGHT_GAME_START, OnListenStartGame);
		RegistListen (FightingEvent.EVENT_FIGHT_GAME_OVER, OnListenGameEnd);

		RegistEvent (FightingEvent.EVENT_FIGHT_ADD_OVERTAKED_NO2, OnHandleAddOverTakedNo2);
    }

    protected override void OnDisable()
    {
        base.OnDisable();

		UnRegistEvent (FightingEvent.EVENT_FIGHT_BUY_TIME_SUCCESS , OnHandleBuyTimeSuccess);
		UnRegistEvent (FightingEvent.EVENT_FIGHT_BUY_TIME_FAILED, OnHandleBuyTimeFailed);
		UnRegistListen (FightingEvent.EVENT_FIGHT_GAME_START, OnListenStartGame);
		UnRegistListen (FightingEvent.EVENT_FIGHT_GAME_OVER, OnListenGameEnd);

		UnRegistEvent (FightingEvent.EVENT_FIGHT_ADD_OVERTAKED_NO2, OnHandleAddOverTakedNo2);
    }

	object OnHandleAddOverTakedNo2(object pSender)
	{
	    // The sender must be a boxed float: unboxing any other type, such as a boxed int, throws
	    // InvalidCastException.
	    SetNo2((float)mNo2Value + (float)pSender);
		return null;
	}

	/// <summary>
	/// 初始化车辆
	/// </summary>
	protected override void InitCarMesh(string[] CarMeshID, string ColorIndex)
    {
        base.InitCarMesh(CarMeshID, ColorIndex);

        int tQualiy = GlobalValueManager.GetGlobalQuality();

        // At quality below 1 the object holding the MeshCollider grows by a factor of 1.2, so a
        // scale of 1 becomes 1.2, together with its children.
        if (tQualiy < 1)
        {
            MeshCollider tCarCollider = m_CarMesh.GetComponentInChildren<MeshCollider>();
            Transform tCarMesh = tCarCollider != null ? tCarCollider.transform : null;
            if (tCarMesh!=null)
            {
                Debug.Log(tCarMesh.name);
                tCarMesh.localScale *= 1.2f;
            }
        }

        /// 初始化4个轮子
        for(int i=0;i<m_WheelList.Count;i++)
        {
            // Each wheel gets the same quality value for its hand-brake effect.
            m_WheelList[i].InitHandBreakEffect(tQualiy);
        }


        Transform tAlarmT = OtherTool.GetChildWithName("Props_Alarm", m_CarMeshRotate.transform);
        if (tAlarmT!=null)
        {
            // The alarm effect is created, attached to the marker by FixTransformParent and then
            // switched off until SetIsEnableAlarm turns it on.
            mAlarmMesh = (Instantiate(ResourcesManager.Singleton().LoadGameEffectObj("Props_Alarm")) as GameObject).transform;
            OtherTool.FixTransformParent(tAlarmT, mAlarmMesh);
            SetIsEnableAlarm(false);
        }

        Transform tLightT = OtherTool.GetChildWithName("LightBackPos", m_CarMeshRotate.transform);
        if (tLightT != null)
        {
            // Each child of LightBackPos gets two objects: a back light, variant 0 if the child's
            // name contains "_0" (so "Back_0" gets variant 0 and "Back_1" variant 1), and a hidden
            // line renderer stored in m_BreakLineList.
            for(int i=0;i<tLightT.childCount;i++)
            {
                GameObject tLight;
                if (tLightT.GetChild(i).name.Contains("_0"))
                {
                    tLight = Instantiate(ResourcesManager.Singleton().LoadGameEffectObj("Scene_BackLightGame_0")) as GameObject;
                }else
                {
                    tLight = Instantiate(ResourcesManager.Singleton().LoadGameEffectObj("Scene_BackLightGame_1")) as GameObject;
                }
                OtherTool.FixTransformParent(tLightT.GetChild(i), tLight.transform);
                m_BackLightList.Add(tLight.gameObject);

                tLight = Instantiate(ResourcesManager.Singleton().LoadGameEffectObj("Scene_BackLineRender")) as GameObject;
                OtherTool.FixTransformParent(tLightT.GetChild(i), tLight.transform);
                tLight.SetActive(false);
                m_BreakLineList.Add(tLight.gameObject);

            }
        }

        // The car prefab needs a Game_Car_Steer_Arrow below it, as the next line calls a method on
        // the result.
        m_SteerArrow = transform.GetComponentInChildren<Game_Car_Steer_Arrow>();
        m_SteerArrow.InitWithTargetRotate(m_CarMeshRotate);
    }

	#region Game Listener

	/// <summary>
    /// 购买时间成功
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    object OnHandleBuyTimeSuccess(object pSender)
    {
        AddTime((int)pSender);
        // SetGameOver set the over flag before showing the offer; clearing it lets the run
        // continue and lets a later SetGameOver call act again.
        SetIsOver(false);
		SetNo2Level(3, 5);
        mBuySuccessTimeCount++;

        if (mAudio != null)
        {
            mAudio.PlayNo2Effect(GetNo2Level());
        }

        return null;
    }

    /// <summary>
    /// 购买失败
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    object OnHandleBuyTimeFailed(object pSender)
    {
        // The success flag passed on depends on the mode: No2 and Mad_Shoot need at least one No2
        // use, Drift and Mad_Drift need over 0.5 drift distance, and other modes always succeed;
        // the lap sound plays only on success.
        if (mMainType == EGameMainType.Classics && mSubType == EGameRuleType.No2 ||
            mMainType == EGameMainType.MadMan && mSubType == EGameRuleType.Mad_Shoot)
        {
            if (mAudio != null && mCurrentNo2Times > 0)
            {
                mAudio.PlayFinishLapEffect();
            }
            MakeGameOver(mCurrentNo2Times > 0);
        }
        else if(mMainType == EGameMainType.Classics && mSubType == EGameRuleType.Drift||
            mMainType == EGameMainType.MadMan && mSubType == EGameRuleType.Mad_Drift)
        {
            if (mAudio != null && mCurrentDriftDistance > 0.5f)
            {
                mAudio.PlayFinishLapEffect();
            }
            MakeGameOver(mCurrentDriftDistance > 0.5f);
        }
        else
        {
            if (mAudio != null)
            {
                mAudio.PlayFinishLapEffect();
            }
            MakeGameOver(true);
        }

        return null;
    }


    /// <summary>
    /// 更换车辆成功
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    object OnListenSwitchCar(object pSender)
    {
        SetIsControlByAI(true);

        mLimitSpeed = 400;

        return null;
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    object OnListenGameEnd(object pSender)
    {
        // In the pursue modes the car stops, brakes and lets the AI turn it without driving; in
        // every mode the steer arrow is hidden.
        if ((mMainType == EGameMainType.Classics && mSubType==EGameRuleType.Pursue)||
            (mMainType == EGameMainType.MadMan && mSubType == EGameRuleType.Mad_Pursue))
        {
            SetIsOver(true);
            StartBreak();
            mSpaceSpeed = 0.9f;
            mIsControlByAI = false;
            mIsControlRotateByAI = true;
        }

        SetIsEnableSteerArrow(false);
        return null;
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    object OnListenStartGame(object pSender)
    {
        // In auto-drive the AI keeps control after the start.
        if (!m_IsAutoDrive)
            SetIsControlByAI(false);

        mLimitSpeed = -1;

        SetIsEnableThrottle(true);

        mIsStartGame = true;

        // One start hint is sent per rule type, and a sub-type that matches none of these sends no
        // hint.
        if (mMainType == EGameMainType.Classics || mMainType == EGameMainType.MadMan)
        {
			if (mSubType == EGameRuleType.None||mSubType == EGameRuleType.Mad_Race)
			{
				SendEvent (FightingEvent.EVENT_FIGHT_SHOW_HINT,
					GetShowStruct (EGameHintType.Classics_0, null, 0));
			}
			else if (mSubType == EGameRuleType.No2||mSubType == EGameRuleType.Mad_Shoot)
			{
				SendEvent (FightingEvent.EVENT_FIGHT_SHOW_HINT,
					GetShowStruct (EGameHintType.Special_7, null, 1));
			}
			else if (mSubType == EGameRuleType.Drift||mSubType == EGameRuleType.Mad_Drift)
			{
				SendEvent (FightingEvent.EVENT_FIGHT_SHOW_HINT,
					GetShowStruct (EGameHintType.Special_6, null, 1));
			}
			else if (mSubType == EGameRuleType.Pursue||mSubType == EGameRuleType.Mad_Pursue)
			{
				SendEvent (FightingEvent.EVENT_FIGHT_SHOW_HINT,
					GetShowStruct (EGameHintType.Special_5, null, 1));
			}
        }

        return null;
    }

    #endregion

    #region Init Car

    /// <summary>
    /// 初始化车辆信息
    /// </summary>
    public void InitCar(
		uint ID,
		int StartPos, 
		uint UserID, 
		int Number, 
		DataCarInfo Info,
		uint[] ModelID,
		uint LimitLap,
		float LimitTime,
		bool IsFullSpeed,
        bool IsAutoDrive,
		float LimitSpeed,
        bool IsSupple,
        EGameCarNetType IsActiveNet,
        bool IsOverMove)
    {
        // Order matters: mParameter must be filled from the config before InitCarMesh, as the
        // prefab and brake value come from its info, and the path nodes are set up after the mesh
        // exists.
        mCurrentLimitTimer = LimitTime;
        mCurrentLimitLap = LimitLap;

        m_CurrentModelID = ModelID;
        m_IsAutoDrive = IsAutoDrive;
        mCurrentRankNumber = Number;
        m_IsOverMove = IsOverMove;
        mParameter.InitWithConfig(ID, Info);
        mSpaceSpeed = mParameter.m_Info.Break;
        // Quality 1 or higher loads the middle prefab, lower quality the low one.
        InitCarMesh( 
                    (GlobalValueManager.GetGlobalQuality()>=1)? 
                                                        mParameter.m_Info.PrefabMiddle :
                                                        mParameter.m_Info.PrefabLow,
                    string.Empty);
        InitPathNode();
        mMissileCount = DataUserManager.Singleton().GetItemDataManager().GetHasItemCount(14001u);
        mFixCount = DataUserManager.Singleton().GetItemDataManager().GetHasItemCount(15001u);
        // The AI drives until OnListenStartGame hands control over.
        SetIsControlByAI(true);
        InitWithPosID(StartPos, UserID, DataConfigPlayer.Singleton().GetPlayerName(UserID));
        m_IsSuppleDrive = IsSupple;
        mLimitSpeed = LimitSpeed;
        if (mHPBar!= null)
        {
            // The HP bar's grandparent is raised by the car height from the config, so a height of
            // 2 puts it 2 units above the car.
            mHPBar.transform.parent.parent.localPosition = Vector3.up * mParameter.m_Info.Height;
        }

        // Any net type other than None becomes MainCharacter.
        if (IsActiveNet!= EGameCarNetType.None)
        {
            SetNetType(EGameCarNetType.MainCharacter);
        }
    }

    public void SetIsPlayGrilEffect(bool IsPlay)
    {
        mIsPlayGrilEffect = IsPlay;
    }
    #endregion


    #region Get/Set

    /// <summary>
    /// Changes before the game starts are ignored. The speed decay for the HP is taken as a
    /// percentage before and after the base call, and hints appear only when it moves by over 0.5
    /// points. For example, a decay going from 10 to 15 sends Common_7 with 5 if HP dropped.
    /// </summary>
    public override void SetHP(float HPValue)
    {
        if (!mIsStartGame)
        {
            return;
        }

        float tMaxSpeedDecay = GetSpeedDecayWithHP() * 100f;

        float tHP = mHP;
        base.SetHP(HPValue);

        if (tHP != mHP && mHPBar != null)
        {
            // The bar gets the change, the new HP and the max HP.
            mHPBar.SetHP(mHP - tHP,mHP, mParameter.GetMaxHP());
        }

        float tLowerSpeedDecay = GetSpeedDecayWithHP() * 100f;

        if (Mathf.Abs(tLowerSpeedDecay - tMaxSpeedDecay) > 0.5f)
        {
            if (mHP - tHP > 0.1f)
            {
                SendEvent(FightingEvent.EVENT_FIGHT_SHOW_HINT,
                    GetShowStruct(EGameHintType.Common_8, (decimal)(tLowerSpeedDecay - tMaxSpeedDecay)));
            }
            else if (mHP - tHP < 0.1f)
            {
				SendEvent(FightingEvent.EVENT_FIGHT_SHOW_HINT,
					GetShowStruct(EGameHintType.Common_7, (decimal)(tMaxSpeedDecay - tLowerSpeedDecay)));

                // The && binds tighter than ||, so this fires on any loss over 6% of max HP, or in
                // pursue modes whenever HP falls below half. For example, with max 100, going from
                // 80 to 72 is 0.08 and fires.
                if (Mathf.Abs(mHP - tHP) / mParameter.GetMaxHP() > 0.06f ||
                    ((mMainType == EGameMainType.Classics && mSubType == EGameRuleType.Pursue)||
                    (mMainType == EGameMainType.MadMan && mSubType == EGameRuleType.Mad_Pursue))&&(mHP*2)<mParameter.GetMaxHP())
                {
                    SendEvent(FightingEvent.EVENT_FIGHT_LOSE_HP, null);
                }
            }
        }
    }

    public void SetIsAutoNo2(bool IsNo2)
    {
        m_IsAutoNo2 = IsNo2;
    }

    public void SetIsAutoDrift(bool IsDrift)
    {
        m_IsAutoDrift = IsDrift;
    }

    public void SetIsControlByAI(bool IsAI)
    {
        mIsControlByAI = IsAI;
    }
    #endregion


    #region 自动驾驶

    /// <summary>
    /// Every call either starts braking or ends it, so one of the two brake events is sent on each
    /// AI step.
    /// </summary>
    void UpdateDrive()
    {
        if ((m_IsAutoDrift && (Mathf.Abs(mCacheTargetAngle) > 10) && (CheckIsDrift()) && !mIsDrift))
        {
            StartBreak();

            SendEvent(GreenHandEvent.EVENT_GREENHAND_BRAKE_START, null);
        }
        else
        {
            EndBreak();
            SendEvent(GreenHandEvent.EVENT_GREENHAND_BRAKE_END, null);
        }

        // Range(0, 10000) gives ints 0 to 9999, so the chance is 50 in 10000, 0.5% per step, about
        // one No2 every four seconds at 50 steps a second.
        if (m_IsAutoNo2 && !mIsDrift && !mIsSpace &&
            UnityEngine.Random.Range(0, 10000) < 50)
        {
            StartNo2();
            SendEvent(GreenHandEvent.EVENT_GREENHAND_SHOOT_NO2, null);
        }
    }


    /// <summary>
     /// 更新AI的方向盘
     /// </summary>
    void UpdateAI()
    {
        // With no path manager the direction stays zero. Otherwise the car steers toward
        // m_NextPathNode.
        Vector3 tTargetDirection = Vector3.zero;

        if (mPathManager != null)
            tTargetDirection = m_NextPathNode.transform.position - m_CurrentTransform.position;

        mCacheTargetAngle = OtherTool.GetAngle(transform.forward, tTargetDirection);

        // The target wheel angle is speed/100 × angle / 6: at speed 120 and angle 30 it is 6.
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so with a step of 0.02 each
        // step moves 6% of the way.
        SetWheelAngle(Mathf.Lerp(mWheelAngle, ((mCurrenMoveSpeed / 100f * mCacheTargetAngle) / 6f), Time.deltaTime * 3f));
    }
    #endregion
    #region 刷新
	protected override void UpdateCar(float DeltaTime)
    {
        // After a failed pursue or a stop without over-move, only the steering is done by the AI
        // and the car coasts under its own braking.
        if (mIsControlByAI)
        {
            UpdateAI();
            UpdateDrive();
        }
        else if (mIsControlRotateByAI)
        {
            UpdateAI();
        }

        base.UpdateCar(DeltaTime);

        // Debug info is switched off once the network side is enabled.
        if (IsDebugInfo && GetIsNetEnable())
        {
            IsDebugInfo = false;
        }

        if (GetIsNetEnable())
        {
            UpdateNetValue(DeltaTime);
        }
    }

    protected override void Update()
    {
        base.Update();

        // Nothing is done while time is nearly frozen, below 0.05 scale, or the car is stopped.
        if (Time.timeScale < 0.05f||m_IsStop)
           return;

        if (TestPathNode())
        {
            // The angle sent is between the car's movement direction and the node three ahead of
            // the closest one.
            PathNode tTargetNode = ((PathNode)m_ClosePathNode).GetNextNodeOffset(3);

            Vector3 tTargetDirection = tTargetNode.transform.position - transform.position;
            float tAngle = OtherTool.GetAngle(mCarMoveDirector, tTargetDirection);

            SendEvent(FightingEvent.EVENT_FIGHT_CAR_PLAYER_ANGLE_CHANGER, tAngle);
        }
    }

	protected virtual void FixedUpdate()
    {
        // Drives all car physics at the fixed step and also stops once the car is destroyed.
        if (Time.timeScale < 0.05f || m_IsStop || m_IsDestroy)
            return;

        UpdateCar(Time.fixedDeltaTime);
    }

    public override void SetLapNumber(int LapValue)
    {
        base.SetLapNumber(LapValue);

        // Sent after the base call so the event carries the updated lap.
        SendEvent(FightingEvent.EVENT_FIGHT_CAR_LAP_CHANGE, mCurrentLap);
    }

	#endregion

	#region GameOver
    public override void SetGameOver(bool IsFinish)
    {
        // A second call does nothing until a buy-time success clears the over flag.
        if (m_IsOver)
            return;

        //保存分数状态
        if (GameSceneManager.Singleton().mCurrentLevel != null)
        {
            ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).SetCurrentFinishScoreIndex(mCurrentMoveDistance, mCurrentDriftDistance, GetNo2Score());
        }

        // The game ends at once when the car finished, in a main type outside Classics,
        // ChallengeDirft, ChallengeDistance and MadMan, or in a pursue mode; otherwise time ran
        // out and a buy offer may follow.
        if (IsFinish || (mMainType != EGameMainType.Classics && mMainType != EGameMainType.ChallengeDirft &&
            mMainType != EGameMainType.ChallengeDistance && mMainType != EGameMainType.MadMan) ||
            ((mMainType == EGameMainType.Classics && mSubType == EGameRuleType.Pursue) ||
                (mMainType == EGameMainType.MadMan && mSubType == EGameRuleType.Mad_Pursue)))
        {
            MakeGameOver(IsFinish);
        }
        else 
        {
            if (mBuyTimeCount <= 0)
            {
                if (mMainType == EGameMainType.Classics && mSubType == EGameRuleType.No2 ||
                    mMainType == EGameMainType.MadMan && mSubType == EGameRuleType.Mad_Shoot)
                {
                    if (mAudio != null && mCurrentNo2Times > 0)
                    {
                        mAudio.PlayFinishLapEffect();
                    }
                    MakeGameOver(mCurrentNo2Times > 0);
                }
                else if (mMainType == EGameMainType.Classics && mSubType == EGameRuleType.Drift ||
                    mMainType == EGameMainType.MadMan && mSubType == EGameRuleType.Mad_Drift)
                {
                    if (mAudio != null && mCurrentDriftDistance > 0.5f)
                    {
                        mAudio.PlayFinishLapEffect();
                    }
                    MakeGameOver(mCurrentDriftDistance > 0.5f);
                }
                else if (mMainType == EGameMainType.ChallengeDirft)
                {
                    if (mAudio != null && mCurrentDriftDistance>0.5f)
                    {
                        mAudio.PlayFinishLapEffect();
                    }
                    MakeGameOver(true);
                }
                else if (mMainType == EGameMainType.ChallengeDistance)
                {
                    if (mAudio != null && mCurrentMoveDistance > 0.5f)
                    {
                        mAudio.PlayFinishLapEffect();
                    }
                    MakeGameOver(true);
                }
                else
                {
                    // Both values are cast to uint and kept in the shared statics before the game
                    // ends.
                    uint tDistance = (uint)GameSceneTimerManager.Singleton().GetNextPropsToCarDistance(this);
                    uint tReward = (uint)GameSceneTimerManager.Singleton().GetNextActiveProps().m_AddTimeValue;

                    m_NextDistance = tDistance;
                    m_NextReward = tReward;
                    if (mAudio != null)
                    {
                        mAudio.PlayFinishLapEffect();
                    }
                    MakeGameOver(true);
                }
            }
            else 
            {
                // The UI is chosen by mode and gets this car as its argument. At the None check
                // the main type can only be Classics or MadMan, so other sub-types such as
                // Mad_Race fall through to the last branch.
                if (mMainType== EGameMainType.Classics&&mSubType == EGameRuleType.No2)
                {
                    //直接提示时间不够
                    SendEvent(UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIMainGameCommonTimeOver_No2", this));
                }
                else if (mMainType == EGameMainType.Classics && mSubType == EGameRuleType.Drift)
                {
                    SendEvent(UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIMainGameCommonTimeOver_Drift", this));
                }
                else if (mMainType == EGameMainType.MadMan && mSubType == EGameRuleType.Mad_Drift)
                {
                    SendEvent(UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIMainGameTimeOver_Drift", this));
                }
                else if (mMainType == EGameMainType.MadMan && mSubType == EGameRuleType.Mad_Shoot)
                {
                    SendEvent(UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIMainGameTimeOver_No2", this));
                }
                else if (mMainType == EGameMainType.ChallengeDirft)
                {
                    SendEvent(UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIMainGameTimeOver_ChallengeDrift", this));
                }
                else if (mMainType == EGameMainType.ChallengeDistance)
                {
                    SendEvent(UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIMainGameTimeOver_ChallengeNo2", this));
				}
				else if (mSubType == EGameRuleType.None)//直接距离的
				{
					SendEvent(UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIMainGameCommonTimeOver_Distance", this));
				}
                else
                {
                    uint tDistance = (uint)GameSceneTimerManager.Singleton().GetNextPropsToCarDistance(this);
                    uint tReward = (uint)GameSceneTimerManager.Singleton().GetNextActiveProps().m_AddTimeValue;

                    m_NextDistance = tDistance;
                    m_NextReward = tReward;

                    //弹出游戏的buynotenough
                    SendEvent(UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIMainGameTimeOver",this));
                }
                // One offer is used up each time a time-over UI is shown.
                mBuyTimeCount--;
            }
        }

        // Reached on every path past the guard, including when an offer is shown, which is why
        // OnHandleBuyTimeSuccess must clear it.
        SetIsOver(true);
    }

    protected override void ApplyNo2()
    {
        // Without an effect object no No2 start or end event is sent.
        if (mNo2Effect == null)
        {
            return;
        }

        // The level maps one lower to the event value, so level 3 sends 2 and level 1 sends 0; the
        // extra sound plays only at the top level in Classics.
        if (GetNo2Level() > 2)
        {
            mNo2Effect.ShowNo2Effect(m_No2RunningList.Count);
            SendEvent(FightingEvent.EVENT_FIGHT_CAR_NO2_START, 2);
            if (mAudio != null && mMainType == EGameMainType.Classics)
            {
                mAudio.PlayDestroyTargetEffect();
            }
        }
        else if (GetNo2Level() > 1)
        {
            mNo2Effect.ShowNo2Effect(m_No2RunningList.Count);
            SendEvent(FightingEvent.EVENT_FIGHT_CAR_NO2_START, 1);

        }
        else if (GetNo2Level() > 0)
        {
            mNo2Effect.ShowNo2Effect(m_No2RunningList.Count);
            SendEvent(FightingEvent.EVENT_FIGHT_CAR_NO2_START, 0);
        }
        else
        {
            mNo2Effect.StopNo2Effect();

            SendEvent(FightingEvent.EVENT_FIGHT_CAR_NO2_END, null);
        }
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    protected virtual void MakeGameOver(bool IsSuccess)
    {
        // The success flag is broadcast before the car's own effects and control are changed.
        SendEvent(FightingEvent.EVENT_FIGHT_GAME_OVER, IsSuccess);
        
        if (mFastEffect != null)
            mFastEffect.StopFastEffect();

        if (mAudio != null)
            mAudio.mIsPlayGrilEffect = false;

        if (mAudio != null)
            mAudio.mIsPlayCarEffect = false;

        if (mColliderEffect != null)
        {
            mColliderEffect.StopFrictionEffect();
        }

        if ((mMainType == EGameMainType.Classics && mSubType == EGameRuleType.Pursue) ||
                (mMainType == EGameMainType.MadMan && mSubType == EGameRuleType.Mad_Pursue))
        {
            // In pursue modes, over-move follows the result and overrides the value from InitCar.
            m_IsOverMove = IsSuccess ? true : false;
        }

		// On over-move the AI drives on, capped at 130; otherwise the car brakes, straightens its
		// wheels and lets the AI turn it only.
		if (m_IsOverMove)
		{
			SetIsControlByAI(true);
			mLimitSpeed = 130;
		}
		else 
		{
			StartBreak();
			SetWheelAngle(0);
			SetIsControlByAI(false);
            mIsControlRotateByAI = true;
        }
    }

    /// <summary>
    /// Waits the given seconds, then turns the throttle off.
    /// </summary>
    IEnumerator WaitGameOver(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        SetIsEnableThrottle(false);
    }
    #endregion


	#region Game Scene 
	protected override void OnDrawGizmos()
	{
		base.OnDrawGizmos ();
	}
	#endregion

    /// <summary>
    /// Maps star type ids 1 to 19 to boxed values of mixed types, so callers must unbox by case.
    /// Float fields are cast to int and truncated; for case 8, 0.357 gives 35. Ids outside these
    /// cases return a boxed int 0.
    /// </summary>
    public object GetPlayerScoreValue(uint StarType)
	{
		switch (StarType )
		{
		case 1: return mCurrentRankNumber;	//名次
		case 2: return mCurrentPrefectDrive;	//完美驾驶
		case 3: return (int)mCurrentPerfectDriftTimes;	//完美漂移次数
		case 4: return (int)mCurrentDriftPrefectDistance;	//连续漂移n米
		case 5: return mCurrentPrefectCollide;	//完美躲闪n次
		case 6: return (int)mCurrentMoveTime;	//用时
		case 7: return mCurrentGold;	//内币消耗
		case 8: return (int)(mCurrentMinHP*100);	//HP大于30%无损失
		case 9: return mCurrentDestroyCar;	//击碎n辆车
		case 10: return mCurrentDestroyItem;	//击碎n个道具
		case 11: return mDestroyCarInTimes;	//n次击碎汽车
		case 12: return  (int)mCurrentNo2Times_3;	//n次Nos连续满格
		case 13: return (int)mCurrentDriftDistance;	//漂移n米
		case 14: return 0;	//随便玩玩
		case 15: return 1;	//完成挑战
		case 16: return mCollideTimes;	//碰撞n次

		case 17: return (int)mNo2Time;	//不限量Nos总时间
		case 18: return mCurrentNo2Times;	//不限量Nos次数
		case 19: return (int)mCurrentMaxSpeed;	//最高速度
		}

		return 0;
    }
}
