/*
 * Loads the game's configuration tables at startup and reports progress through two delegates.
 * When the download-finished event arrives with an empty or non-string argument, StartLoad resets
 * the counter and runs the Load coroutine. Load first loads the app master table and checks the
 * client version, stopping with a tip or an error event if the check fails. It then loads each
 * table in turn, reporting a step count after each, before reporting 90 and then 100, sending the
 * load-success event and calling AllLoadedCB. StartLoadSyn starts a subset of the same table loads
 * all at once, with no version check and no progress reports.
 */
using System.Collections;
using System.Collections.Generic;
using static GameEvent;
using static zenvodor.protocol.ss2c;

public class LoadProgressManager : Controller
{
	public delegate void AllLoadedCB(); 
	public delegate void LoadedCB( uint percent);

	/// <summary>
	/// Set by Awake, so Singleton returns null until some instance has woken; a later instance's
	/// Awake replaces an earlier one.
	/// </summary>
	private static LoadProgressManager m_Instance = null;
	/// <summary>
	/// Receives the current progress value after each loading step of Load. It may stay null, since
	/// every call is guarded.
	/// </summary>
	public LoadedCB  m_DelegateLoadedCB; 
	/// <summary>
	/// Called once, at the very end of a successful Load run; StartLoadSyn and the version-check
	/// exits never call it.
	/// </summary>
	public AllLoadedCB m_DelegateAllLoadedCB; 

	/// <summary>
	/// Starts at 101, above the 0–100 range that Load reports, until StartLoad or StartLoadSyn
	/// resets it to 0.
	/// </summary>
	private uint m_Progress = 101;
	
	/*************************************************************************/
	/***************************************************Init & MonoBehaviour */

	public static LoadProgressManager Singleton()
	{
		return m_Instance ;
	}
	
	void Awake()
	{
		m_Instance = this; 
	}

	void OnEnable()
	{
		// The handler is registered only while the component is enabled, so a download-finished
		// event sent while it is disabled starts no loading.
		base.RegistEvent(FightingEvent.EVENT_FIGHT_DOWNDLOAD_FINISH, OnHandleDownloadFinish);
	}

	void OnDisable()
	{
		base.UnRegistEvent(FightingEvent.EVENT_FIGHT_DOWNDLOAD_FINISH, OnHandleDownloadFinish);
	}

	/// <summary>
	/// 热更资源下载失败处理
	/// </summary>
	private object OnHandleDownloadFinish(object arg)
	{
		// A null argument fails this type test and falls to the else branch, so it starts loading
		// just like an empty string.
		if (arg is string)
		{
			string _result = arg as string;
			// An empty string marks success; a non-empty string is treated as a failure and shows
			// a tip whose button re-enables the downloader.
			if(string.IsNullOrEmpty(_result))
			{
				StartLoad();
			}
			else
			{
				//弹出UI
				base.SendEvent(UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo("Error", Localization.Get("NET_10"), new string[] { Localization.Get("NET_11") }, null, OnTipComfirmReDownload));

			}
			
		}
		else
		{
			StartLoad();
		}
		
		// Every branch returns null.
		return null;
	}
	private void OnTipComfirmReDownload(int vIndex, object vUserInfo)
	{
		// Re-enables DownLoadManager no matter which button index was pressed; vUserInfo is
		// ignored.
		DownLoadManager.Singleton().enabled = true;
	}
	public void StartLoad()
	{
		// Each call starts a new Load coroutine; nothing here stops one that is already running,
		// and both would share m_Progress.
		m_Progress = 0;
		StartCoroutine(Load());
	}
	
	/// <summary>
	/// 异步加载
	/// </summary>
	IEnumerator Load()
	{
		
		// Waits one frame, so StartLoad returns before the first progress callback fires.
		yield return null; 

		m_Progress = 0;
		// Progress becomes 1 here, and each later ++ adds one per finished step: 2 after the
		// version check, 3 after Language, and so on.
		ShowLoadedCB(++m_Progress);
		//APPMaster配置

		yield return StartCoroutine(DataConfigAppMaster.Singleton().InitWithName("AppMaster", false));
		//验证客户端版本
		if ( false == DataConfigAppMaster.Singleton().ValidateClientBeforeLogin(GlobalValueManager.GetClientVersion() ) )
		{
			// The client version failed validation, so an update URL decides between two exits;
			// both end the coroutine without the success event or AllLoadedCB.
			string _UpdateUrl = DataConfigAppMaster.Singleton().UpdateURL();

			// With a non-empty URL, a tip is shown whose confirm button sends the client-update
			// event through OnHandleFailInValidClientVersion.
			if (_UpdateUrl != null && _UpdateUrl.Length > 0)
			{
				//设置弹窗值
				base.SendEvent(UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("NET_1"), new string[]{Localization.Get("UITIP_SUBMIT")},null, OnHandleFailInValidClientVersion));
				yield break;
			}
			else
			{
				// A null or empty URL sends the client-version error event instead.
				base.SendEvent(SysEvent.EVENT_SYS_ERROR_CLIENT_VERSION, null);
				yield break;
			}
		}

