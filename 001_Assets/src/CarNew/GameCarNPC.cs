/*
 * Drives a non-player car around a looped centre-line path of points while tracking the main
 * player's car. Event listeners set the target player, the speed limit and the game state. Each
 * frame, Update does one of two things. Near the player, it steers with physics toward a point a
 * few indices ahead. Far from the player, it hides the car, puts the rigidbody to sleep and moves
 * the transform along the path every few frames. InitCar must run first, because it assigns
 * mCenterPath and the first closest node that Update and the steering code read.
 */
using UnityEngine;
using System.Collections.Generic;

using zenvodor.protocol;

// NPC 车辆控制
public class GameCarNPC : GameCarNPCCollider
{
	public float mRefreshDistance = -1f;						// 车辆刷新的距离
	public float mCheckDistance;								// 强制刷新的距离检查
	private bool mIsRefresh = false;							// 是否可以刷新出来
	private float mDistance;									// 根据玩家移动距离计算的真实距离
	private Transform mMainCharacter;							// 玩家
	protected GameCarPlayer m_MainPlayer = null;				// 玩家控制脚本
	/// <summary>
	/// Phase offset from 0 to 5, set in InitCar. It makes cars that are out of range move on
	/// different frames instead of all on the same frame.
	/// </summary>
	private int RefreshOutFlagFactor = 3;
	
	private bool mIsRevertPath = false;							// 是否是反向的路径行走

	// 导航系统
	private GameSceneCenterPathManager m_PathManager;			// 导航系统
	private List<Vector3>mCenterPath;							// 中心线路径(用此路径来控制汽车的话有最大的优势)
	private int mCurrentCloseIndex;								// 当前离路径最近的点
	private Vector3 mCurrentCloseNode;							// 当前最近的点
	private Vector3 mNextCloseNode;								// 下一个
	
	// 速度动态限制
	private bool IsDynimicLimitSpeed = false;

	// 刷新逻辑
	private int mRefreshCount;									// 超出刷新距离后累计的帧数
	private Vector3 Pos;										// 车辆坐标
	private bool mIsOut = false;								// 是否超出刷新距离

