/*
 * Drives a board-game style lottery screen: a car walks along a path of prize nodes while the
 * player scrolls the map vertically. A roll is requested from the lottery data manager, and the
 * server result arrives through the event system in OnHandleIndianaResult. That handler sets the
 * step count, plays the dice animation, and then StartAction sends the car forward. StopMove
 * restores the buttons afterwards, and PopupEndAward fires once the step counter returns to zero.
 * Touch input and button actions only set m_mapMoveTargetPos, and LateUpdate eases the map toward
 * it each frame. m_isPlaying and m_waittingServer block overlapping actions.
 */
using UnityEngine;
using static zenvodor.protocol.ss2c;
using static zenvodor.protocol.c2ss;
using zenvodor.app.treasure;

public class UILotteryNew : UIBase
{

	public UILotteryCar m_car;
	public GameObject m_map;
	public UIButton m_seizeButton;			//扫荡按钮
	public UILabel m_diamondCost;			//每次几钻石
	public UIButton m_honorButton;			//荣誉送份
	public UILabel m_honorCost;				//荣誉
	public UILabel m_txtHonorPoint;         //获得的荣誉值
	public UIButton m_gameButton;			//玩游戏领免费道
	public UILotteryDice m_dice;
	public UILottery_RotateDice m_dice2;
	public GameObject m_diceBase;			//骰子
	public UIAnchor m_pointAnchor;
	public UIAnchor m_originAnchor;
	public UISprite m_packIcon;				//背包Icon
	public UILabel m_txtGetItem;			//获得物品
	public UIButton m_arrowBtn;				//回顶部

	/// <summary>
	/// Set when the step counter resets to zero mid-animation, so the end award waits for StopMove
	/// instead of interrupting the car.
	/// </summary>
	private bool m_needComeBackStartPoint = false;

	/// <summary>
	/// Start-time positions of map and car; MoveMap and OnClickComeBack measure offsets from these.
	/// </summary>
	private Vector3 m_mapPosition;
	private Vector3 m_carPosition;

	public static UILotteryNew m_instance;

	public LotteryConfigInfo config;

	public bool m_canControlMap = true;
	public static float m_mapMoveSpeed = 0.018f;
	/// <summary>
	/// Target the map eases toward in LateUpdate; every writer passes it through HandlePos so it
	/// stays in bounds.
	/// </summary>
	private Vector3 m_mapMoveTargetPos;
	private Vector3 m_mapMoveBeforePos;

	/// <summary>
	/// Board index before the latest roll; config lookups use this index plus one.
	/// </summary>
	private uint		m_beforePos = 0;
	private uint		m_moveStep = 0;

	/// <summary>
	/// m_isPlaying spans the dice and car animation until AllEffectPlayFinished; m_waittingServer
	/// spans a sent treasure request until its result arrives.
	/// </summary>
	private bool m_isPlaying = false;
	private bool m_waittingServer = false;
	/// <summary>
	/// Toggle for the arrow button: true means the next press scrolls to the top, false means it
	/// returns to the car.
	/// </summary>
	private bool arrowToTop=true;
	void Start()
	{
		SetTitle(Localization.Get("TITLE_2"));

		int currentIndex = (int)DataUserManager.Singleton().GetUserInfo().treasure_step_count;

		m_beforePos = DataUserManager.Singleton().GetUserInfo().treasure_step_count;

		m_carPosition = m_car.transform.localPosition;
		m_mapPosition = m_map.transform.localPosition;

		m_dice.gameObject.SetActive(false);

		SetRemainLotteryCount();
		SetHonorLotteryCount();

		// Places the car on the node whose PathID matches the saved step count, so a reopened
		// screen resumes where the player stopped.
		m_car.SetCurrentNode(DataConfigLottery.Singleton().GetConfigByIndex((uint)(currentIndex)).PathID);

		m_dice.Init();

		// MoveMap needs m_carPosition and m_mapPosition captured above, so it must come after
		// them.
		MoveMap();
		OtherTool.SetLayer(m_dice.gameObject, LayerMask.NameToLayer("SkyBox"));


		m_canControlMap = true;

		SetHonnorPoint();

	}

