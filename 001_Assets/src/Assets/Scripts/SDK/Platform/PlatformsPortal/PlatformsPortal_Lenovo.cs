/*
 * Connects the Lenovo SDK to the shared portal login, binding and payment flow of
 * PlatformsPortalBase. Requests for an SDK login call SDKLenovoManager.Login. Its result event
 * reads mIsInBinding, shared with the base, to either request the binding portal or raise the
 * login-start event, which calls RequestLogin and so GetLoginURL. The base fetches payment info,
 * and DoPay pays through SDKLenovoManager with the shop entry's PlatID. When the login type is 2,
 * a pay-info reply also schedules a pay-not-finished event three seconds later.
 */
using UnityEngine;

public class PlatformsPortal_Lenovo : PlatformsPortalBase
{
	/// <summary>
	/// Assigned in Awake; Singleton returns null before that.
	/// </summary>
	private static PlatformsPortal_Lenovo m_Instance;

	public static PlatformsPortal_Lenovo Singleton()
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
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_LENOVO_LOGIN_SDK, OnHandleLoginSDK);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_LENOVO_LOGIN_START, OnHandlLenovoLoginStart);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_LENOVO_RELOGIN, OnHandleLenovoReLogin);
		RegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_LENOVO_LOGIN_RESULT, OnHandleLenovoLoginResult);
	}

	protected override void OnDisable()
	{
		// Removes exactly the handlers that OnEnable registered, with the same event IDs.
		base.OnDisable();
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_LENOVO_LOGIN_SDK, OnHandleLoginSDK);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_LENOVO_LOGIN_START, OnHandlLenovoLoginStart);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_LENOVO_RELOGIN, OnHandleLenovoReLogin);
		UnRegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_LENOVO_LOGIN_RESULT, OnHandleLenovoLoginResult);
	}

	private object OnHandlLenovoLoginStart(object IsSuccess)
	{
		LogManager.Log("Start Login Lenovo Server");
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
		// The Lenovo token is sent as lpsust. verify is the MD5 of auth, timestamp and the fixed
		// string, in that order.
		return string.Format("{0}/pp/loginGlobal?req=dologin&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&lpsust={9}", mURL, loginAuth, text2, GlobalConst.gameName, timeStamp, "2", string.Empty, deviceHash, platformID, loginToken);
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
		// Same values as the login URL, but sent to user_binding with loginLevel "2" and
		// GetAccountID as guestId added.
		return string.Format("{0}/pp/user_binding?req=doBinding&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&lpsust={9}&loginLevel={10}&guestId={11}", mURL, loginAuth, text2, GlobalConst.gameName, timeStamp, "2", string.Empty, deviceHash, platformID, loginToken, "2", accountID);
	}

	protected override string GetLoginToken()
	{
		return GlobalCacheValueManager.Token_Lenovo;
	}

	protected override void RequestPayInfo(object arg)
	{
		base.RequestPayInfo(arg);
	}

	/// <summary>
	/// ProductID is looked up in DataConfigShop to get PlatID. The SDK receives UID, bill number,
	/// item name, product ID, PlatID and price; Count is not passed on.
	/// </summary>
	protected override void DoPay(int Price, uint ProductID, string BillNo, string ItemName, string UID, int Count)
	{
		SDKLenovoManager.Singleton().DoPay(UID, BillNo, ItemName, ProductID, DataConfigShop.Singleton().getShopConfigInfo(ProductID).PlatID, Price);
	}

	private object OnHandleLenovoReLogin(object arg)
	{
		Reconnect();
		return null;
	}

	protected override object OnHandleLogOut(object pSender)
	{
		// The SDK logout runs only when the login type is 1 or pSender is a boxed int equal to 15.
		// The is-int test runs first, so other argument types never reach the cast.
		if (GlobalValueManager.GetLoginType() == 1 || (pSender != null && pSender is int && (int)pSender == 15))
		{
			SDKLenovoManager.Singleton().Logout();
		}
		return null;
	}

	protected override object OnHandleRequestBindingLogin(object pSender)
	{
		base.OnHandleRequestBindingLogin(pSender);
		SDKLenovoManager.Singleton().Login();
		return null;
	}

	protected override object OnHandleLoginSDK(object pSender)
	{
		base.OnHandleLoginSDK(pSender);
		SDKLenovoManager.Singleton().Login();
		return null;
	}

	/// <summary>
	/// pSender must be a boxed bool. On success, mIsInBinding 2 requests the binding portal and 1
	/// sends the Lenovo login-start event. Failure calls OnLoginFailed. mIsInBinding is reset to 0
	/// either way.
	/// </summary>
	private object OnHandleLenovoLoginResult(object pSender)
	{
		if ((bool)pSender)
		{
			if (mIsInBinding == 2)
			{
				RequestBindingPortal();
			}
			else if (mIsInBinding == 1)
			{
				SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_LENOVO_LOGIN_START);
			}
		}
		else
		{
			OnLoginFailed();
		}

		mIsInBinding = 0;
		return null;
	}

	protected override object OnHandleRequestPayInfoCallBack(object pSender)
	{
		// The base handling always runs first. The delayed event below is added only for login
		// type 2.
		base.OnHandleRequestPayInfoCallBack(pSender);
		if (GlobalValueManager.GetLoginType() == 2)
		{
			// Invoke finds the method by its name string, so renaming DelayCancelResetPayButton
			// without changing this string stops the event from ever being sent.
			Invoke("DelayCancelResetPayButton", 3f);
		}

		return null;
	}

	private void DelayCancelResetPayButton()
	{
		SendEvent(GameEvent.SysEvent.ACT_CARD_PAY_NOT_FINISHED);
	}
}