	protected override void Awake() 
	{ 
		base.Awake();
		m_CarType = ECarType.NPC;
	}
	// 事件监听
	protected override void OnEnable() 
	{ 
		base.OnEnable(); 

		// Each registration here is paired with an UnRegistListen in OnDisable, so a disabled car
		// receives no events.
		RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnListenSwitchCar);
		RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnListenStartGame);
		RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnListenGameEnd);
		RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_CAR_LAP_CHANGE, OnListenLapChange);
	}
	protected override void OnDisable() 
	{ 
		base.OnDisable(); 

		UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnListenSwitchCar);
		UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnListenStartGame);
		UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnListenGameEnd);
		UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_CAR_LAP_CHANGE, OnListenLapChange);
	}
	
	/// <summary>
	/// 响应圈数改变(新版本,控制显示)
	/// </summary>
	/// <param name="pSender"></param>
	/// <returns></returns>
	private System.Object OnListenLapChange(System.Object pSender)
	{
		mCurrentLap = (int)pSender;

		return null;
	}

	private System.Object OnListenSwitchCar(System.Object pSender)
	{
		// Switching the player resets the limit to 220 and turns off the dynamic limit until the
		// next game-start event turns it on again.
		m_MainPlayer = (GameCarPlayer)pSender;
		mMainCharacter = m_MainPlayer.transform;
		mLimitSpeed = 220f;
		IsDynimicLimitSpeed = false;

		return null;
	}

	private System.Object OnListenStartGame(System.Object pSender)
	{
		mLimitSpeed = mParameter.GetMaxSpeed();
		mIsStartGame = true;
		IsDynimicLimitSpeed = true;
		
		return null;
	}

	/// <summary>
	/// 游戏真正的结束-倒计时之后
	/// </summary>
	/// <param name="pSender"></param>
	/// <returns></returns>
	private System.Object OnListenGameEnd(System.Object pSender)
	{
		mCurrentGameObject.SetActive(false);
		return null;
	}

	/// <summary>
	/// 初始化车辆
	/// </summary>
	public void InitCar(GameCarPlayer TargetPlayer, List<Vector3> CenterPath, bool IsRevertPath, Transform Player, int LimitSpeed, uint ID, DataCarInfo Info, uint LimitLap, float LimitTime, bool FullSpeed)
	{
		// UpdateCloseNode is called after mCenterPath is assigned, since it indexes the path. The
		// call with no argument searches the whole path.
		InitPathNode();
		
		mMainCharacter = Player;
		mLimitSpeed = (float)LimitSpeed;
		m_MainPlayer = TargetPlayer;
		mCurrentLimitTimer = LimitTime + 9999;
		mCurrentLimitLap = LimitLap;
		mIsFullSpeed = false;
		mIsRevertPath = IsRevertPath;
		mParameter.InitWithConfig(ID, Info);
		InitCarMesh(mParameter.m_Info.PrefabLow);
		SetActiveDestroy();

		mCenterPath = CenterPath;
		m_PathManager = GameSceneCenterPathManager.Singleton();
		UpdateCloseNode();

		// Random.Range with ints excludes the maximum, so this is 0 to 3. It matches
		// Time.frameCount % 4 in Update, so each car checks its distance once every four frames,
		// on its own frame.
		FixHeightFrame = Random.Range(0, 4);
		FixHeightFactor = 4;

		FixOutPosFactor = Random.Range(0, 3);

		RefreshOutFlagFactor = Random.Range(0, 6);
	}
	// Use this for initialization
	public override void Start () 
	{
		base.Start();

		LastPos = mCurrentTransform.position;
	}
	// 刷新车辆出现标志
	private void UpdateRefresh() 
	{
		// With the default mRefreshDistance of -1, any travelled distance above -1 sets the flag.
		// The flag is never cleared here.
		if (mIsRefresh == false && m_MainPlayer.mCurrentMoveDistance > mRefreshDistance) {
			mIsRefresh = true;
		}
	}
	// 更新距离真实距离
	private void UpdateDistance()
	{
		if (mMainCharacter == null) {
			return;
		}
		// This is a squared distance, so mCheckDistance is a squared value. There is a gap between
		// the two thresholds: with mCheckDistance 10000, the car goes out beyond 13000 and comes
		// back only below 10000, and only while it is not touching another car.
		float tmpDistance = (mCurrentTransform.position - mMainCharacter.position).sqrMagnitude;
		if (m_IsDestroy == false && tmpDistance > mCheckDistance * 1.3f && mIsOut == false) {
			mIsOut = true;
			mMeshTrigger.isTrigger = true;

			mRefreshCount = 0;

			// 关闭所有表现
			for (int i = 0; i < m_CarRender.Length; ++i) {
				m_CarRender[i].enabled = false;
			}

		} else if (m_IsDestroy == false && tmpDistance < mCheckDistance && mIsOut && mIsTouchWithOther == false) {
			mIsOut = false;
			mMeshTrigger.isTrigger = false;

			// 开启所有表现
			for (int i = 0; i < m_CarRender.Length; ++i) {
				m_CarRender[i].enabled = true;
			}
		}
	}

	// 物理系统在这里模拟
	protected override void Update() 
	{
		// A near-zero timeScale or a stopped car skips all movement.
		if (Time.timeScale < 0.05f || m_IsStop) {
			return ;
		}
		if (Time.frameCount % 4 == FixHeightFrame) {
			UpdateDistance();
		}
		UpdateOverTakedTimer(Time.deltaTime);
		if (mIsOut) {
			mRigidBody.Sleep();

			mRefreshCount++;

			// Both checks compare with the same phase value, which is in 0 to 5. The path is
			// re-tested once every 20 frames, and the car moves once every 6 frames.
			if(mRefreshCount % 20 == RefreshOutFlagFactor){
				TestPathNode();			
			}
			if(mRefreshCount % 6 != RefreshOutFlagFactor) return ;

			Vector3 tmpNextPos = GetPointWihtIndex(mIsRevertPath ? (mCurrentCloseIndex - 2) : (mCurrentCloseIndex + 2));
			// The factor of 6 makes up for moving only every sixth frame. For example, speed 220
			// and deltaTime 0.02 give 26.4 units per step. When touching another car, the factor
			// is a random 0 to 5, so it can be 0.
			transform.position += (tmpNextPos - transform.position).normalized * mLimitSpeed * Time.deltaTime * (mIsTouchWithOther ? Random.Range(0, 6) : 6);
			
			// 当超出阈值的时候刷新最近的路径点
			mCarMoveDirector = (mNextCloseNode - mCurrentCloseNode).normalized;
			if (GetIsRefreshPath()) {
				UpdateCloseNode(2);
			}

			transform.LookAt(tmpNextPos);

		} else {
			// 物理模拟
			if (mRigidBody.IsSleeping()) {
				mRigidBody.WakeUp();
			}
			TestPathNode();
			UpdateCar(Time.deltaTime);
			CheckIsOverTakedPlayer();
			base.Update();
		}
	}

	// 快速更新车子的高度
	protected override void FixCarHeight()
	{
		m_CurrentTransform.position = new Vector3(m_CurrentTransform.position.x, mCurrentCloseNode.y, m_CurrentTransform.position.z);
	}


	// 脱离逻辑(当对方使用技能超过玩家的时候会产生银光效果, 表示玩家被超越)
	private void CheckIsOverTakedPlayer()
	{
		if (m_ClosePathNode.IsChild(m_MainPlayer.m_ClosePathNode)) {
			m_MainPlayer.RetainEqual();
		}
		if (m_MainPlayer.GetIsPlayOverTakeEffect(mCurrenMoveSpeed, this)) {
			if (GetMoveSpeed() >= m_MainPlayer.GetMoveSpeed() 
			    && m_MainPlayer.IsAhead(this)) {
				m_MainPlayer.SetOverTakedEffect(true, this, mCurrentTransform.position, mCurrenMoveSpeed);
			}
		}
	}

	/// <summary>
	/// Steering aims three path points ahead, or behind on a reversed path. The wheel angle then
	/// turns mCarMoveDirector before ApplyPosition moves the car.
	/// </summary>
	protected override void UpdateCar(float DeltaTime)
	{
		// Once the game starts, the NPC's top speed scales with the player's HP-based decay value.
		if (this.IsDynimicLimitSpeed == true) {
			// 动态修改当前极限速度
			mLimitSpeed = m_MainPlayer.GetSpeedDecayWithHP() * mParameter.GetMaxSpeed();
		}

		float tmpAngle = OtherTool.GetAngle(OtherTool.ConvertVector3To2(transform.forward), 
		                                    OtherTool.ConvertVector3To2(GetPointWihtIndex(mIsRevertPath ? (mCurrentCloseIndex - 3) : (mCurrentCloseIndex + 3)) - m_CurrentTransform.position));

		SetWheelAngle(tmpAngle);

		// 当距离达到一定范围的时候开始刷新路径点
		if (GetIsRefreshPath()) {
			UpdateCloseNode(3);
		}

		mCurrenMoveSpeed = mLimitSpeed;									// 默认是全速前进
		mRealWheelAngle = mWheelAngle;									// 当前角度
		mCurrentRotateSpeed = mRotateSpeedFactor * 0.9f * mWheelAngle * 0.033f;
		mCarMoveDirector = OtherTool.RotateVector3(mCarMoveDirector, mCurrentRotateSpeed);

		ApplyPosition();
	}

	protected override void OnDrawGizmos() 
	{
		Gizmos.DrawLine(transform.position, m_ClosePathNode.transform.position);
		Gizmos.DrawLine(transform.position, m_NextPathNode.transform.position);
	}

	private Vector3 GetPointWihtIndex(int Index)
	{
		return mCenterPath[GetIndex(Index)];
	}

	/// <summary>
	/// 刷新距离当前最近的路径节点
	/// </summary>
	public void UpdateCloseNode(int SearchRect = 0)
	{
		float tmpDistance = 999999f;
		if (SearchRect == 0) {
			SearchRect = mCenterPath.Count;
		}
		// The search covers SearchRect + 1 indices in the travel direction. For example, index 98
		// on a 100-point path with SearchRect 3 checks 98, 99, 0 and 1.
		int tmpStart = mIsRevertPath ? (mCurrentCloseIndex - SearchRect) : mCurrentCloseIndex;
		int tmpEnd = mIsRevertPath ? (mCurrentCloseIndex) : (mCurrentCloseIndex + SearchRect);
		for (int i = tmpStart; i <= tmpEnd; ++i) {
			Vector3 tmpV3 = mCenterPath[GetIndex(i)] - transform.position;
			float tmpDis = tmpV3.sqrMagnitude;
			if (tmpDis < tmpDistance) {
				mCurrentCloseIndex = GetIndex(i);
				tmpDistance = tmpDis;
			}
		}
		mCurrentCloseNode = mCenterPath[mCurrentCloseIndex];
		mNextCloseNode = mCenterPath[GetIndex(mIsRevertPath ? (mCurrentCloseIndex - 1) : (mCurrentCloseIndex + 1))];
	}
	// 判断开启刷新
	private bool GetIsRefreshPath()
	{
		// The node advances only when the next node is closer than the current one by more than
		// 100 in squared units. This stops it flipping back and forth between two nodes.
		if ((transform.position - mNextCloseNode).sqrMagnitude + 100f < (mCurrentCloseNode - transform.position).sqrMagnitude) {
			return true;
		}
		return false;
	}
	private int GetIndex(int i)
	{
		// Wraps any index onto the loop: -2 becomes 98 and 101 becomes 1 on a 100-point path. This
		// needs a non-empty path.
		while (i < 0) {
			i += mCenterPath.Count;
		}
		return i % mCenterPath.Count;
	}
}
