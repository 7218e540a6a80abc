/*
 * Keeps a car in step over the network. Incoming RepInstanceCarInfo packets for this car's user ID
 * are queued by the event handler. NetControl later drains them in order, easing the rigidbody
 * toward each reported position and replaying drift and speed-up operations; when nothing arrives,
 * the car slows down. For the locally driven car, UpdateNetValue checks on a fixed tick whether
 * anything changed enough to send. SendToServer then builds an extrapolated packet and addresses
 * it to other cars, each at its own distance-scaled interval.
 */
using UnityEngine;
using System.Collections.Generic;

using zenvodor.protocol;

// 带网络表现逻辑的车
public class GameCarNetWork : GameCarProps 
{
	/// <summary>
	/// Starts at -1, so the first processed packet is treated as having arrived 0.03 s after the
	/// previous one.
	/// </summary>
	private float mCacheReceiveTimer = -1f;
	protected bool IsDebugInfo = false;
	private int mTmpRecCount = 0;
	private float mTmpFirstTime = -1f;
	private int mLastNo2Level = -1;
	private int CacheRecCount = 0;

	/// <summary>
	/// Filled in SetNetType from the current PVP level.
	/// </summary>
	private uint mCacheServerSceneID = 0;						// 数据同步是同一个场景下进行的

	private float mCacheReceiveTime = 0;							// 缓存接受的时间值 注意本地时间和服务器时间的差异问题
	private float mCacheUnReceiveTime;							// 缓存未收到包的时间
	/// <summary>
	/// Starts true, so a car slows down until InitWithPosID or the first packet clears it.
	/// </summary>
	private bool mIsNetBreak = true;							// 网络断开标志 对于未收到包视事件来提供车辆动画减速逻辑
	public float SendWheelAngle = 0.04f;
	public float mSendSpaceTime = 1.0f;							// 发送时间间隔(太快数据包开销也大)
	public float mSendTime = 0.01f;
	/// <summary>
	/// Starts at 1, so the first UpdateNetValue call passes the tick check at once with the default
	/// mSendTime.
	/// </summary>
	private float mSendTimer = 1.0f;							// 发送计时器

	private int mLastPropsID = -1;								// 上次使用的道具ID
	private float mLastSendTime;								// 上次发送的时间
	private bool mLastBreak = false;							// 上次的漂移情况
	private float mLastWheelAngle = 0;							// 上次的车头方向
	private float mLastHP = 0;									// 上次的HP值
	private int mCurrentSendCound = 0;							// 发送次数

	private float mCacheSendTime = -1f;							// 上次发送的时间点
	private float mCacheSendTime_B = 0;							// 发送时间数值缓存
	private float mCacheSendTime_C = -1f;
	/// <summary>
	/// Real time of the first send, used as the base that package_timer sums are kept against.
	/// </summary>
	private float mCacheSendTime_D = -1f;

	private List<GameCarPathNode> mRoundPlayerPosIDList = new List<GameCarPathNode>();		// 周围的同局玩家
	private float SendDistance = 640000;						// 发送距离限制(平方值)
	public int DebugTargetPos = 0;

	private GameSceneMainGame m_GameScene = null;
	/// <summary>
	/// Time gathered per target since the last send to it. New targets start at 9999, which exceeds
	/// any interval produced with the default mSendTime, so they are sent to at once.
	/// </summary>
	private Dictionary<GameCarPathNode, float> mCacheCarSendTime = new Dictionary<GameCarPathNode, float>();
	
	protected int DebugCount = 0;

	/// <summary>
	/// Replaced with a new packet on each tick in UpdateNetValue, and then filled further by
	/// SendToServer in the same tick.
	/// </summary>
	private zenvodor.protocol.c2ss.ReqSyncCarInfo tmpSend = new zenvodor.protocol.c2ss.ReqSyncCarInfo();		// 包信息
	private List<zenvodor.protocol.ss2c.RepInstanceCarInfo> mCommandCache = new List<zenvodor.protocol.ss2c.RepInstanceCarInfo>();			// 指令缓存

