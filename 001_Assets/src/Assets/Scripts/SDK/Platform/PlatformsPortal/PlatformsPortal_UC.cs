/*
 * Connects the UC SDK to the shared portal login, binding and payment flow of PlatformsPortalBase.
 * Requests for an SDK login call SDKUCManager.Login. Its result event reads mIsInBinding, shared
 * with the base, to request the binding portal or raise the login-start event that calls
 * RequestLogin and GetLoginURL. The base fetches payment info, and DoPay pays through SDKUCManager
 * with the user's name and the platform notify URI. Logout reaches the SDK only for login type 1
 * or a logout argument of 15.
 */
using UnityEngine;

public class PlatformsPortal_UC : PlatformsPortalBase
{
	/// <summary>
	/// Assigned in Awake; Singleton returns null before that.
	/// </summary>
	private static PlatformsPortal_UC m_Instance;

	public static PlatformsPortal_UC Singleton()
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
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_UC_LOGIN_SDK, OnHandleLoginSDK);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_UC_LOGIN_START, OnHandlUCLoginStart);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_UC_RELOGIN, OnHandleUCReLogin);
		RegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_UC_LOGIN_RESULT, OnHandleUCLoginResult);
	}

	protected override void OnDisable()
	{
		// Removes the same four handlers that OnEnable registered.
		base.OnDisable();
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_UC_LOGIN_SDK, OnHandleLoginSDK);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_UC_LOGIN_START, OnHandlUCLoginStart);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_UC_RELOGIN, OnHandleUCReLogin);
		UnRegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_UC_LOGIN_RESULT, OnHandleUCLoginResult);
	}

	private object OnHandlUCLoginStart(object IsSuccess)
	{
		LogManager.Log("Start Login UC Server");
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
		// The UC token from Token_keyUC goes in sessionid. verify is the MD5 of auth, timestamp
		// and the fixed string, in that order.
		return string.Format("{0}/pp/loginGlobal?req=dologin&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&sessionid={9}", mURL, loginAuth, text2, GlobalConst.gameName, timeStamp, "2", string.Empty, deviceHash, platformID, loginToken);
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
		// Sent to user_binding with the same signed values, plus loginLevel "2" and GetAccountID
		// as guestId.
		return string.Format("{0}/pp/user_binding?req=doBinding&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&sessionid={9}&loginLevel={10}&guestId={11}", mURL, loginAuth, text2, GlobalConst.gameName, timeStamp, "2", string.Empty, deviceHash, platformID, loginToken, "2", accountID);
	}

	protected override string GetLoginToken()
	{
		return GlobalCacheValueManager.Token_keyUC;
	}

	protected override void RequestPayInfo(object arg)
	{
		base.RequestPayInfo(arg);
	}

	protected override void DoPay(int Price, uint ProductID, string BillNo, string ItemName, string UID, int Count)
	{
		// Adds the UserName from DataUserManager's user info and GetPlatformNotifyURI to UID, bill
		// number, item name, product ID and price; Count is not used.
		SDKUCManager.Singleton().DoPay(UID, DataUserManager.Singleton().GetUserInfo().UserName, BillNo, ItemName, ProductID, Price, GetPlatformNotifyURI());
	}

	private object OnHandleUCReLogin(object arg)
	{
		Reconnect();
		return null;
	}

	protected override object OnHandleLogOut(object pSender)
	{
		// The is-int test guards the cast, so only a boxed int 15, or login type 1, triggers the
		// SDK logout.
		if (GlobalValueManager.GetLoginType() == 1 || (pSender != null && pSender is int && (int)pSender == 15))
		{
			SDKUCManager.Singleton().Logout();
		}
		return null;
	}

	protected override object OnHandleRequestBindingLogin(object pSender)
	{
		base.OnHandleRequestBindingLogin(pSender);
		SDKUCManager.Singleton().Login();
		return null;
	}

	protected override object OnHandleLoginSDK(object pSender)
	{
		base.OnHandleLoginSDK(pSender);
		SDKUCManager.Singleton().Login();
		return null;
	}

	private object OnHandleUCLoginResult(object pSender)
	{
		// pSender must be a boxed bool. On success, 2 requests the binding portal and 1 sends the
		// UC login-start event. Failure calls OnLoginFailed. mIsInBinding is reset to 0 in every
		// case.
		if ((bool)pSender)
		{
			if (mIsInBinding == 2)
			{
				RequestBindingPortal();
			}
			else if (mIsInBinding == 1)
			{
				SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_UC_LOGIN_START);
			}
		}
		else
		{
			OnLoginFailed();
		}

		mIsInBinding = 0;
		return null;
	}
}
