/*
 * Connects the Vivo SDK to the shared portal login, binding and payment flow of
 * PlatformsPortalBase by overriding its hooks and handling Vivo events. The SDK-login event calls
 * SDKVivoManager.Login. The SDK's reply arrives as the login-result event, which either requests
 * the binding portal or raises the login-start event. The login-start handler calls RequestLogin,
 * which uses GetLoginURL. The field mIsInBinding, shared with the base class, picks that branch
 * and is set back to 0 after every result. RequestPayInfo does not call the base here; it sends
 * its own GET request carrying Vivo product data.
 */
using UnityEngine;

public class PlatformsPortal_Vivo : PlatformsPortalBase
{
	/// <summary>
	/// Set in Awake, so Singleton returns null until a Vivo portal has woken, and the most recently
	/// woken one after that.
	/// </summary>
	private static PlatformsPortal_Vivo m_Instance;

	public static PlatformsPortal_Vivo Singleton()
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
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_VIVO_LOGIN_SDK, OnHandleLoginSDK);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_VIVO_LOGIN_START, OnHandlVivoLoginStart);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_VIVO_RELOGIN, OnHandleVivoReLogin);
		RegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_VIVO_LOGIN_RESULT, OnHandleVivoLoginResult);
	}

	protected override void OnDisable()
	{
		// Removes the four registrations made in OnEnable, using the same events and handler
		// methods.
		base.OnDisable();
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_VIVO_LOGIN_SDK, OnHandleLoginSDK);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_VIVO_LOGIN_START, OnHandlVivoLoginStart);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_VIVO_RELOGIN, OnHandleVivoReLogin);
		UnRegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_VIVO_LOGIN_RESULT, OnHandleVivoLoginResult);
	}

	/// <summary>
	/// Fires when OnHandleVivoLoginResult sends the login-start event after a successful SDK login
	/// with mIsInBinding equal to 1. The argument is ignored.
	/// </summary>
	private object OnHandlVivoLoginStart(object IsSuccess)
	{
		LogManager.Log("Start Login Vivo Server");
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
		// verify is the MD5 of auth, timestamp and the fixed string, joined in that order. The
		// time parameter carries the same timestamp, so both must come from this one call.
		string text2 = TextEncode.Convert.MD5ByString(loginAuth + timeStamp + text);
		string platformID = GetPlatformID();
		// The Vivo token goes in the token parameter, and operator is always "2".
		return string.Format("{0}/pp/loginGlobal?req=dologin&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&token={9}", mURL, loginAuth, text2, GlobalConst.gameName, timeStamp, "2", string.Empty, deviceHash, platformID, loginToken);
	}

	/// <summary>
	/// Signed the same way as GetLoginURL, but sent to user_binding with loginLevel "2" and the
	/// result of GetAccountID as guestId.
	/// </summary>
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
		return string.Format("{0}/pp/user_binding?req=doBinding&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&token={9}&loginLevel={10}&guestId={11}", mURL, loginAuth, text2, GlobalConst.gameName, timeStamp, "2", string.Empty, deviceHash, platformID, loginToken, "2", accountID);
	}

	protected override string GetLoginToken()
	{
		return GlobalCacheValueManager.Token_Vivo;
	}

	/// <summary>
	/// arg must be a boxed uint product ID, because the (uint) cast throws InvalidCastException for
	/// any other boxed type. The pay URL and the shop entry both come from arg. The reply goes to
	/// SDKVivo's portal callback, with the shop entry's ID as extInfo and its ShopName as both
	/// product name and description.
	/// </summary>
	protected override void RequestPayInfo(object arg)
	{
		string payURL = GetPayURL(arg);
		LogManager.Log("RequestPayInfo url=" + payURL);
		HttpRequest httpRequest = HttpRequest.Singleton();
		SDKVivoGetPortalPayInfo userdata = new SDKVivoGetPortalPayInfo();
		ShopConfigInfo shopConfigInfo = DataConfigShop.Singleton().getShopConfigInfo((uint)arg);
		userdata.extInfo = shopConfigInfo.ID.ToString();
		userdata.productName = shopConfigInfo.ShopName;
		userdata.productDes = shopConfigInfo.ShopName;
		httpRequest.GET(payURL, SDKVivo.GetInstance()._onPortalCB, userdata);
	}

	private object OnHandleVivoReLogin(object arg)
	{
		Reconnect();
		return null;
	}

	/// <summary>
	/// Logging out makes no Vivo SDK call, so the handler only returns null.
	/// </summary>
	protected override object OnHandleLogOut(object pSender)
	{
		return null;
	}

	protected override object OnHandleRequestBindingLogin(object pSender)
	{
		base.OnHandleRequestBindingLogin(pSender);
		SDKVivoManager.Singleton().Login();
		return null;
	}

	protected override object OnHandleLoginSDK(object pSender)
	{
		base.OnHandleLoginSDK(pSender);
		SDKVivoManager.Singleton().Login();
		return null;
	}

	/// <summary>
	/// pSender must be a boxed bool. On success, mIsInBinding 2 requests the binding portal, 1
	/// sends the login-start event that leads to RequestLogin, and any other value does nothing. On
	/// failure, OnLoginFailed runs. In every case mIsInBinding is cleared, so the next result
	/// starts from 0.
	/// </summary>
	private object OnHandleVivoLoginResult(object pSender)
	{
		if ((bool)pSender)
		{
			if (mIsInBinding == 2)
			{
				RequestBindingPortal();
			}
			else if (mIsInBinding == 1)
			{
				SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_VIVO_LOGIN_START);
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
