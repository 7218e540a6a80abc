/*
 * Routes Tencent login, logout, friend and self queries, payment and notices to the iOS or Android
 * bridge chosen by Application.platform; most methods do nothing on other runtimes. Requests
 * arrive as game events registered in OnEnable, and each handler returns early unless
 * IxvoNoDef.m_Platform is Tencent. Results come back through the U3DTencentSDKAppCommunicate_
 * methods. Each one has TencentUserDataMgr parse a raw string, updates the inherited m_Platform
 * and m_IsLogin, and re-sends the parsed result as an event such as Event_Tencent_REP_LOGIN or
 * Event_Tencent_REP_Pay. Launch uses the last known platform to try a login from locally stored
 * info.
 */
using System;
using UnityEngine;

public class TencentPlatform : TencentPlatformShareBigPic {

	private static TencentPlatform m_Instance;
	public static TencentPlatform Singleton () {
		return m_Instance; 
	}

	/// <summary>
	/// base.Awake resets m_IsLogin to false and m_Platform to None before this instance becomes
	/// reachable through Singleton.
	/// </summary>
	protected override void Awake ()
	{
		base.Awake ();
		m_Instance = this;
	}
	
	
	// 启动
	void Start ()
	{
		
		// Android, iOS and every non-editor runtime set the client version to S_ClientVersion, and
		// iOS and the other runtimes also log it. Only the Windows and macOS editors skip this
		// step.
		if (Application.platform == RuntimePlatform.Android) {
			GlobalValueManager.SetClientVersion (GlobalValueManager.S_ClientVersion);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			GlobalValueManager.SetClientVersion (GlobalValueManager.S_ClientVersion);
			
			LogManager.Log ("Haven't Set Client Version, use:" + GlobalValueManager.S_ClientVersion);
		} else if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor) {
			GlobalValueManager.SetClientVersion (GlobalValueManager.S_ClientVersion);
			
			LogManager.Log ("Haven't Set Client Version, use:" + GlobalValueManager.S_ClientVersion);
		}
	}

	/// <summary>
	/// 启动平台
	/// </summary>
	public void Launch () {
		// When no previous platform is known (ePlatform_None), nothing happens; otherwise a login
		// from local info is attempted.
		EPlatform vLastPlatform = GetLastPlatform();

		if (vLastPlatform != EPlatform.ePlatform_None) {
			LoginWithLocalInfo();
		}
	}

	public EPlatform GetLastPlatform () {
		EPlatform vRetPlatform = EPlatform.ePlatform_None;
		
		// A platform already recorded by a login or wakeup result is returned as is; only when
		// none is set is the native side asked. Other runtimes get ePlatform_None.
		if (m_Platform == EPlatform.ePlatform_None) {
			LogManager.Log ("None");
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				// The iOS bridge returns an int, cast directly to EPlatform, so both sides must
				// use the same numeric values.
				vRetPlatform = (EPlatform)TencentPlatform_iOS.GetLastPlatform();
			}
			else if (Application.platform == RuntimePlatform.Android) {
				vRetPlatform = TencentPlatform_Android.Singleton().GetLastPlatform();
			}
			else {
				vRetPlatform = EPlatform.ePlatform_None;
			}
		} else {
			LogManager.Log ("Not None");
			vRetPlatform = m_Platform;
		}
		LogManager.Log ("GetLastPlatform : " + vRetPlatform);
		return vRetPlatform;
	}

	public void QQLogin () {
		// Stored login info is cleared on every runtime, even where no native QQ login is started.
		TencentUserDataMgr.Singleton().ClearLoginInfo();
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			LogManager.Log ("苹果平台QQ登录");
			TencentPlatform_iOS.QQLogin ();
		}
		else if (Application.platform == RuntimePlatform.Android) {
			LogManager.Log ("安卓平台QQ登录");
			TencentPlatform_Android.Singleton().QQLogin ();
		}
	}

	public void WeiXinLogin () {
		// Same order as QQLogin: the login info is cleared first, then only iOS or Android start
		// the WeChat login.
		TencentUserDataMgr.Singleton().ClearLoginInfo();
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			LogManager.Log ("苹果平台微信登录");
			TencentPlatform_iOS.WeiXinLogin ();
		}
		else if (Application.platform == RuntimePlatform.Android) {
			LogManager.Log ("安卓平台微信登录");
			TencentPlatform_Android.Singleton().WeiXinLogin ();
		}
	}

	/// <summary>
	/// 本地登陆
	/// </summary>
	public void LoginWithLocalInfo () {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			TencentPlatform_iOS.LoginWithLocalInfo ();
		}
		else if (Application.platform == RuntimePlatform.Android) {
			TencentPlatform_Android.Singleton().LoginWithLocalInfo ();
		}
	}
	
	/// <summary>
	/// 注销
	/// </summary>
	public bool Logout () {
		// vFlag stays false on runtimes other than iOS and Android, so nothing is cleared there
		// and false is returned.
		bool vFlag = false;

		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			vFlag = TencentPlatform_iOS.Logout ();
		}
		else if (Application.platform == RuntimePlatform.Android) {
			vFlag = TencentPlatform_Android.Singleton().Logout ();
		}

		// The platform, the login flag and the user data are reset only after the native logout
		// reports success.
		if (vFlag) {
			m_Platform = EPlatform.ePlatform_None;
			m_IsLogin = false;
			TencentUserDataMgr.Singleton().Clear();
		}
		LogManager.Log ("Logout Scuccess:" + vFlag);
		return vFlag;
	}

	/// <summary>
	/// 查询好友列表
	/// </summary>
	public void QueryFriends () {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			TencentPlatform_iOS.QueryFriends ();
		}
		else if (Application.platform == RuntimePlatform.Android) {
			TencentPlatform_Android.Singleton().QueryFriends ();
		}
	}

	/// <summary>
	/// 查询自己
	/// </summary>
	public void QueryMe () {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			TencentPlatform_iOS.QueryMe ();
		}
		else if (Application.platform == RuntimePlatform.Android) {
			TencentPlatform_Android.Singleton().QueryMe ();
		}
	}


	/// <summary>
	/// Only Android reaches the native payment; on iOS and elsewhere this call does nothing.
	/// </summary>
	public void Pay (int vNum) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
		}
		else if (Application.platform == RuntimePlatform.Android) {
			TencentPlatform_Android.Singleton().Pay (vNum);
		}
	}

	/// <summary>
	/// 显示通知
	/// </summary>
	public void ShowAlertNotice (NoticeSceneId vSceneId) {
		
		// The enum's integer value is passed as a decimal string, for example a scene id of 2
		// becomes "2".
		int vSceneIdInt = (int)vSceneId;
		string vSceneIdStr = vSceneIdInt.ToString ();


		// iOS returns without showing anything; other non-Android runtimes also do nothing.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			
			return;
		}
		else if (Application.platform == RuntimePlatform.Android) {
			TencentPlatform_Android.Singleton().ShowAlertNotice(vSceneIdStr);
		}
	}

	/// <summary>
	/// The parameter carries the scroll text built by OnHandleShowScrollNotice, not a scene id;
	/// only Android shows it.
	/// </summary>
	public void ShowScrollNotice (string vSceneId) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
		}
		else if (Application.platform == RuntimePlatform.Android) {
			TencentPlatform_Android.Singleton().ShowScrollNotice (vSceneId);
		}
	}

	public void HideScrollNotice () {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
		}
		else if (Application.platform == RuntimePlatform.Android) {
			TencentPlatform_Android.Singleton().HideScrollNotice ();
		}
	}

	/// <summary>
	/// 切换用户
	/// </summary>
	/// <param name="vFlag">If set to <c>true</c> v flag.</param>
	public void SwitchUser (bool vFlag) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			TencentPlatform_iOS.SwitchUser (vFlag);
		}
		else if (Application.platform == RuntimePlatform.Android) {
			TencentPlatform_Android.Singleton().SwitchUser (vFlag);
		}
	}

	/// <summary>
	/// Runtimes other than iOS and Android report true, so every platform counts as installed
	/// there.
	/// </summary>
	public bool WGIsPlatformInstalled (EPlatform vPlatform) {

		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return TencentPlatform_iOS.WGIsPlatformInstalled (vPlatform);
		}
		else if (Application.platform == RuntimePlatform.Android) {
			return TencentPlatform_Android.Singleton().WGIsPlatformInstalled (vPlatform);
		}
		return true;
	}

	public void UpdateClient() {
		DataConfigAppMasterInfo vInfo = DataConfigAppMaster.Singleton().m_Info;

		// Both mobile runtimes open the same update URL; elsewhere a NET_5 tip with a single OK
		// button is shown instead.
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL(DataConfigAppMaster.Singleton().UpdateURL());
		} else  if(Application.platform == RuntimePlatform.Android) {
			Application.OpenURL(DataConfigAppMaster.Singleton().UpdateURL());
		}else{
			SendEvent (GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo (Localization.Get ("UITIP_HINT", true), Localization.Get ("NET_5", true),new string[]{ Localization.Get ("UITIP_OK", true) },null,null,null,true,true));
		}
	}

	void U3DTencentSDKAppCommunicate_ReturnLoginResult (string arg) {
		LogManager.Log ("Login:"+arg);
		TencentLoginResult vResult = TencentUserDataMgr.Singleton().TencentLoginResultInfoParse(arg);
		// Only eFlag_Succ records the platform and sets m_IsLogin; every other flag leaves the
		// current state unchanged.
		switch (vResult.m_Flag) {
		case TencentFlag.eFlag_Succ :
			m_Platform = vResult.m_Platform;
			m_IsLogin = true;
			break;
		case TencentFlag.eFlag_QQ_NotSupportApi:
			break;
		case TencentFlag.eFlag_WX_NotSupportApi:
			break;
		case TencentFlag.eFlag_QQ_NotInstall:
			break;
		case TencentFlag.eFlag_WX_NotInstall:
			break;
		default:
			break;
		}

		// On success the pre-login alert notice event goes out before Event_Tencent_REP_LOGIN.
		// REP_LOGIN is sent for every flag, so listeners also see failures.
		if (vResult.m_Flag == TencentFlag.eFlag_Succ) {
			SendEvent(GameEvent.EventTencent.Event_Tencent_SHOW_ALERT_NOTICE, NoticeSceneId.ShowAlertBeforeLogin);
		}

		SendEvent(GameEvent.EventTencent.Event_Tencent_REP_LOGIN,vResult);
	}

	/// <summary>
	/// 从平台获取到玩家
	/// </summary>
	/// <param name="arg">Argument.</param>
	void U3DTencentSDKAppCommunicate_ReturnUserInfo (string arg) {
		LogManager.Log ("UserInfo:"+arg);
		TencentUserDataMgr.Singleton().PersonInfoParse(arg);
		// The event carries the manager's m_OpenId2PersonInfo collection, not the raw string or a
		// single parsed object.
		SendEvent(GameEvent.EventTencent.Event_Tencent_REP_QUERY_USERINFO,TencentUserDataMgr.Singleton().m_OpenId2PersonInfo);
	}

	void U3DTencentSDKAppCommunicate_PayResult (string arg) {
		LogManager.Log ("PayResult:"+arg);
		TencentPayResult vResult = TencentUserDataMgr.Singleton().TencentPayResultInfoParse(arg);

		// TencentPayMgr handles this event, removing the charge record or notifying the server.
		SendEvent(GameEvent.EventTencent.Event_Tencent_REP_Pay,vResult);
	}

	void U3DTencentSDKAppCommunicate_WakeupResult( string arg ){
		LogManager.Log ("WakeupResult:"+arg);
		WakeupRet vResult = TencentUserDataMgr.Singleton().TencentWakeupResultInfoParse(arg);

		switch (vResult.flag) {
		case TencentFlag.eFlag_Succ:
			break;
		case TencentFlag.eFlag_NeedLogin:
			break;
		case TencentFlag.eFlag_UrlLogin:
			break;
		case TencentFlag.eFlag_NeedSelectAccount:
			// Asks the player to choose an account; the clicked button index goes to
			// OnClickTipDifferentAccount.
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,new UITipShowInfo(Localization.Get ("TENCENT_12",true),Localization.Get ("TENCENT_13",true),new string[]{Localization.Get ("TENCENT_14",true),Localization.Get ("TENCENT_15",true)},null,OnClickTipDifferentAccount,null,true,true));
			
			
			break;
		case TencentFlag.eFlag_AccountRefresh:
			break;
		default:
			break;
		}
		// Any of these five flags records the platform but leaves m_IsLogin untouched. Any other
		// flag shows the TENCENT_16 tip and keeps the previous platform.
		if(vResult.flag == TencentFlag.eFlag_Succ
			|| vResult.flag == TencentFlag.eFlag_NeedLogin
			    || vResult.flag == TencentFlag.eFlag_UrlLogin
			    || vResult.flag == TencentFlag.eFlag_NeedSelectAccount
			    || vResult.flag == TencentFlag.eFlag_AccountRefresh ){
			m_Platform = vResult.platform;
		}else{
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,new UITipShowInfo(Localization.Get ("UITIP_HINT",true),Localization.Get ("TENCENT_16",true),new string[]{Localization.Get ("UITIP_OK",true)},null,null,null,true,true));
		}
		LogManager.Log ("Wake up Result:"+vResult.flag+vResult.desc);
	}
	
	void OnClickTipDifferentAccount(int vIndex,object vObj){
		// Index 1 calls SwitchUser(true); index 0 or any other index calls SwitchUser(false).
		if(vIndex == 1){
			SwitchUser(true);
		}else{
			SwitchUser(false);
		}
	}
	
	/// <summary>
	/// Ten handlers are registered after base.OnEnable, and OnDisable removes the same ten, so
	/// events sent while the component is disabled are not handled here.
	/// </summary>
	protected override void OnEnable () {
		base.OnEnable ();
		RegistEvent (GameEvent.EventTencent.Event_Tencent_REQ_LOGIN_WITH_LOCAL_INFO, OnHandleReqLoginWithLocalInfo);
		RegistEvent (GameEvent.EventTencent.Event_Tencent_REQ_QQ_LOGIN, OnHandleReqQQLogin);
		RegistEvent (GameEvent.EventTencent.Event_Tencent_REQ_WEIXIN_LOGIN, OnHandleWeiXinLogin);
		RegistEvent (GameEvent.EventTencent.Event_Tencent_REQ_QUERY_ME, OnHandleReqQueryMe);
		RegistEvent (GameEvent.EventTencent.Event_Tencent_REQ_Logout, OnHandleLogout);
		RegistEvent (GameEvent.EventTencent.Event_Tencent_REQ_QUERY_USERINFO, OnHandleReqQueryUserInfo);
		RegistEvent (GameEvent.EventTencent.Event_Tencent_REQ_Pay, OnHandleTencentReqPay);
		RegistEvent (GameEvent.EventTencent.Event_Tencent_SHOW_ALERT_NOTICE, OnHandleShowAlertNotice);
		RegistEvent (GameEvent.EventTencent.Event_Tencent_SHOW_SCROLL_NOTICE, OnHandleShowScrollNotice);
		RegistEvent (GameEvent.EventTencent.Event_Tencent_UPDATE_CLIENT, OnHandleUpdateClient);
	}
	
	protected override void OnDisable () {
		base.OnDisable ();
		UnRegistEvent (GameEvent.EventTencent.Event_Tencent_REQ_LOGIN_WITH_LOCAL_INFO, OnHandleReqLoginWithLocalInfo);
		UnRegistEvent (GameEvent.EventTencent.Event_Tencent_REQ_QQ_LOGIN, OnHandleReqQQLogin);
		UnRegistEvent (GameEvent.EventTencent.Event_Tencent_REQ_WEIXIN_LOGIN, OnHandleWeiXinLogin);
		UnRegistEvent (GameEvent.EventTencent.Event_Tencent_REQ_QUERY_ME, OnHandleReqQueryMe);
		UnRegistEvent (GameEvent.EventTencent.Event_Tencent_REQ_Logout, OnHandleLogout);
		UnRegistEvent (GameEvent.EventTencent.Event_Tencent_REQ_QUERY_USERINFO, OnHandleReqQueryUserInfo);
		UnRegistEvent (GameEvent.EventTencent.Event_Tencent_REQ_Pay, OnHandleTencentReqPay);
		UnRegistEvent (GameEvent.EventTencent.Event_Tencent_SHOW_ALERT_NOTICE, OnHandleShowAlertNotice);
		UnRegistEvent (GameEvent.EventTencent.Event_Tencent_SHOW_SCROLL_NOTICE, OnHandleShowScrollNotice);
		UnRegistEvent (GameEvent.EventTencent.Event_Tencent_UPDATE_CLIENT, OnHandleUpdateClient);
	}
	
	object OnHandleReqLoginWithLocalInfo (object arg) {
		// All request handlers share this guard, so non-Tencent builds ignore the events and
		// return null.
		if (IxvoNoDef.m_Platform != Platform.Tencent) {
			return null;
		}

		LoginWithLocalInfo ();

		return null;
	}

	object OnHandleReqQQLogin (object arg) {
		if (IxvoNoDef.m_Platform != Platform.Tencent) {
			return null;
		}
		
		QQLogin ();
		return null;
	}

	object OnHandleWeiXinLogin (object arg) {
		if (IxvoNoDef.m_Platform != Platform.Tencent) {
			return null;
		}
		
		WeiXinLogin ();
		return null;
	}

	object OnHandleReqQueryMe (object arg) {
		if (IxvoNoDef.m_Platform != Platform.Tencent) {
			return null;
		}
		
		QueryMe ();
		return null;
	}

	object OnHandleReqQueryUserInfo (object arg) {
		if (IxvoNoDef.m_Platform != Platform.Tencent) {
			return null;
		}
		
		// The user-info request event maps to the friend-list query, not to QueryMe.
		QueryFriends ();
		return null;
	}

	object OnHandleTencentReqPay (object arg) {
		// Unlike the other handlers, a non-Tencent platform is logged as an error and the pending
		// charge record is removed.
		if (IxvoNoDef.m_Platform != Platform.Tencent) {
			LogManager.LogError("Unsupport platform");
			ShopDataManager.removeCurChargeBillRacord();
			return null;
		}
		
		int vNum;
		// The amount may arrive as a boxed int or uint; for example a uint 600 becomes the int
		// 600. Any other type logs an error and pays 0.
		if (arg is int) {
			vNum = (int)arg;
		} else if (arg is uint) {
			vNum = (int)(uint)arg;
		} else {
			vNum = 0;
			LogManager.LogError("Unhandle Pay type:" + arg.GetType());
		}
		
		Pay (vNum);
		return null;
	}

	object OnHandleShowAlertNotice (object arg) {
		if (IxvoNoDef.m_Platform != Platform.Tencent) {
			return null;
		}
		
		// arg is unboxed as an int before the cast to NoticeSceneId, so it must be a boxed int or
		// a boxed NoticeSceneId.
		NoticeSceneId vSceneId = (NoticeSceneId)(int)arg;
		
		ShowAlertNotice (vSceneId);
		return null;
	}

	object OnHandleShowScrollNotice (object arg) {
		if (IxvoNoDef.m_Platform != Platform.Tencent) {
			return null;
		}
		
		NoticeSceneId vSceneId = (NoticeSceneId)(int)arg;
		string vScrollStr = string.Empty;
		// Only ShowScrollAfterLogin has text (TENCENT_11); any other scene id shows an empty
		// string.
		if (vSceneId == NoticeSceneId.ShowScrollAfterLogin) {
			vScrollStr = Localization.Get ("TENCENT_11", true);
		}
		
		ShowScrollNotice (vScrollStr);
		// Invoke calls HideScrollNotice by name after 30 seconds; each event schedules its own
		// hide.
		Invoke("HideScrollNotice", 30.0f);
		return null;
	}
	
	
	/// <summary>
	/// Returns null without acting, so the update-client event does not reach UpdateClient.
	/// </summary>
	object OnHandleUpdateClient (object arg) {
		return null;
	}

	object OnHandleLogout (object arg) {
		if (IxvoNoDef.m_Platform != Platform.Tencent) {
			return null;
		}
		
		Logout ();
		return null;
	}
}