		// Reads m_Info from the app master table, so it must run after that table's load has
		// finished.
		CrashListener.Singleton().Init(DataConfigAppMaster.Singleton().m_Info.Crash_Type);

		ShowLoadedCB(++m_Progress);

		//语言
		yield return StartCoroutine(UILanguage.Singleton().InitWithName("Language" ));
		ShowLoadedCB(++m_Progress);

		//Car
		yield return StartCoroutine(DataConfigCar.Singleton().InitWithName("Car"));
		ShowLoadedCB(++m_Progress);

		//Driver
		yield return StartCoroutine(DataConfigDriver.Singleton().InitWithName("Driver"));
		ShowLoadedCB(++m_Progress);
		//Item
		yield return StartCoroutine(DataConfigItem.Singleton().InitWithName("Item"));
		ShowLoadedCB(++m_Progress);
		//Model
		yield return StartCoroutine(DataConfigModel.Singleton().InitWithName("Model"));
		ShowLoadedCB(++m_Progress);
		//MainUnit
		yield return StartCoroutine(DataConfigMainUnit.Singleton().InitWithName("MainUnit"));
		ShowLoadedCB(++m_Progress);
		//登陆天数奖励
		yield return StartCoroutine(DataConfigLoginReward.Singleton().InitWithName("LoginReward"));
		ShowLoadedCB(++m_Progress);
		//登陆天数奖励VIP
		yield return StartCoroutine(DataConfigLoginRewardVip.Singleton().InitWithName("VIPLoginReward"));
		ShowLoadedCB(++m_Progress);
		//ShopExchangeRule
		yield return StartCoroutine(DataConfigShop.Singleton().InitWithName("ShopExchangeRule"));
		ShowLoadedCB(++m_Progress);
		
		//Career
		yield return StartCoroutine(DataConfigChapter.Singleton().InitWithName("Career"));
		ShowLoadedCB(++m_Progress);
		
		//Instance
		yield return StartCoroutine(DataConfigLevel.Singleton().InitWithName("Instance"));
		ShowLoadedCB(++m_Progress);
		
		//Scene
		yield return StartCoroutine(DataConfigScene.Singleton().InitWithName("Scene"));
		ShowLoadedCB(++m_Progress);
		//Rank
		yield return StartCoroutine(DataConfigRank.Singleton().InitWithName("Rank"));
		ShowLoadedCB(++m_Progress);
		//SubUnit
		yield return StartCoroutine(DataConfigSubUnit.Singleton().InitWithName("SubUnit"));
		ShowLoadedCB(++m_Progress);
		//Email
		yield return StartCoroutine(DataConfigEmail.Singleton().InitWithName("Email"));
		ShowLoadedCB(++m_Progress);
		//Notice
		yield return StartCoroutine(DataConfigNotice.Singleton().InitWithName("Notice"));
		ShowLoadedCB(++m_Progress);
		//Achievement
		yield return StartCoroutine(DataConfigAchievement.Singleton().InitWithName("Achievement"));
		ShowLoadedCB(++m_Progress);
		//VipConfigInfo
		yield return StartCoroutine(DataConfigVip.Singleton().InitWithName("VIP"));
		ShowLoadedCB(++m_Progress);
		//TaskConfigInfo
		yield return StartCoroutine(DataConfigTask.Singleton().InitWithName("Task"));
		ShowLoadedCB(++m_Progress);
		//屏蔽字库
		yield return StartCoroutine(DataConfigForbidden.Singleton().InitWithName("ForbiddenStr"));
		ShowLoadedCB(++m_Progress);
		//ClassicsReward
		yield return StartCoroutine(DataConfigClassicsReward.Singleton().InitWithName("ClassicsReward"));
		ShowLoadedCB(++m_Progress);
		//PlayerDate
		yield return StartCoroutine(DataConfigPlayer.Singleton().InitWithName("PlayerDate"));
		ShowLoadedCB(++m_Progress);
		//DataConfigGame
		yield return StartCoroutine(DataConfigGame.Singleton().InitWithName("DataSet"));
		ShowLoadedCB(++m_Progress);

