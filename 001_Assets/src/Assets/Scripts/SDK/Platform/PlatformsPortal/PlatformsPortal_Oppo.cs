/*
 * Connects the Oppo SDK to the shared portal login, binding and payment flow of
 * PlatformsPortalBase. Login takes two SDK steps. A successful SDK login only asks SDKOppoManager
 * for a token. The receive-token event then reads mIsInBinding to either request the binding
 * portal or raise the login-start event, which calls RequestLogin. The base fetches payment info,
 * and DoPay pays through SDKOppoManager with the platform notify URI.
 */
using UnityEngine;

public class PlatformsPortal_Oppo : PlatformsPortalBase
{
	/// <summary>
	/// Assigned in Awake, so Singleton returns null until then.
	/// </summary>
	private static PlatformsPortal_Oppo m_Instance;

	public static PlatformsPortal_Oppo Singleton()
	{
		return m_Instance;
	}

	private void Awake()
	{
		m_Instance = this;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_OPPO_LOGIN_SDK, OnHandleLoginSDK);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_OPPO_LOGIN_START, OnHandlOppoLoginStart);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_OPPO_RELOGIN, OnHandleOppoReLogin);
		RegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_OPPO_LOGIN_RESULT, OnHandleOppoLoginResult);
		// The token event is the second login step; without this registration a successful SDK
		// login never reaches the server request.
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_OPPO_RECEIVE_TOKEN, OnHandleReceiveOppoToken);
	}

	protected override void OnDisable()
	{
		// Removes each of the five handlers that OnEnable added.
		base.OnDisable();
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_OPPO_LOGIN_SDK, OnHandleLoginSDK);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_OPPO_LOGIN_START, OnHandlOppoLoginStart);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_OPPO_RELOGIN, OnHandleOppoReLogin);
		UnRegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_OPPO_LOGIN_RESULT, OnHandleOppoLoginResult);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_OPPO_RECEIVE_TOKEN, OnHandleReceiveOppoToken);
	}

	private object OnHandlOppoLoginStart(object IsSuccess)
	{
		LogManager.Log("Start Login Oppo Server");
		RequestLogin(0, null);
		return null;
	}

	protected override string GetLoginURL()
	{
		string loginToken = GetLoginToken();
		string loginAuth = GetLoginAuth();
		string text = "LOGIN_SIGN_SALT_PLACEHOLDER";
		string deviceHash = IxvoNo_Base.GetDeviceHash();
		string timeStamp = IxvoNo_Base.GetTimeStamp();
		string text2 = TextEncode.Convert.MD5ByString(loginAuth + timeStamp + text);
		string platformID = GetPlatformID();
		// The token from Token_Oppo goes in oppo_token. verify is the MD5 of auth, timestamp and
		// the fixed string, in that order.
		return string.Format("{0}/pp/loginGlobal?req=dologin&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&oppo_token={9}", mURL, loginAuth, text2, GlobalConst.gameName, timeStamp, "2", string.Empty, deviceHash, platformID, loginToken);
	}

	protected override string GetBindingLoginURL()
	{
		string loginToken = GetLoginToken();
		string loginAuth = GetLoginAuth();
		string text = "LOGIN_SIGN_SALT_PLACEHOLDER";
		string deviceHash = IxvoNo_Base.GetDeviceHash();
		string timeStamp = IxvoNo_Base.GetTimeStamp();
		string text2 = TextEncode.Convert.MD5ByString(loginAuth + timeStamp + text);
		string platformID = GetPlatformID();
		string accountID = GetAccountID();
		// Adds loginLevel "2" and GetAccountID as guestId to the same signed values, sent to
		// user_binding.
		return string.Format("{0}/pp/user_binding?req=doBinding&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&oppo_token={9}&loginLevel={10}&guestId={11}", mURL, loginAuth, text2, GlobalConst.gameName, timeStamp, "2", string.Empty, deviceHash, platformID, loginToken, "2", accountID);
	}

	protected override string GetLoginToken()
	{
		return GlobalCacheValueManager.Token_Oppo;
	}

	protected override void RequestPayInfo(object arg)
	{
		base.RequestPayInfo(arg);
	}

	protected override void DoPay(int Price, uint ProductID, string BillNo, string ItemName, string UID, int Count)
	{
		// Forwards UID, bill number, product ID, item name, price and GetPlatformNotifyURI; Count
		// is not used.
		SDKOppoManager.Singleton().DoPay(UID, BillNo, ProductID, ItemName, Price, GetPlatformNotifyURI());
	}

	private object OnHandleOppoReLogin(object arg)
	{
		Reconnect();
		return null;
	}

	protected override object OnHandleLogOut(object pSender)
	{
		// Logs out of the SDK only for login type 1 or when pSender is a boxed int equal to 15.
		if (GlobalValueManager.GetLoginType() == 1 || (pSender != null && pSender is int && (int)pSender == 15))
		{
			SDKOppoManager.Singleton().Logout();
		}
		return null;
	}

	protected override object OnHandleRequestBindingLogin(object pSender)
	{
		base.OnHandleRequestBindingLogin(pSender);
		SDKOppoManager.Singleton().Login();
		return null;
	}

	protected override object OnHandleLoginSDK(object pSender)
	{
		base.OnHandleLoginSDK(pSender);
		SDKOppoManager.Singleton().Login();
		return null;
	}

	private object OnHandleOppoLoginResult(object pSender)
	{
		// On success mIsInBinding is left alone, because OnHandleReceiveOppoToken reads it once
		// the token arrives. On failure, OnLoginFailed runs and mIsInBinding keeps its value.
		if ((bool)pSender)
		{
			SDKOppoManager.Singleton().RequestToken();
		}
		else
		{
			OnLoginFailed();
		}
		return null;
	}

	/// <summary>
	/// Finishes the login that OnHandleOppoLoginResult started: 2 requests the binding portal, 1
	/// sends login-start, then mIsInBinding is reset. pSender is ignored; GetLoginToken reads
	/// Token_Oppo only when a URL is built.
	/// </summary>
	private object OnHandleReceiveOppoToken(object pSender)
	{
		if (mIsInBinding == 2)
		{
			RequestBindingPortal();
		}
		else if (mIsInBinding == 1)
		{
			SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_OPPO_LOGIN_START);
		}

		mIsInBinding = 0;
		return null;
	}
}