	void Update()
	{
		if (!m_canControlMap) 
		{
			return;
		}

		if( Input.touchCount > 0 )
		{
			Vector2 touchPosition = Input.GetTouch(0).position;
			Camera cameraForLayer = NGUITools.FindCameraForLayer(base.gameObject.layer);
			// Began records the drag start so HaneldInertia can measure how far this drag moved
			// the target.
			if( Input.GetTouch(0).phase == TouchPhase.Began )
			{
				m_mapMoveBeforePos = m_mapMoveTargetPos;
			}
			else if( Input.GetTouch(0).phase == TouchPhase.Moved )
			{
				m_touchDeltaPosition = Input.GetTouch(0).deltaPosition;
				ControlMoveMap();
			}
			else if( Input.GetTouch(0).phase == TouchPhase.Ended )
			{
				HaneldInertia();
			}
		}
	}

	/// <summary>
	/// Eases the map a fraction of the remaining distance each frame; at 0.02 s per frame the
	/// factor is 0.06, and Clamp01 stops overshoot on long frames.
	/// </summary>
	void LateUpdate()
	{
		Vector3 v = m_map.transform.localPosition;
		v.x = Mathf.Lerp(v.x, m_mapMoveTargetPos.x, Mathf.Clamp01(Time.deltaTime * 3.0f));
		v.y = Mathf.Lerp(v.y, m_mapMoveTargetPos.y, Mathf.Clamp01(Time.deltaTime * 3.0f));
		m_map.transform.localPosition = v;
	}

	void Awake()
	{
		m_needComeBackStartPoint = false;
		// Other code reaches this screen through the static instance; it is set in Awake so it
		// exists before any Start runs.
		m_instance = this;
		m_dice.gameObject.SetActive(false);
		m_diceBase.gameObject.SetActive(false);
	}