		yield return StartCoroutine(DataConfigLottery2.Singleton().InitWithName("Tiger"));
		ShowLoadedCB(++m_Progress);
		
		//新手指引
		yield return StartCoroutine(DataConfigGuide.Singleton().InitWithName("Guide"));
		ShowLoadedCB(++m_Progress);
		
		//PVP刷新价格
		yield return StartCoroutine(DataConfigPVPCost.Singleton().InitWithName("PVPCost"));
		ShowLoadedCB(++m_Progress);
		//PVP匹配
		yield return StartCoroutine(DataConfigPVPMatch.Singleton().InitWithName("PVPMatch"));
		ShowLoadedCB(++m_Progress);
		//PVP排名奖励
		yield return StartCoroutine(DataConfigPVPReward.Singleton().InitWithName("PVPReward"));
		ShowLoadedCB(++m_Progress);
		//消耗礼包
		yield return StartCoroutine(DataConfigCostGift.Singleton().InitWithName("CostGift"));
		ShowLoadedCB(++m_Progress);
		//模型讲话内容表
		yield return StartCoroutine(DataConfigModelSpeak.Singleton().InitWithName("ModelSpeak"));
		ShowLoadedCB(++m_Progress);
		//比赛表
		yield return StartCoroutine(DataConfigRace.Singleton().InitWithName("Race"));
		ShowLoadedCB(++m_Progress);
		//称号表
		yield return StartCoroutine(DataConfigTitle.Singleton().InitWithName("Title"));
		ShowLoadedCB(++m_Progress);
		//Tip
		yield return StartCoroutine(DataConfigTip.Singleton().InitWithName("Tips"));
		ShowLoadedCB(++m_Progress);
		//ApprunConfg
		yield return StartCoroutine(DataConfigAppRun.Singleton().InitWithName("Apprunconfig"));
		ShowLoadedCB(++m_Progress);
		//Pay
		yield return StartCoroutine(DataConfigPay.Singleton().InitWithName("Pay"));
		ShowLoadedCB(++m_Progress);
		//积分表
		yield return StartCoroutine(DataConfigScore.Singleton().InitWithName("Score"));
		ShowLoadedCB(++m_Progress);
		//生涯Tip;
		yield return StartCoroutine(DataConfigCareerTip.Singleton().InitWithName("CareerTips"));
		ShowLoadedCB(++m_Progress);
		//关卡礼包;
		yield return StartCoroutine(DataConfigInstanceGift.Singleton().InitWithName("InstanceGift"));
		ShowLoadedCB(++m_Progress);
		//章节礼包;
		yield return StartCoroutine(DataConfigChapterGift.Singleton().InitWithName("ChaterGift"));
		ShowLoadedCB(++m_Progress);

		// Runs without a yield but still counts as a progress step, step 42 here.
		Debug_Crash.Singleton().Init();
		ShowLoadedCB(++m_Progress);

		//车漆颜色
		yield return StartCoroutine(DataConfigCarPaintColor.Singleton().InitWithName("CarPaintColour"));
		ShowLoadedCB(++m_Progress);
		//车漆图案
		yield return StartCoroutine(dataConfigCarPaintGraph.Singleton().InitWithName("CarPaintGraph"));
		ShowLoadedCB(++m_Progress);
		//车漆
		yield return StartCoroutine(DataConfigCarPaint.Singleton().InitWithName("CarPaint"));
		ShowLoadedCB(++m_Progress);
		//车漆默认
		yield return StartCoroutine(DataConfigCarPaintDefault.Singleton().InitWithName("CarPaintDefault"));
		ShowLoadedCB(++m_Progress);

		//活动表
		yield return StartCoroutine(DataConfigActivity.Singleton().InitWithName("Campaign"));
		ShowLoadedCB(++m_Progress);

		//推送
		yield return StartCoroutine(DataConfigPush.Singleton().InitWithName("Push"));
		ShowLoadedCB(++m_Progress);

		//生涯剧情
		yield return StartCoroutine(DataConfigStory.Singleton().InitWithName("CareerStory"));
		ShowLoadedCB(++m_Progress);
		
		//TigerCost
		yield return StartCoroutine(DataConfigLotteryStyle.Singleton().InitWithName("TigerCost"));
		ShowLoadedCB(++m_Progress);

		//InstanceReward
		yield return StartCoroutine(DataConfigInstanceReward.Singleton().InitWithName("InstanceReward"));
		ShowLoadedCB(++m_Progress);
		//Indiana
		yield return StartCoroutine(DataConfigLottery.Singleton().InitWithName("Indiana"));
		ShowLoadedCB(++m_Progress);

