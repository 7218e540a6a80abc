/*
 * Owns every screen under the UI root and the stack of screens on display. Other code raises
 * events, and the handlers turn them into ShowUI and HideUI; GetUI loads or creates a screen and
 * records it in m_UIList. m_ShowList is the display stack, and its last live, active entry is the
 * current screen; showing a screen that is already in the stack hides every screen above it. Scene
 * changes take two steps: EVENT_SCENE_WILL_LOAD records the screens that belong to the old scene,
 * and game state 2 hides them. The class also drives tip dialogs, floating text, loading overlays
 * and touch toggling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static GameEvent;

/// <summary>
/// UIManager, 界面管理器. 放在 UI 根 (UI 相机) 上, 按名字显示和隐藏界面 (EVENT_UI_SHOW_UI / EVENT_UI_HIDE_UI),
/// 显示小提示 (UITip), 飘字提示, 加载遮挡和透明加载.
/// 界面来自 Resources 下 "UI/界面名" 的预制; 没有预制时, 是一个以界面名命名的占位物体, 加上界面的类.
/// </summary>
public class UIManager : Controller
{
	/// <summary>
	/// Prefix inside Resources for both the screen prefabs and the loading-overlay prefabs, e.g.
	/// "UI/UIChat".
	/// </summary>
	public const string UI_PREFAB_PATH = "UI/";

	/// <summary>
	/// 名字和类名不同的界面: 界面名 -> 它的预制上的类.
	/// </summary>
	private static readonly Dictionary<string, string> m_ClassOfUI = new Dictionary<string, string>
	{
		{ "UIClassicGetReward", "UIClassicRaceGetReward" },
		{ "UIClassicRacingSelectionInterface", "UIClassicRaceSelectionInterface" },
		{ "UIClassicRacingStartInterface", "UIClassicRacingStartControl" },
		{ "UIDailyRewardLevelInterface", "UIDailyRewradLevelInterface" },
		{ "UIDailyRewardRacingInterface", "UIDailyRewardRaceInterface" },
		{ "UIDailyRwardRacingStartInterface", "UIDailyRewardRacingStartInterface" },
		{ "UIDailyRewardCarSelection", "UIOnlineSelectCar" },
		{ "UIRelayRaceSelectionCar", "UISelectCarInterface" },
		{ "UIFleet2", "UIFleet2Main" },
		{ "UIFleetDonate", "UIFleet2Donate" },
		{ "UIFleetMaintain", "UIFleet2Maintain" },
		{ "UIFleetPlacard", "UIFleet2SetPlacard" },
		{ "UIFleetUpgrade", "UIFleet2Upgrade" },
		{ "UIFleetUpgradeTip", "UIFleet2UpgradeTip" },
		{ "UIGameStoryInterface", "UIGameStoryControl" },
		{ "UIGetNewCarInterface", "UIGetNewCar" },
		{ "UIGetNewCarInterface_GreenHand", "UIGetNewCar_GreenHand" },
		{ "UIItemComposeBox", "UIItemCompose" },
		{ "UIItemInfoBox", "UIItemInfoShow" },
		{ "UILottery", "UILotteryNew" },
		{ "UILogo", "UIShowLogo" },
		{ "UIMainGame", "UIMainGame_B" },
		{ "UIMainGame_GreenHand_Gril_Hint", "UIMainGame_GreenHand_Hint" },
		{ "UIOnlineRaceCarSelection", "UIOnlineSelectCar" },
		{ "UIOnlineRaceModelSelection", "UIOnlineRaceModelSlection" },
		{ "UIPPCreateCharacter", "UICreateCharacter" },
		{ "UIPlayerDetailInfo", "UIPlayerInfoPanel" },
		{ "UIRankInFriendsInterface", "UIRankInfriendsInterface" },
		{ "UIRelayRaceInterface", "UIRelayRaceControl" },
		{ "UIResultRankAnimation_B", "UIResultRankAnimation" },
		{ "UIRewardRuleInterface", "UIRaceRewardRule" },
		{ "UIShopBuyMater", "ShopBuyMaterView" },
		{ "UIShowActivitylInterface", "UIShowActivity" },
		{ "UIShowCarDetailInterface", "UIShowCarDetail" },
	};

	private static UIManager m_Instance;

	//所有创建过的界面
	private Dictionary<string, UIBase> m_UIList = new Dictionary<string, UIBase>();
	//显示中的界面, 最后一个是当前界面
	private List<UIBase> m_ShowList = new List<UIBase>();
	//显示中的小提示
	private List<KeyValuePair<GameObject, UITipShowInfo>> m_TipList = new List<KeyValuePair<GameObject, UITipShowInfo>>();

	private GameObject m_LoadingBlock;
	private GameObject m_LoadingTransparent;
	private GameObject m_TipText;
	/// <summary>
	/// Counts each floating-text show, so that only the timer of the latest show hides the text.
	/// </summary>
	private int m_TipTextCount;

	/// <summary>
	/// Returns null until some UIManager has run Awake; if there are several, the last one to run
	/// Awake is returned.
	/// </summary>
	static public UIManager Singleton()
	{
		return m_Instance;
	}

	void Awake()
	{
		m_Instance = this;
	}

	void OnEnable()
	{
		// Handlers stay registered only while this component is enabled; a disabled manager
		// ignores all of these events.
		RegistEvent(UIEvent.EVENT_UI_SHOW_UI, OnHandleShowUI);
		RegistEvent(UIEvent.EVENT_UI_HIDE_UI, OnHandleHideUI);
		RegistEvent(UIEvent.EVENT_UI_SHOW_UITIP, OnHandleShowUITip);
		RegistEvent(UIEvent.EVENT_UI_HIDE_UITIP_BY_TAG, OnHandleHideUITipByTag);
		RegistEvent(UIEvent.EVENT_UI_SHOW_UITIPTEXT, OnHandleShowUITipText);
		RegistEvent(UIEvent.EVENT_UI_HIDE_UITIPTEXT, OnHandleHideUITipText);
		RegistEvent(UIEvent.EVENT_UI_SHOW_LOADING_BLOCK, OnHandleShowLoadingBlock);
		RegistEvent(UIEvent.EVENT_UI_HIDE_LOADING_BLOCK, OnHandleHideLoadingBlock);
		RegistEvent(UIEvent.EVENT_UI_SHOW_LOADING_TRANSPARENT, OnHandleShowLoadingTransparent);
		RegistEvent(UIEvent.EVENT_UI_HIDE_LOADING_TRANSPARENT, OnHandleHideLoadingTransparent);
		RegistEvent(UIEvent.EVENT_UI_COULD_TOUCH, OnHandleCouldTouch);
		RegistEvent(UIEvent.EVENT_UI_COULD_NOT_TOUCH, OnHandleCouldNotTouch);
		RegistEvent(UIEvent.EVENT_UI_DESTROY_ALL_UI, OnHandleDestroyAllUI);
		RegistEvent(SceneEvent.EVENT_SCENE_WILL_LOAD, OnHandleSceneWillLoad);
		RegistEvent(UIEvent.EVENT_UI_SHOW_LOADING_GAMESTATE_CHANGE, OnHandleGameStateChange);
	}

	void OnDisable()
	{
		UnRegistEvent(UIEvent.EVENT_UI_SHOW_UI, OnHandleShowUI);
		UnRegistEvent(UIEvent.EVENT_UI_HIDE_UI, OnHandleHideUI);
		UnRegistEvent(UIEvent.EVENT_UI_SHOW_UITIP, OnHandleShowUITip);
		UnRegistEvent(UIEvent.EVENT_UI_HIDE_UITIP_BY_TAG, OnHandleHideUITipByTag);
		UnRegistEvent(UIEvent.EVENT_UI_SHOW_UITIPTEXT, OnHandleShowUITipText);
		UnRegistEvent(UIEvent.EVENT_UI_HIDE_UITIPTEXT, OnHandleHideUITipText);
		UnRegistEvent(UIEvent.EVENT_UI_SHOW_LOADING_BLOCK, OnHandleShowLoadingBlock);
		UnRegistEvent(UIEvent.EVENT_UI_HIDE_LOADING_BLOCK, OnHandleHideLoadingBlock);
		UnRegistEvent(UIEvent.EVENT_UI_SHOW_LOADING_TRANSPARENT, OnHandleShowLoadingTransparent);
		UnRegistEvent(UIEvent.EVENT_UI_HIDE_LOADING_TRANSPARENT, OnHandleHideLoadingTransparent);
		UnRegistEvent(UIEvent.EVENT_UI_COULD_TOUCH, OnHandleCouldTouch);
		UnRegistEvent(UIEvent.EVENT_UI_COULD_NOT_TOUCH, OnHandleCouldNotTouch);
		UnRegistEvent(UIEvent.EVENT_UI_DESTROY_ALL_UI, OnHandleDestroyAllUI);
		UnRegistEvent(SceneEvent.EVENT_SCENE_WILL_LOAD, OnHandleSceneWillLoad);
		UnRegistEvent(UIEvent.EVENT_UI_SHOW_LOADING_GAMESTATE_CHANGE, OnHandleGameStateChange);
	}

	/// <summary>
	/// 当前界面: 最后显示的、还在显示中的界面.
	/// </summary>
	public UIBase GetCurrentUI()
	{
		// Scans from the top of the stack and skips destroyed entries and inactive ones, so a
		// screen deactivated elsewhere is not treated as current.
		for (int i = m_ShowList.Count - 1; i >= 0; i--)
		{
			if (m_ShowList[i] != null && m_ShowList[i].gameObject.activeSelf)
				return m_ShowList[i];
		}
		return null;
	}

	/// <summary>
	/// 显示中的名为 vName 的界面, 没有则为 null.
	/// </summary>
	public UIBase GetCurrentUIWithName(string vName)
	{
		foreach (UIBase tUI in m_ShowList)
		{
			if (tUI != null && tUI.gameObject.activeSelf && tUI.name == vName)
				return tUI;
		}
		return null;
	}

	/// <summary>
	/// Screens whose ShowUI call is still running; used to stop a screen's ShowUI from re-entering
	/// itself.
	/// </summary>
	private readonly List<UIBase> m_Showing = new List<UIBase>();

	public UIBase ShowUI(string vName, object pSender)
	{
		UIBase tUI = GetUI(vName);
		if (tUI == null)
			return null;
		// 显示中的界面下面的界面: 返回到它, 它上面的界面隐藏 (从上往下)
		int tIndex = m_ShowList.IndexOf(tUI);
		if (tIndex >= 0)
		{
			// A copy is taken because HideUI removes entries from m_ShowList during the loop.
			List<UIBase> tAbove = m_ShowList.GetRange(tIndex + 1, m_ShowList.Count - tIndex - 1);
			for (int i = tAbove.Count - 1; i >= 0; i--)
			{
				if (tAbove[i] != null)
					HideUI(tAbove[i].name);
			}
		}
		// Remove followed by Add moves the screen to the top; for a screen not yet in the list,
		// Remove does nothing.
		m_ShowList.Remove(tUI);
		m_ShowList.Add(tUI);
		// Records the screen as shown in this scene, for OnHandleSceneWillLoad.
		if (!m_SceneUIList.Contains(tUI))
			m_SceneUIList.Add(tUI);
		tUI.gameObject.SetActive(true);
		// A screen that asks for itself again while it is being shown (the channel login screens' logout re-shows the
		// login screen) is already showing.
		if (m_Showing.Contains(tUI))
			return tUI;
		m_Showing.Add(tUI);
		try
		{
			tUI.ShowUI(pSender);
		}
		finally
		{
			// Because of the finally block, the entry is cleared even if ShowUI throws, so later
			// shows of this screen still run.
			m_Showing.Remove(tUI);
		}
		return tUI;
	}

	public void HideUI(string vName)
	{
		UIBase tUI;
		// Names that are unknown or already destroyed are ignored.
		if (!m_UIList.TryGetValue(vName, out tUI) || tUI == null)
			return;
		// 隐藏的界面被销毁 (UIBase.HideUI), 再显示时是一个新的界面
		m_UIList.Remove(vName);
		// m_SceneUIList keeps the destroyed reference; the scene-change code skips such entries by
		// checking for null and for membership in m_ShowList.
		m_ShowList.Remove(tUI);
		tUI.HideUI(vName);
	}

	/// <summary>
	/// 名为 vName 的界面, 没有 (或已隐藏) 时创建: 预制 "UI/界面名", 否则占位物体加上界面的类.
	/// </summary>
	private UIBase GetUI(string vName)
	{
		UIBase tUI;
		// A cached instance that is still alive is reused; a destroyed one compares equal to null
		// and is rebuilt.
		if (m_UIList.TryGetValue(vName, out tUI) && tUI != null)
			return tUI;

		string tClassName;
		// Names not in m_ClassOfUI use their own name as the class name; for example, "UIMainGame"
		// gets the class UIMainGame_B. Two names map to UIOnlineSelectCar, and each still gets its
		// own object keyed by its name.
		if (!m_ClassOfUI.TryGetValue(vName, out tClassName))
			tClassName = vName;

		GameObject tPrefab = Resources.Load<GameObject>(UI_PREFAB_PATH + vName);
		GameObject tObject = tPrefab != null ? (GameObject)Instantiate(tPrefab) : GameObject.CreatePlaceholder(vName);
		tObject.name = vName;
		tObject.transform.parent = transform;
		tObject.transform.localPosition = Vector3.zero;
		tObject.transform.localScale = Vector3.one;
		// When a prefab is found, its own UIBase is used; the class from the name is added only if
		// the object has no UIBase.
		if (tPrefab != null)
			tUI = tObject.GetComponent<UIBase>();
		if (tUI == null)
			tUI = tObject.AddComponent(tClassName) as UIBase;
		// If the type does not exist or is not a UIBase, the object is destroyed and null is
		// returned, so ShowUI also returns null.
		if (tUI == null)
		{
			LogManager.LogError("UIManager: no UI class for " + vName);
			Destroy(tObject);
			return null;
		}
		m_UIList[vName] = tUI;
		return tUI;
	}

	object OnHandleShowUI(object pSender)
	{
		// The payload is either a ShowUIInfo or a plain name string; any other type throws
		// InvalidCastException on the string cast.
		ShowUIInfo tInfo = pSender as ShowUIInfo;
		if (tInfo != null)
			ShowUI(tInfo.UIName, tInfo.pSender);
		else
			ShowUI((string)pSender, null);
		return null;
	}

	object OnHandleHideUI(object pSender)
	{
		HideUI((string)pSender);
		return null;
	}

	object OnHandleDestroyAllUI(object pSender)
	{
		// Destroys every screen and every tip; the loading overlays and the floating text object
		// are kept.
		foreach (UIBase tUI in m_UIList.Values)
		{
			if (tUI != null)
				Destroy(tUI.gameObject);
		}
		m_UIList.Clear();
		m_ShowList.Clear();
		foreach (KeyValuePair<GameObject, UITipShowInfo> tTip in m_TipList)
			Destroy(tTip.Key);
		m_TipList.Clear();
		return null;
	}

	//本场景里显示过的界面
	private List<UIBase> m_SceneUIList = new List<UIBase>();
	//场景切换时要随旧场景隐藏的界面 (切换中时不为 null)
	private List<UIBase> m_OldSceneUIList;

	/// <summary>
	/// 场景将切换 (GameSceneManager, 新关卡在 GlobalCacheValueManager.m_LastDataLevelSendInfo): 离开比赛时, 比赛里显示过的
	/// 界面随它隐藏; 从主场景进入比赛 (主类型不是主场景的 12) 时, 开始它的界面 (当前界面) 隐藏, 它下面的界面留着 (返回时
	/// 再显示). 旧场景销毁前的再次切换不改变它们.
	/// </summary>
	object OnHandleSceneWillLoad(object pSender)
	{
		// A change is already pending, so the set of screens recorded first is kept.
		if (m_OldSceneUIList != null)
			return null;
		GameSceneBase tLevel = GameSceneManager.Singleton().mCurrentLevel;
		DataLevelSendInfo tNext = GlobalCacheValueManager.m_LastDataLevelSendInfo as DataLevelSendInfo;
		// If the current level is GameSceneMainGame, every screen shown in this scene is recorded;
		// otherwise, given a level, a next level whose MainType is not 12, and a current screen,
		// only that screen is recorded; in all other cases nothing is recorded.
		if (tLevel is GameSceneMainGame)
			m_OldSceneUIList = m_SceneUIList;
		else if (tLevel != null && tNext != null && tNext.MainType != 12 && GetCurrentUI() != null)
			m_OldSceneUIList = new List<UIBase> { GetCurrentUI() };
		else
			m_OldSceneUIList = new List<UIBase>();
		// Screens shown from now on belong to the new scene. The old list object is replaced, not
		// cleared, so m_OldSceneUIList can still refer to it.
		m_SceneUIList = new List<UIBase>();
		return null;
	}

	/// <summary>
	/// 旧场景销毁时 (状态 2): 随旧场景的界面隐藏, 当前界面除外.
	/// </summary>
	object OnHandleGameStateChange(object pSender)
	{
		// Acts only on a boxed int payload equal to 2, and only while a change is pending.
		if (!(pSender is int) || (int)pSender != 2 || m_OldSceneUIList == null)
			return null;
		// The current screen is spared even when it is in the recorded list.
		UIBase tCurrent = GetCurrentUI();
		foreach (UIBase tUI in m_OldSceneUIList)
		{
			if (tUI != null && tUI != tCurrent && m_ShowList.Contains(tUI))
				HideUI(tUI.name);
		}
		// Clearing this lets the next EVENT_SCENE_WILL_LOAD record a new set.
		m_OldSceneUIList = null;
		return null;
	}

	#region UITip
	/// <summary>
	/// 小提示: 标题, 内容, 按钮; 点击按钮关闭提示, 以按钮的下标回调 (m_Delegate 的 OnUITipButtonClicked, 和 m_CallBack).
	/// </summary>
	object OnHandleShowUITip(object pSender)
	{
		UITipShowInfo tInfo = (UITipShowInfo)pSender;
		// Each tip is a new object, so several tips can be open at once.
		GameObject tTip = GameObject.CreatePlaceholder("UITip");
		tTip.transform.parent = transform;
		tTip.transform.Find("Title").GetComponent<UILabel>().text = tInfo.m_Title;
		UILabel tMessage = tTip.transform.Find("Message").GetComponent<UILabel>();
		tMessage.text = tInfo.m_Message;
		tMessage.pivot = tInfo.m_Pivot;
		tMessage.fontSize = tInfo.m_FontSize;
		string[] tHintArray = tInfo.m_HintArray != null ? tInfo.m_HintArray : new string[0];
		for (int i = 0; i < tHintArray.Length; i++)
		{
			// Needs a child named Button_i for every hint; for example, two hints use Button_0 and
			// Button_1.
			GameObject tButton = tTip.transform.Find("Button_" + i).gameObject;
			tButton.transform.Find("Label").GetComponent<UILabel>().text = tHintArray[i];
			UIEventListener.Get(tButton).onClick = OnClickTipButton;
		}
		m_TipList.Add(new KeyValuePair<GameObject, UITipShowInfo>(tTip, tInfo));
		return null;
	}

	void OnClickTipButton(GameObject vButton)
	{
		// The tip is the clicked button's direct parent.
		GameObject tTip = vButton.transform.parent.gameObject;
		for (int i = 0; i < m_TipList.Count; i++)
		{
			if (m_TipList[i].Key != tTip)
				continue;
			UITipShowInfo tInfo = m_TipList[i].Value;
			// The tip is removed and destroyed before either callback runs. The index comes from
			// the button name: "Button_2" gives 2.
			m_TipList.RemoveAt(i);
			Destroy(tTip);
			if (tInfo.m_Delegate is Component)
				((Component)tInfo.m_Delegate).SendMessage("OnUITipButtonClicked", int.Parse(vButton.name.Substring("Button_".Length)), SendMessageOptions.DontRequireReceiver);
			if (tInfo.m_CallBack != null)
				tInfo.m_CallBack(int.Parse(vButton.name.Substring("Button_".Length)), tInfo.m_UserInfo);
			return;
		}
	}

	object OnHandleHideUITipByTag(object pSender)
	{
		int tTag = (int)pSender;
		// The loop runs backwards so that RemoveAt does not skip the entry after each removed one.
		for (int i = m_TipList.Count - 1; i >= 0; i--)
		{
			if (m_TipList[i].Value.m_Tag == tTag)
			{
				Destroy(m_TipList[i].Key);
				m_TipList.RemoveAt(i);
			}
		}
		return null;
	}

	object OnHandleShowUITipText(object pSender)
	{
		UITipTextShowInfo tInfo = (UITipTextShowInfo)pSender;
		// A single floating text object is created once and reused by every show.
		if (m_TipText == null)
		{
			m_TipText = GameObject.CreatePlaceholder("UITipText");
			m_TipText.transform.parent = transform;
		}
		m_TipText.transform.Find("Label").GetComponent<UILabel>().text = tInfo.m_Text;
		m_TipText.SetActive(true);
		// Example: A is shown for 2 s (count 1), then B at 1 s for 2 s (count 2). A's timer fires
		// at 2 s and sees 1 ≠ 2, so B stays visible; B's timer hides it at 3 s.
		StartCoroutine(HideTipTextLater(tInfo.m_Time, ++m_TipTextCount));
		return null;
	}

	IEnumerator HideTipTextLater(float vTime, int vCount)
	{
		yield return new WaitForSeconds(vTime);
		if (vCount == m_TipTextCount)
			m_TipText.SetActive(false);
	}

	object OnHandleHideUITipText(object pSender)
	{
		if (m_TipText != null)
			m_TipText.SetActive(false);
		return null;
	}
	#endregion

	#region Loading
	/// <summary>
	/// 加载遮挡 (预制 "UI/UILoadingBlock", 上有 LoadingRotate) 和透明加载 (预制 "UI/UILoadingTransparent", 上有 LoadingTransparentRotate):
	/// 显示时它们的相机打开; 隐藏的参数是延迟的秒数, 不大于 0 时立即隐藏.
	/// </summary>
	private GameObject GetLoading(ref GameObject vLoading, string vName)
	{
		// Creates each overlay once; ref fills the caller's field, and a Camera is added if the
		// object has none.
		if (vLoading == null)
		{
			GameObject tPrefab = Resources.Load<GameObject>(UI_PREFAB_PATH + vName);
			vLoading = tPrefab != null ? (GameObject)Instantiate(tPrefab) : GameObject.CreatePlaceholder(vName);
			vLoading.name = vName;
			vLoading.transform.parent = transform;
			if (vLoading.GetComponent<Camera>() == null)
				vLoading.AddComponent<Camera>();
		}
		return vLoading;
	}

	private void SetLoading(GameObject vLoading, bool vShow)
	{
		// The camera and the object are switched on and off together.
		vLoading.GetComponent<Camera>().enabled = vShow;
		vLoading.SetActive(vShow);
	}

	object OnHandleShowLoadingBlock(object pSender)
	{
		// Cancels a pending delayed hide, so a show that follows a hide(delay) stays visible.
		CancelInvoke("HideLoadingBlock");
		SetLoading(GetLoading(ref m_LoadingBlock, "UILoadingBlock"), true);
		return null;
	}

	object OnHandleHideLoadingBlock(object pSender)
	{
		// Only a boxed float counts as a delay. For example, an int payload of 1 or a null payload
		// hides at once.
		float tDelay = pSender is float ? (float)pSender : -1f;
		if (tDelay > 0)
			Invoke("HideLoadingBlock", tDelay);
		else
			HideLoadingBlock();
		return null;
	}

	void HideLoadingBlock()
	{
		if (m_LoadingBlock != null)
			SetLoading(m_LoadingBlock, false);
	}

	object OnHandleShowLoadingTransparent(object pSender)
	{
		CancelInvoke("HideLoadingTransparent");
		SetLoading(GetLoading(ref m_LoadingTransparent, "UILoadingTransparent"), true);
		return null;
	}

	object OnHandleHideLoadingTransparent(object pSender)
	{
		float tDelay = pSender is float ? (float)pSender : -1f;
		if (tDelay > 0)
			Invoke("HideLoadingTransparent", tDelay);
		else
			HideLoadingTransparent();
		return null;
	}

	void HideLoadingTransparent()
	{
		if (m_LoadingTransparent != null)
			SetLoading(m_LoadingTransparent, false);
	}
	#endregion

	#region Touch
	/// <summary>
	/// 打开或关闭名为 pSender 的界面的触摸: 它的碰撞体.
	/// </summary>
	object OnHandleCouldTouch(object pSender)
	{
		SetTouch((string)pSender, true);
		return null;
	}

	object OnHandleCouldNotTouch(object pSender)
	{
		SetTouch((string)pSender, false);
		return null;
	}

	/// <summary>
	/// Switches every collider under the screen, including colliders on inactive children; unknown
	/// or destroyed names are ignored.
	/// </summary>
	private void SetTouch(string vName, bool vEnable)
	{
		UIBase tUI;
		if (!m_UIList.TryGetValue(vName, out tUI) || tUI == null)
			return;
		foreach (Collider tCollider in tUI.GetComponentsInChildren<Collider>(true))
			tCollider.enabled = vEnable;
	}
	#endregion
}