	void OnEnable()
	{
		RegistEvent(GameEvent.WebEvent.kMSGIDX_TREASURE_RESULT, OnHandleIndianaResult);
		RegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)WebData.UserField.indiana_frequency, OnChangeLotteryCount);
		RegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)WebData.UserField.honor_indiana_frequency, OnChangeLotteryCount);
		RegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)WebData.UserField.indiana_honour_count, OnChangeHonorCost);
		RegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)WebData.UserField.honor, OnChangeHonorPoint);
		RegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)WebData.UserField.indiana_step_count, OnChangeLotteryPos);
		RegistEvent(GameEvent.EventLottery.EVENT_LOTTERY_COMEBACK, OnClickComeBack);
	}

	void OnDisable()
	{
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_TREASURE_RESULT, OnHandleIndianaResult);
		UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)WebData.UserField.indiana_frequency, OnChangeLotteryCount);
		UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)WebData.UserField.honor_indiana_frequency, OnChangeLotteryCount);
		UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)WebData.UserField.indiana_honour_count, OnChangeHonorCost);
		UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)WebData.UserField.honor, OnChangeHonorPoint);
		UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)WebData.UserField.indiana_step_count, OnChangeLotteryPos);
		UnRegistEvent(GameEvent.EventLottery.EVENT_LOTTERY_COMEBACK, OnClickComeBack);
	}

	/// <summary>
	/// Free rolls are used before diamond rolls. Map dragging stays off only if the request was
	/// sent, and it is switched back on when the result arrives.
	/// </summary>
	public void OnClickSeizeButton()
	{
		if(m_isPlaying)
		{
			return;
		}

		if (m_waittingServer) {
			return;
		}

		bool result = false;

		if(LotteryDataManager.instance.LotteryFreeCount > 0)
		{
			result = LotteryDataManager.instance.reqTreasure(TreasureModeType.TYPE_1,true);
		}
		else
		{
			if(!LotteryDataManager.instance.CanDiamondLottery (true))
				return;
			// Puts the title panel into its "minus" mode before the diamond request;
			// AllEffectPlayFinished later resets it with "null".
			m_TitlePanelControl.SteUpdateMode("minus",false);
			result = LotteryDataManager.instance.reqTreasure(TreasureModeType.TYPE_2,true);
		}

		m_canControlMap = !result;
		MoveMap();

		if (result) {
			m_waittingServer = true;
		}
	}
		
	public void OnClickHonorButton()
	{
		
	}

	/// <summary>
	/// Callback handed to the rotating dice in PlayDiceAnimation; it starts the car once the roll
	/// animation ends.
	/// </summary>
	public object DicePlayFinished(object arg)
	{
		StartAction();
		return null;
	}

	public void OnClickPackButton()
	{
		if (m_isPlaying) {
			return;
		} 

		SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI,"UIPack");
	}

	public void OnClickPlayGameButton()
	{
		if(m_isPlaying)
		{
			return;
		}

		SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIDistanceChallengeInterface");
	}


	public void OnClickTop()
	{
		if (m_isPlaying) {
			return;
		}

		MoveTop ();
	}

	void OnClickReturn()
	{
		LogManager.Log("返回！");
		SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UILottery");
	}

	/// <summary>
	/// Shifts the map start position by the car's offset from its own start, so the car keeps its
	/// place on screen; a car 300 units up gives a map target 300 units down, then clamped.
	/// </summary>
	public void MoveMap()
	{
		if (m_car) 
		{
			float disX = m_car.transform.localPosition.x - m_carPosition.x;
			float disY = m_car.transform.localPosition.y - m_carPosition.y;
			
			float mapX = m_mapPosition.x - disX;
			float mapY = m_mapPosition.y - disY;
			m_mapMoveTargetPos = HandlePos(new Vector3(mapX, mapY, 0));
		}
	}

	/// <summary>
	/// First press scrolls to the top bound (-350, -1400) and plays the arrow rotation forward; the
	/// next press calls MoveCar, which recentres on the car and plays it in reverse.
	/// </summary>
	public void MoveTop()
	{
		if(arrowToTop)
		{
			arrowToTop=false;
		m_mapMoveTargetPos = HandlePos(new Vector3(-350, -1400, 0));

		
			TweenRotation m = m_arrowBtn.GetComponentInChildren<TweenRotation>();
		
		if (m!=null) 
		{
				m.enabled = true;
				m.PlayForward();
			}
		}
		else
		{
			arrowToTop=true;
			MoveCar();
		}
	}

	public void MoveCar()
	{
		MoveMap();
		TweenRotation m = m_arrowBtn.GetComponentInChildren<TweenRotation>();
		if (m!=null) 
		{
			m.enabled = true;
			m.PlayReverse();
		}
	}

	/// <summary>
	/// Ignores the incoming x and always returns x = -350, so the map only scrolls vertically; y is
	/// clamped to [-1400, 2700], so 3000 becomes 2700.
	/// </summary>
	private Vector3 HandlePos(Vector3 pos)
	{
		float minX = -350;

		float y = Mathf.Max(-1400, Mathf.Min(pos.y, 2700));
		Vector3 v = new Vector3(minX, y, 0);
		return v;
	}

	private Vector2 m_touchDeltaPosition;
	/// <summary>
	/// 控制地图的移动
	/// </summary>
	private void ControlMoveMap()
	{
		float x = 0;
		// Only vertical drag is used; a 100-pixel delta moves the map 1.8 units at the default
		// speed.
		float y = m_touchDeltaPosition.y * m_mapMoveSpeed;
		Transform t = m_map.transform;
		t.Translate(x, y, 0);

		// The transform moves straight away, but the clamped target lets LateUpdate pull it back
		// inside the bounds.
		m_mapMoveTargetPos = HandlePos(t.localPosition);
	}

	/// <summary>
	/// 处理按下后的惯性
	/// </summary>
	private void HaneldInertia()
	{
		// Extrapolates past the drag by 0.18 of its length at the default speed: a drag that moved
		// the target 500 units adds 90 more before clamping.
		Vector2 delta = m_mapMoveTargetPos - m_mapMoveBeforePos;
		Vector3 v = new Vector3(m_mapMoveTargetPos.x + delta.x * m_mapMoveSpeed * 10, m_mapMoveTargetPos.y + delta.y * m_mapMoveSpeed * 10, 0);
		m_mapMoveTargetPos = HandlePos(v);
	}

	/// <summary>
	/// 停止地图移动后回调方法 
	/// </summary>
	public void StopMove()
	{
		m_canControlMap = true;
		if (m_seizeButton != null) {
			m_seizeButton.gameObject.SetActive(true);
		}
		if (m_honorButton != null) {
			m_honorButton.gameObject.SetActive(true);
		}
		if (m_gameButton != null) {
			m_gameButton.gameObject.SetActive(true);
		}
		if (m_diceBase != null) {
			m_diceBase.gameObject.SetActive(false);
		}

		if(m_needComeBackStartPoint)
		{
			PopupEndAward();
		}
	}

	private void SetRemainLotteryCount()
	{
		DataUserInfo m_userInfo = DataUserManager.Singleton().GetUserInfo();

		uint freeCount = LotteryDataManager.instance.LotteryFreeCount;

		if(freeCount>0)
		{
			m_diamondCost.text = "可免费夺宝" + (freeCount)+"次";
		} else 
		{
			m_diamondCost.text = Localization.Get("CURRENCY_DIAMOND") + DataConfigGame.IndianaDiamond;
		}
	}

	private void SetHonorLotteryCount()
	{
		DataUserInfo m_userInfo = DataUserManager.Singleton().GetUserInfo();
		// Each operand is cast to int before multiplying, so a ratio of 10 with 3 previous honour
		// rolls shows 30.
		int honorCost = (int)DataConfigGame.LotteryHonorRatio * (int)m_userInfo.treasure_honour_count;
		m_honorCost.text = Localization.Get("UILottery_10") + honorCost;
	}

	private void SetHonnorPoint()
	{
		DataUserInfo m_userInfo = DataUserManager.Singleton().GetUserInfo();
		m_txtHonorPoint.text = Localization.Get("UILottery_9") + m_userInfo.honor.ToString();
	}
	/// <summary>
	/// 播放摇色子
	/// </summary>
	private void PlayDiceAnimation()
	{
		// A zero step means the car stays put, so only map control is restored and no animation
		// starts.
		if (m_moveStep <= 0) {
			m_canControlMap = true;
			return;
		}

		m_isPlaying = true;
		m_diceBase.gameObject.SetActive(true);

		// m_dice2 shows the server-chosen number and calls DicePlayFinished when done; the buttons
		// hide until StopMove shows them again.
		m_dice2.SetStartDiceWithNumbet((int)m_moveStep, DicePlayFinished);
		SoundManager.Singleton().m_SoundEffect.Play(SoundID.LOTTERY_ROLL_DICE);
		m_seizeButton.gameObject.SetActive(false);
		m_honorButton.gameObject.SetActive(false);
		m_gameButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// 设置骰子显示
	/// </summary>
	private void SetDice()
	{
		m_dice.SetDicePoint(m_moveStep);
		m_dice.gameObject.SetActive(true);
		OtherTool.SetLayer(m_dice.gameObject, LayerMask.NameToLayer("SkyBox"));
	}

	private void DiceFinished()
	{
		Invoke("StartAction", 1.0f);
	}

	private void StartAction()
	{
		// m_beforePos already holds the new index here, so m_beforePos - m_moveStep is the old
		// one. From index 3 rolling to 7, the car moves PathID(8) - PathID(4) path nodes.
		uint step = DataConfigLottery.Singleton().GetLotteryConfigInfo(m_beforePos + 1).PathID - DataConfigLottery.Singleton().GetLotteryConfigInfo(m_beforePos - m_moveStep + 1).PathID;
		m_car.GoToTargetPoint(step);
		m_dice.gameObject.SetActive(false);
	}

	private void PopupEndAward()
	{
		SoundManager.Singleton().m_SoundEffect.Play(SoundID.LOTTERY_GET_GIRL);
		m_needComeBackStartPoint = false;
		// Resets the local index along with the server-side step counter so the next roll's step
		// count starts from zero.
		m_beforePos = 0;
		AllEffectPlayFinished();
		SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UILotteryAward");
	}

	private object OnHandleIndianaResult(object pSender)
	{
		RepTreasureResult m_treasureReuslt = pSender as RepTreasureResult;

		if (m_treasureReuslt != null)
		{
			LogManager.Log("夺宝索引" + m_treasureReuslt.lattice_index);

			// The server sends the absolute landing index; the difference from the previous index
			// becomes the dice value.
			m_moveStep = m_treasureReuslt.lattice_index - m_beforePos;
			m_beforePos = m_treasureReuslt.lattice_index;
			LotteryConfigInfo tPrize = DataConfigLottery.Singleton().GetLotteryConfigInfo(m_beforePos + 1);
			// Flags whether the destination prize is a car the player already owns, for the car
			// component to act on.
			m_car.m_IsOwnCar = tPrize != null && tPrize.isCar && DataUserManager.Singleton().GetUserCarPort().GetIsOwnCar(tPrize.Item_ID);

			PlayDiceAnimation();
		}
		else
		{
			m_canControlMap = true;
		}
		// Cleared on both branches so a null or failed result does not lock the seize button.
		m_waittingServer = false;

		DataUserInfo m_userInfo = DataUserManager.Singleton().GetUserInfo();
		return null;
	}

	private object OnChangeLotteryCount(object pSender)
	{
		SetRemainLotteryCount();
		return null;
	}

	private object OnChangeHonorCost(object pSender)
	{
		SetHonorLotteryCount();
		return null;
	}

	private object OnChangeHonorPoint(object pSender)
	{
		SetHonnorPoint();
		return null;
	}

	private object OnChangeLotteryPos(object pSender)
	{
		// A step count of zero means the board has been completed and the car sent home.
		if (DataUserManager.Singleton().GetUserInfo().treasure_step_count == 0) {//小车回初始位置

			if(m_isPlaying)
			{
				m_needComeBackStartPoint = true;
			}
			else
			{
				PopupEndAward();
			}
		}
		return null;
	}

	private object OnClickComeBack(object pSender)
	{
		// Snaps the car and the map target back to their Start positions before the car resets its
		// own node state.
		m_car.transform.localPosition = m_carPosition;
		m_mapMoveTargetPos = HandlePos(m_mapPosition);
		m_car.ComeBackStartPoint();
		return null;
	}

	/// <summary>
	/// 打开包裹播放放大动画
	/// </summary>
	public void PlayPackScale()
	{
		TweenScale_Extern m_tween = m_packIcon.GetComponent<TweenScale_Extern>();
		m_tween.enabled = true;
		m_tween.ResetToBeginning();
		m_tween.Play();

		PlayGetItemEffect();
	}
	//播放获得道具
	private void PlayGetItemEffect()
	{
		if(config != null)
		{
			ItemConfigInfo item = DataConfigItem.Singleton().getItemConfigInfo(config.Item_ID);
			if(item != null)
			{
				m_txtGetItem.text = "获得" + item.colorName + " X " + config.Item_Value;
				TweenAlpha_Extern alpha = m_txtGetItem.GetComponent<TweenAlpha_Extern>();
				if(alpha != null)
				{
					alpha.enabled = true;
					alpha.ResetToBeginning();
					alpha.PlayForward();
				}

				TweenPosition_Extern position = m_txtGetItem.GetComponent<TweenPosition_Extern>();
				if (position != null)
				{
					position.enabled = true;
					position.ResetToBeginning();
					position.PlayForward();
				}

				TweenScale_Extern tween = m_txtGetItem.GetComponent<TweenScale_Extern>();
				if (tween != null)
				{
					tween.enabled = true;
					tween.ResetToBeginning();
					tween.PlayForward();
				}
				m_txtGetItem.gameObject.SetActive(true);
				
				// The text is hidden again after 1.2 s by name-based Invoke, so renaming
				// InitGetItemEffect silently stops the hide.
				Invoke("InitGetItemEffect", 1.2f);
			}
		}
	}

	private void InitGetItemEffect()
	{
		m_txtGetItem.gameObject.SetActive(false);
	}

	/// <summary>
	/// Ends the playing state that PlayDiceAnimation started and resets the title panel mode,
	/// re-enabling the pack, game and top buttons.
	/// </summary>
	public void AllEffectPlayFinished()
	{
		m_TitlePanelControl.SteUpdateMode("null",true);
		m_isPlaying = false;
	}
}