		yield return StartCoroutine(DataConfigActive.Singleton().InitWithName("Active"));
		ShowLoadedCB(++m_Progress);

		yield return StartCoroutine(DataConfigActiveReward.Singleton().InitWithName("ActiveReward"));
		ShowLoadedCB(++m_Progress);

		//车队
		yield return StartCoroutine(DataConfigFleetLv.Singleton().InitWithName("Team"));
		// The counter reaches 55 here, after the fleet table: 55 increments from 87 onward. Up to
		// 34 more ++ steps could be added before the fixed jump to 90.
		ShowLoadedCB(++m_Progress);

		//车队合成
		yield return StartCoroutine(DataConfigCompose.Singleton().InitWithName("Compose"));
		// A fixed value rather than ++, so the reported progress jumps from 55 to 90 after the
		// compose table.
		ShowLoadedCB(90);

		//广告
		yield return StartCoroutine(DataConfigAnnouncement.Singleton().InitWithName("Announcement", false));
		// Announcement load and these two calls report no separate step; the next report is 100.
		WebViewManager.Singleton().Init();
		LoadingPortraitToLocation.Singleton().DeleteInactivePortrait();
		// The success event goes out while progress is still 90, before the final 100 report and
		// before AllLoadedCB.
		base.SendEvent(FightingEvent.EVENT_FIGHT_SUCCESS_LOAD, null);
		ShowLoadedCB(100);
		if(m_DelegateAllLoadedCB != null)
		{
			m_DelegateAllLoadedCB();
		}
	}
	

	/// <summary>
	/// 一场景加载比例回调
	/// </summary>
	void ShowLoadedCB(uint TargetProgress)
	{
		// The value is stored before the callback, so the fixed values 90 and 100 also become the
		// counter's new value.
		m_Progress = TargetProgress;

		if(m_DelegateLoadedCB != null)
		{
			m_DelegateLoadedCB(m_Progress);
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	

	/// <summary>
	/// Resets the counter, but LoadSyn never calls ShowLoadedCB, so listeners get no progress and
	/// m_Progress stays 0.
	/// </summary>
	public void StartLoadSyn( bool IsLocal = false )
	{
		m_Progress = 0;
		LoadSyn( IsLocal );
	}

	/// <summary>
	/// 异步加载
	/// </summary>
	void LoadSyn( bool IsLocal = false )
	{
		// Every load is started without a yield, so the coroutines run interleaved and this method
		// returns before any table has finished. No event or callback marks their completion.
		// IsLocal is passed to each InitWithName.
		StartCoroutine(DataConfigCar.Singleton().InitWithName("Car", IsLocal));

		//Driver
		StartCoroutine(DataConfigDriver.Singleton().InitWithName("Driver", IsLocal));
		//Item
		StartCoroutine(DataConfigItem.Singleton().InitWithName("Item", IsLocal));
		//Model
		StartCoroutine(DataConfigModel.Singleton().InitWithName("Model", IsLocal));
		//MainUnit
		StartCoroutine(DataConfigMainUnit.Singleton().InitWithName("MainUnit", IsLocal));
		//登陆天数奖励
		StartCoroutine(DataConfigLoginReward.Singleton().InitWithName("LoginReward", IsLocal));
		//登陆天数奖励VIP
		StartCoroutine(DataConfigLoginRewardVip.Singleton().InitWithName("VIPLoginReward", IsLocal));
		//ShopExchangeRule
		StartCoroutine(DataConfigShop.Singleton().InitWithName("ShopExchangeRule", IsLocal));
		
		//Career
		StartCoroutine(DataConfigChapter.Singleton().InitWithName("Career", IsLocal));
		
		//Instance
		StartCoroutine(DataConfigLevel.Singleton().InitWithName("Instance", IsLocal));
		
		//Scene
		StartCoroutine(DataConfigScene.Singleton().InitWithName("Scene", IsLocal));
		//Rank
		StartCoroutine(DataConfigRank.Singleton().InitWithName("Rank", IsLocal));
		//SubUnit
		StartCoroutine(DataConfigSubUnit.Singleton().InitWithName("SubUnit", IsLocal));
		//Email
		StartCoroutine(DataConfigEmail.Singleton().InitWithName("Email", IsLocal));
		//Notice
		StartCoroutine(DataConfigNotice.Singleton().InitWithName("Notice", IsLocal));
		//VipConfigInfo
		StartCoroutine(DataConfigVip.Singleton().InitWithName("VIP", IsLocal));
		//TaskConfigInfo
		StartCoroutine(DataConfigTask.Singleton().InitWithName("Task", IsLocal));
		//屏蔽字库
		StartCoroutine(DataConfigForbidden.Singleton().InitWithName("ForbiddenStr", IsLocal));
		//ClassicsReward
		StartCoroutine(DataConfigClassicsReward.Singleton().InitWithName("ClassicsReward", IsLocal));
		//PlayerDate
		StartCoroutine(DataConfigPlayer.Singleton().InitWithName("PlayerDate", IsLocal));
		//DataConfigGame
		StartCoroutine(DataConfigGame.Singleton().InitWithName("DataSet", IsLocal));
		
		// These three lottery tables are started together here, whereas Load spreads them apart.
		// The relative order of starts within LoadSyn does not make one table wait for another.
		StartCoroutine(DataConfigLottery2.Singleton().InitWithName("Tiger", IsLocal));
		StartCoroutine(DataConfigLotteryStyle.Singleton().InitWithName("TigerCost", IsLocal));
		StartCoroutine(DataConfigLottery.Singleton().InitWithName("Indiana", IsLocal));
		//新手指引
		StartCoroutine(DataConfigGuide.Singleton().InitWithName("Guide", IsLocal));
		
		//PVP刷新价格
		StartCoroutine(DataConfigPVPCost.Singleton().InitWithName("PVPCost", IsLocal));
		//PVP匹配
		StartCoroutine(DataConfigPVPMatch.Singleton().InitWithName("PVPMatch", IsLocal));
		//PVP排名奖励
		StartCoroutine(DataConfigPVPReward.Singleton().InitWithName("PVPReward", IsLocal));
		//消耗礼包
		StartCoroutine(DataConfigCostGift.Singleton().InitWithName("CostGift", IsLocal));
		//模型讲话内容表
		StartCoroutine(DataConfigModelSpeak.Singleton().InitWithName("ModelSpeak", IsLocal));
		//比赛表
		StartCoroutine(DataConfigRace.Singleton().InitWithName("Race", IsLocal));
		//称号表
		StartCoroutine(DataConfigTitle.Singleton().InitWithName("Title", IsLocal));
		//Tip
		StartCoroutine(DataConfigTip.Singleton().InitWithName("Tips", IsLocal));
		//ApprunConfg
		StartCoroutine(DataConfigAppRun.Singleton().InitWithName("Apprunconfig", IsLocal));
		//Pay
		StartCoroutine(DataConfigPay.Singleton().InitWithName("Pay", IsLocal));
		//积分表
		StartCoroutine(DataConfigScore.Singleton().InitWithName("Score", IsLocal));
		//生涯Tip;
		StartCoroutine(DataConfigCareerTip.Singleton().InitWithName("CareerTips", IsLocal));
		//关卡礼包;
		StartCoroutine(DataConfigInstanceGift.Singleton().InitWithName("InstanceGift", IsLocal));
		//章节礼包;
		StartCoroutine(DataConfigChapterGift.Singleton().InitWithName("ChaterGift", IsLocal));

		//车漆颜色
		StartCoroutine(DataConfigCarPaintColor.Singleton().InitWithName("CarPaintColour", IsLocal));
		//车漆图案
		StartCoroutine(dataConfigCarPaintGraph.Singleton().InitWithName("CarPaintGraph", IsLocal));
		//车漆
		StartCoroutine(DataConfigCarPaint.Singleton().InitWithName("CarPaint", IsLocal));
		//车漆默认
		StartCoroutine(DataConfigCarPaintDefault.Singleton().InitWithName("CarPaintDefault", IsLocal));

		//活动表
		StartCoroutine(DataConfigActivity.Singleton().InitWithName("Campaign", IsLocal));

		// Unlike Load, LoadSyn skips the app master, language, achievement, push, career story,
		// compose and announcement tables.
		StartCoroutine(DataConfigActive.Singleton().InitWithName("Active", IsLocal));

		StartCoroutine(DataConfigActiveReward.Singleton().InitWithName("ActiveReward", IsLocal));

		//车队等级
		StartCoroutine(DataConfigFleetLv.Singleton().InitWithName("Team", IsLocal));

		//InstanceReward
		StartCoroutine(DataConfigInstanceReward.Singleton().InitWithName("InstanceReward", IsLocal));
	}

	#region //////////  UI事件回调  ////////////////////////////////////
	/// <summary> 验证客户端版本无效处理 </summary> 
	public void OnHandleFailInValidClientVersion(int vIndex, object vObj)
	{
		// Only button index 0 acts; any other index closes the tip without an update request.
		switch (vIndex)
		{
			case 0:
				
				// Sends the client-update event with no payload.
				base.SendEvent(SysEvent.EVENT_SYS_UPDATE_CLIENT, null);
				break;
		}
	}

	#endregion 
}