	// 事件监听
	protected override void OnEnable() 
	{ 
		base.OnEnable(); 
		// Paired with the removal in OnDisable, so packets are queued only while the component is
		// enabled.
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_INSTANCE_CAR_INFO, OnHandleReceiveSysCarInfo);
	}
	protected override void OnDisable() 
	{ 
		base.OnDisable(); 
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_INSTANCE_CAR_INFO, OnHandleReceiveSysCarInfo);
	}

	public override void Start()
	{
		base.Start();

		if (m_UIRank != null) {
			m_UIRank.SetIsEnableNetWork(GetIsNetEnable());
			if (GetIsNetEnable()) {
				m_UIRank.InitWithUserID(mPictureId);
			}
		}
	}
	
	/// <summary>
	/// 网络车辆初始化
	/// </summary>
	/// <param name="PosID">Position ID</param>
	/// <param name="UserID">用户ID</param>
	/// <param name="UserName">用户名</param>
	protected void InitWithPosID(int PosID, uint UserID, string UserName)
	{
		mPosID = PosID;
		mUserID = UserID;
		mUserName = UserName;

		mIsNetBreak = false;
	}

	/// <summary>
	/// 设置车辆头像
	/// </summary>
	/// <param name="ID"></param>
	public void SetPictureID(byte ID)
	{
		mPictureId = ID;
	}

	/// <summary>
	/// 设置当前是否处于网络断开状态
	/// </summary>
	/// <param name="IsBreak"></param>
	public void SetNetIsBreak(bool IsBreak)
	{
		mIsNetBreak = IsBreak;
		if (m_UIRank != null) {
			m_UIRank.SetNetIsBreak(IsBreak);
		}
		if (IsBreak == true) {
			// Dropping queued packets on a break keeps stale positions from being replayed when
			// packets resume.
			mCommandCache.Clear();
		}
	}

	/// <summary>
	/// 控制信号
	/// </summary>
	/// <param name="pSender"></param>
	/// <returns></returns>
	private System.Object OnHandleReceiveSysCarInfo(System.Object pSender) 
	{
		zenvodor.protocol.ss2c.RepInstanceCarInfo tmpInfo = (zenvodor.protocol.ss2c.RepInstanceCarInfo)pSender;
		// Every car gets every packet; only ones whose char_idx equals this car's user ID are
		// kept.
		if (tmpInfo.pvp_info.char_idx != mUserID){
			return null;
		}
		CacheRecCount++;
		mCommandCache.Add(tmpInfo);
		return null;
	}

	// 服务器控制逻辑(如果是AI车辆则接收服务器控制的消息, 反之则不用接受与处理)
	private System.Object OnHandleCarNetControl(System.Object pSender) 
	{
		if (mCarNetType != EGameCarNetType.AI) {
			return null;
		}
		return null;
	}

	/// <summary>
	/// 设置是哪一种类型的车辆
	/// </summary>
	/// <param name="TargetType"></param>
	protected override void SetNetType(EGameCarNetType TargetType)
	{
		base.SetNetType(TargetType);
		mCacheServerSceneID = (((GameSceneManager.Singleton().mCurrentLevel) as GameSceneMainPVP).Server_Scene_Object_ID);
	}

	/// <summary>
	/// 设置当前控制的网络车的用户ID
	/// </summary>
	/// <param name="ControlID"></param>
	public void SetControlByID(uint ControlID)
	{
		mControlID = ControlID;
	}

	/// <summary>
	/// 网络控制逻辑
	/// </summary>
	protected void NetControl(float DeltaTime)
	{
		// With no packets, silence time only grows while the throttle is enabled. Example: after
		// 2.5 s of silence with dt 0.02, velocity is scaled by 1 - 1 * 0.02 = 0.98 each frame.
		// Below 1.5 s the factor is clamped to 1, so a break alone does not slow the car.
		if (mCommandCache.Count <= 0) {
			if (mIsEnableThrottle) {
				mCacheUnReceiveTime += DeltaTime;
			}
			if (mCacheUnReceiveTime > 1.5f || mIsNetBreak) {
				mRigidBody.velocity *= Mathf.Clamp01(1 - (mCacheUnReceiveTime - 1.5f) * DeltaTime);
			}
			return;
		}
		mCacheUnReceiveTime = 0f;
		// SetNetIsBreak(false) also updates the rank UI, which is why it is used instead of
		// setting the field.
		if (mIsNetBreak) {
			SetNetIsBreak(false);
		}

		if (mTmpFirstTime < 0) {
			mTmpFirstTime = Time.realtimeSinceStartup;
		}
		mTmpRecCount += mCommandCache.Count;

		while (mCommandCache.Count > 0) {
			IsDebugInfo = true;
			float tmpCacheReceiveTime = mCacheReceiveTime;
			// Adds the real time since the previous processed packet and subtracts the sender's
			// package_timer. The result is how far this side runs behind the sender, floored just
			// above zero.
			mCacheReceiveTime += Time.realtimeSinceStartup - (mCacheReceiveTimer < -0.04 ? Time.realtimeSinceStartup - 0.03f : mCacheReceiveTimer);
			mCacheReceiveTimer = Time.realtimeSinceStartup;

			mCacheReceiveTime -= mCommandCache[0].pvp_info.package_timer;
			if (mCacheReceiveTime < 0.00001f) mCacheReceiveTime = 0.00001f;
			// Example: a lag of 0.05 gives factor 1, a lag of 0.1 gives about 0.35 and a lag of
			// 0.02 gives about 3.95. The factor is kept within 0.25 to 6 and scales the lerp step,
			// so lagging cars catch up faster.
			float tmpFactor = Mathf.Clamp(Mathf.Pow(0.05f / mCacheReceiveTime, 1.5f), 0.25f, 6f);
			if (GlobalConst.IsDebugReceive && mCarNetType == EGameCarNetType.OtherRobot) {
				LogManager.Log("Receive:" + this.gameObject.name + (Time.realtimeSinceStartup - mTmpFirstTime) + " " + (mCacheReceiveTime) + " " + tmpFactor + " " + tmpCacheReceiveTime + " " + mCommandCache[0].pvp_info.package_timer);
			}

			mRigidBody.MovePosition(Vector3.Lerp(m_CurrentTransform.position, mCommandCache[0].pvp_info.position, Time.deltaTime * tmpFactor));
			mLastPos = m_CurrentTransform.position;
			mCurrenMoveSpeed = (float)mCommandCache[0].pvp_info.speed.magnitude;
			mCarMoveDirector = mCommandCache[0].pvp_info.speed / mCurrenMoveSpeed;
			mWheelAngle = mCommandCache[0].pvp_info.wheel_angle;
			// param carries HP, matching what SendToServer writes into it.
			mHP = mCommandCache[0].pvp_info.param;
			
			ApplyRotate(DeltaTime);
			ApplyPosition();

			if (mCommandCache[0].pvp_info.GetIsContainsOperate(zenvodor.app.scene.CarOPType.OP_START_DRIFT)) {						// 漂移
				mIsDrift = true;
			}
			if (mCommandCache[0].pvp_info.GetIsContainsOperate(zenvodor.app.scene.CarOPType.OP_END_DRIFT)) {
				mIsDrift = false;
			}
			if (mCommandCache[0].pvp_info.GetIsContainsOperate(zenvodor.app.scene.CarOPType.OP_CLEAR_SPEEDUP)) {							// 使用2号技能(清空)
				m_No2RunningList.Clear();
				m_No2CacheList.Clear();
			}
			if (mCommandCache[0].pvp_info.GetIsContainsOperate(zenvodor.app.scene.CarOPType.OP_ADD_SPEEDUP_ONE)) {							// 使用2号技能(1圈漂移)
				// Each speed-up operation sets both lists to exactly N entries, padding with 9999
				// or dropping from the front. Example: with 3 entries, OP_ADD_SPEEDUP_ONE removes
				// the two oldest.
				for (int i = m_No2RunningList.Count; i < 1; ++i) {
					m_No2RunningList.Add(9999);
					m_No2CacheList.Add(9999);
				}
				for (int i = m_No2RunningList.Count; i > 1; --i) {
					m_No2RunningList.RemoveAt(0);
					m_No2CacheList.RemoveAt(0);
				}
			}
			if (mCommandCache[0].pvp_info.GetIsContainsOperate(zenvodor.app.scene.CarOPType.OP_ADD_SPEEDUP_TWO)) {							// 使用2号技能(2圈漂移)
				for (int i = m_No2RunningList.Count; i < 2; ++i) {
					m_No2RunningList.Add(9999);
					m_No2CacheList.Add(9999);
				}
				for (int i = m_No2RunningList.Count; i > 2; --i) {
					m_No2RunningList.RemoveAt(0);
					m_No2CacheList.RemoveAt(0);
				}
			}
			if (mCommandCache[0].pvp_info.GetIsContainsOperate(zenvodor.app.scene.CarOPType.OP_ADD_SPEEDUP_THREE)) {							// 使用2号技能(3圈漂移)
				for (int i = m_No2RunningList.Count; i < 3; ++i) {
					m_No2RunningList.Add(9999);
					m_No2CacheList.Add(9999);
				}
				for (int i = m_No2RunningList.Count; i > 3; --i) {
					m_No2RunningList.RemoveAt(0);
					m_No2CacheList.RemoveAt(0);
				}
			}
			if (mCommandCache[0].pvp_info.GetIsContainsOperate(zenvodor.app.scene.CarOPType.OP_START_ITEM)) {			//使用道具
			}
			// The loop drains every queued packet in arrival order within one call.
			mCommandCache.RemoveAt(0);
		}
	}
	private void LateUpdate()
	{
	}

	// 网络数据状态计算(NetBehaviour)
	protected void UpdateNetValue(float DeltaTime)
	{
		// Only the main character and its robot send; all other types only receive.
		if (mCarNetType != EGameCarNetType.MainCharacter && mCarNetType != EGameCarNetType.MainCharacterRobot) {
			return ;
		}
		mSendTimer += DeltaTime;
		mLastSendTime += DeltaTime;
		if (mSendTimer < mSendTime) {
			return ;
		}
		// Subtracting keeps the remainder, so ticks do not drift when frames overshoot.
		mSendTimer -= mSendTime;
		tmpSend = new zenvodor.protocol.c2ss.ReqSyncCarInfo();
		bool IsCanSend = false;
		tmpSend.pvp_info.ClearOperate();
		// mLastNo2Level starts at -1, so the first tick always sends the speed-up level. Counts
		// above 3 go out as a clear.
		if (m_No2RunningList.Count != mLastNo2Level) {
			IsCanSend = true;
			mLastNo2Level = m_No2RunningList.Count;
			switch(mLastNo2Level)
			{
				case 0: tmpSend.pvp_info.AddOperate(zenvodor.app.scene.CarOPType.OP_CLEAR_SPEEDUP); break;
				case 1: tmpSend.pvp_info.AddOperate(zenvodor.app.scene.CarOPType.OP_ADD_SPEEDUP_ONE); break;
				case 2: tmpSend.pvp_info.AddOperate(zenvodor.app.scene.CarOPType.OP_ADD_SPEEDUP_TWO); break;
				case 3: tmpSend.pvp_info.AddOperate(zenvodor.app.scene.CarOPType.OP_ADD_SPEEDUP_THREE); break;
				default: tmpSend.pvp_info.AddOperate(zenvodor.app.scene.CarOPType.OP_CLEAR_SPEEDUP); break;
			}
		}
		// A change is only sent when HP moves by more than 1 or steering by more than 0.04, which
		// filters out small jitter.
		if (Mathf.Abs(mLastHP - mHP) > 1f) {
			mLastHP = mHP;
			IsCanSend = true;
		}
		if (Mathf.Abs(mLastWheelAngle - mWheelAngle) > 0.04f) {
			mLastWheelAngle = mWheelAngle;
			IsCanSend = true;
		}
		if (mLastBreak != mIsDrift) {
			IsCanSend = true;
			mLastBreak = mIsDrift;
			tmpSend.pvp_info.AddOperate(mLastBreak ? zenvodor.app.scene.CarOPType.OP_START_DRIFT : zenvodor.app.scene.CarOPType.OP_END_DRIFT);
		}
		// Forces a send once mSendSpaceTime passes with no changes, so receivers keep getting
		// packets.
		if (mLastSendTime > mSendSpaceTime) {	// 超过发送最大时间间隔
			IsCanSend = true;
		}

		// 发送
		if (IsCanSend && mIsEnableThrottle && !m_IsOver) {
			mLastSendTime = 0f;
			mCurrentSendCound++;
			SendToServer(DeltaTime);
		}
	}

	/// <summary>
	/// 发送控制信息 
	/// </summary>
	protected void SendToServer(float DeltaTime)
	{
		if (mCacheSendTime_D < 0) {
			mCacheSendTime_D = Time.realtimeSinceStartup;
		}
		IsDebugInfo = true;
		UpdateRoundPlayer();
		// With no other cars in the list, the method returns before the packet is filled or sent.
		if (mRoundPlayerPosIDList.Count <= 0) {
			return ;
		}
		string tmp = string.Empty;
		for (int i = 0; i < mRoundPlayerPosIDList.Count; ++i) {
			if (GetIsSendToTarget(mRoundPlayerPosIDList[i], DeltaTime)) {
				tmpSend.AddPlayer(mRoundPlayerPosIDList[i].mPosID);
				if (DebugTargetPos == mRoundPlayerPosIDList[i].mPosID) {
					tmp += mRoundPlayerPosIDList[i].mPosID + " ";
				}
			}
		}

		Vector3 tmpSpeedDirector = mCarMoveDirector.normalized;
		tmpSend.pvp_info.char_idx = mUserID;
		// Speed is taken from the move-speed prediction 1.9 frame-times ahead, with a floor of
		// 0.1. Position is moved 2.05 frame-times forward; for example, speed 20 with dt 0.02 adds
		// 0.82 units.
		tmpSend.pvp_info.speed = mCarMoveDirector.normalized
			* (mCurrenMoveSpeed < 0.1f ? 0.1f : GetNextMoveSpeedValue(DeltaTime * 1.9f, mCurrenMoveSpeed));
		tmpSend.pvp_info.position = m_CurrentTransform.position + tmpSend.pvp_info.speed * DeltaTime * 2.05f;

		tmpSend.pvp_info.AddOperate(zenvodor.app.scene.CarOPType.OP_MOVE);
		tmpSend.pvp_info.wheel_angle = mWheelAngle;
		// package_timer is the time since the previous send, or 0 on the first. Lines below add
		// the gap between real time since the first send and the running total mCacheSendTime_B.
		// This keeps the sum of all sent timers equal to the real time elapsed since that first
		// send, which NetControl subtracts on the other side.
		tmpSend.pvp_info.package_timer = mCacheSendTime < 0 ? 0 : Time.realtimeSinceStartup - mCacheSendTime;
		mCacheSendTime_B += tmpSend.pvp_info.package_timer;
		tmpSend.pvp_info.package_timer += (Time.realtimeSinceStartup - mCacheSendTime_D - mCacheSendTime_B);
		mCacheSendTime_B += (Time.realtimeSinceStartup - mCacheSendTime_D - mCacheSendTime_B);
		tmpSend.pvp_info.param = mHP;
		SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_SYNC_CAR_INFO, tmpSend);
		if (GlobalConst.IsDebugSend && mCarNetType == EGameCarNetType.MainCharacterRobot) {
			LogManager.Log(this.gameObject.name + (Time.realtimeSinceStartup - mCacheSendTime_D) + ":Send Syc:" + mCacheSendTime_B);
		}
		mLastPropsID = -1;
		mCacheSendTime = Time.realtimeSinceStartup;
	}

	// 随时刷新玩家列表
	private void UpdateRoundPlayer()
	{
		// Rebuilt on every send. It skips this car by PosID, and skips any car whose control ID
		// equals this car's user ID.
		mRoundPlayerPosIDList.Clear();
		if (m_GameScene == null) {
			m_GameScene = (GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel;
		}
		for (int i = 0; i < m_GameScene.m_GameCarList.Count; ++i) {
			if (m_GameScene.m_GameCarList[i].mPosID != this.mPosID 
			    && m_GameScene.m_GameCarList[i].mControlID != this.mUserID) {
				mRoundPlayerPosIDList.Add(m_GameScene.m_GameCarList[i]);
			}
		}
	}
	protected void DebugCarInfo(float DeltaTime)
	{
		if (GlobalConst.IsDebugTranslate == false) {
			return ;
		}
		LogManager.Log(mCacheReceiveTime * 10000 + " " + mTmpRecCount + "\n " + this.gameObject.name
		                + " " + DeltaTime + "\n"
		                + " TmpDebugMoveOriginSpeed" + TmpDebugMoveOriginSpeed + "\n"
		                + " TmpDebugMoveTargetSpeed" + TmpDebugMoveTargetSpeed + "\n"
		                + " TmpDebugRotateConfigSpeed" + TmpDebugRotateConfigSpeed + "\n"
		                + " TmpDebugRotateSpeedSpeed" + TmpDebugRotateSpeedSpeed + "\n"
		                + " TmpDebugOriginDir(" + TmpDebugOriginDir + "\n"
		                + " TmpDebugTargetDir(" + TmpDebugTargetDir + "\n"
		                + " TmpDebugRigidOriginSpeed(" + TmpDebugRigidOriginSpeed + "\n"
		                + " TmpDebugRigidTargetSpeed(" + TmpDebugRigidTargetSpeed + "\n"
		                + " TmpDebugOriginPos(" + TmpDebugOriginPos + "\n"
		                + " TmpDebugTargetPos(" + TmpDebugTargetPos);
	}

	/// <summary>
	/// 获取对指定目标是否需要发送信息过去
	/// </summary>
	private bool GetIsSendToTarget(GameCarPathNode TargetCar, float DeltaTime)
	{
		if (mCacheCarSendTime.ContainsKey(TargetCar) == false) {
			mCacheCarSendTime.Add(TargetCar, 9999);
		}
		float tmpSendTime = mSendTime;
		float tmpMin = 1;
		float tmpFixSendTime = mSendTime;
		// Example with mSendTime 0.01: a target within 150 units (squared distance 22500 or less)
		// gets interval 0.01. At squared distance 52500 the divisor is 0.5, giving 0.02. From
		// 82500 on, the divisor is clamped to 0.05, giving 0.2.
		tmpFixSendTime = tmpSendTime / Mathf.Clamp(tmpMin - Mathf.Clamp(((TargetCar.transform.position - m_CurrentTransform.position).sqrMagnitude - 22500) / 60000, 0, 1), 0.05f, 1);

		mCacheCarSendTime[TargetCar] += DeltaTime;
		if (mCacheCarSendTime[TargetCar] > tmpFixSendTime) {
			// Resetting to 0 rather than subtracting drops any overshoot for this target.
			mCacheCarSendTime[TargetCar] = 0f;
			return true;
		}
		return false;
	}
}
