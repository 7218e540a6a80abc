/*
 * Ties the portal's login, binding, logout and payment flow to SDKAnzhiManager. The SDK login
 * event starts SDKAnzhiManager login. Its boolean result either starts binding or raises the
 * login-start event, which sends the signed loginGlobal request carrying Token_Anzhi. Bill numbers
 * come from the base RequestPayInfo, and DoPay hands the finished order to the SDK.
 */
using System;
using System.Text;

public class PlatformsPortal_Anzhi : PlatformsPortalBase
{
	private static PlatformsPortal_Anzhi m_Instance;

	public PlatformsPortal_Anzhi()
		: base()
	{
	}

	public static PlatformsPortal_Anzhi Singleton()
	{
		return PlatformsPortal_Anzhi.m_Instance;
	}

	private void Awake()
	{
		PlatformsPortal_Anzhi.m_Instance = this;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_ANZHI_LOGIN_SDK, OnHandleLoginSDK);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_ANZHI_LOGIN_START, OnHandlAnzhiLoginStart);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_ANZHI_RELOGIN, OnHandleAnzhiReLogin);
		UnRegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_ANZHI_LOGIN_RESULT, OnHandleAnzhiLoginResult);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_ANZHI_LOGIN_SDK, OnHandleLoginSDK);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_ANZHI_LOGIN_START, OnHandlAnzhiLoginStart);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_ANZHI_RELOGIN, OnHandleAnzhiReLogin);
		RegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_ANZHI_LOGIN_RESULT, OnHandleAnzhiLoginResult);
	}

	private object OnHandlAnzhiLoginStart(object IsSuccess)
	{
		LogManager.Log("Start Login Anzhi Server");
		this.RequestLogin(0, null);
		return null;
	}

	/// <summary>
	/// verify is the MD5 of auth, timestamp and the fixed signing key, in that order. The token
	/// travels as anzhi_sid, and serverRealmID is sent empty.
	/// </summary>
	protected override string GetLoginURL()
	{
		string loginToken = this.GetLoginToken();
		string loginAuth = this.GetLoginAuth();
		string text = "<login-sign-key>";
		string deviceHash = IxvoNo_Base.GetDeviceHash();
		string text2 = IxvoNo_Base.GetTimeStamp();
		string text3 = TextEncode.Convert.MD5ByString(new StringBuilder().Append(loginAuth).Append(text2).Append(text).ToString());
		string text4 = "2";
		return string.Format("{0}/pp/loginGlobal?req=dologin&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&anzhi_sid={9}", new object[]
		{
			this.mURL,
			loginAuth,
			text3,
			GlobalConst.gameName,
			text2,
			text4,
			string.Empty,
			deviceHash,
			GetPlatformID(),
			loginToken
		});
	}

	/// <summary>
	/// Adds loginLevel "2" and guestId from GetAccountID to the same signed parameters, so the
	/// portal can bind the current account.
	/// </summary>
	protected override string GetBindingLoginURL()
	{
		string loginToken = this.GetLoginToken();
		string loginAuth = this.GetLoginAuth();
		string text = "<login-sign-key>";
		string deviceHash = IxvoNo_Base.GetDeviceHash();
		string text2 = IxvoNo_Base.GetTimeStamp();
		string text3 = TextEncode.Convert.MD5ByString(new StringBuilder().Append(loginAuth).Append(text2).Append(text).ToString());
		string text4 = "2";
		string accountID = this.GetAccountID();
		return string.Format("{0}/pp/user_binding?req=doBinding&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&anzhi_sid={9}&loginLevel={10}&guestId={11}", new object[]
		{
			this.mURL,
			loginAuth,
			text3,
			GlobalConst.gameName,
			text2,
			text4,
			string.Empty,
			deviceHash,
			GetPlatformID(),
			loginToken,
			"2",
			accountID
		});
	}

	protected override string GetLoginToken()
	{
		return GlobalCacheValueManager.Token_Anzhi;
	}

	protected override void RequestPayInfo(object arg)
	{
		base.RequestPayInfo(arg);
	}

	/// <summary>
	/// Only UID, bill number, item name, product id and price reach the SDK.
	/// </summary>
	protected override void DoPay(int Price, uint ProductID, string BillNo, string ItemName, string UID, int Count)
	{
		SDKAnzhiManager.Singleton().DoPay(UID, BillNo, ItemName, ProductID, Price);
	}

	private object OnHandleAnzhiReLogin(object arg)
	{
		this.Reconnect();
		return null;
	}

	protected override object OnHandleLogOut(object pSender)
	{
		// Logs the SDK out for login type 1, or when the sender is a boxed int equal to 15. Other
		// senders under other login types leave the SDK session alone.
		int num = GlobalValueManager.GetLoginType();
		if (num == 1
			|| (pSender != null
			&& pSender is int
			&& (int)pSender == 15))
		{
			SDKAnzhiManager.Singleton().Logout();
		}
		return null;
	}

	protected override object OnHandleRequestBindingLogin(object pSender)
	{
		base.OnHandleRequestBindingLogin(pSender);
		SDKAnzhiManager.Singleton().Login();
		return null;
	}

	protected override object OnHandleLoginSDK(object pSender)
	{
		base.OnHandleLoginSDK(pSender);
		SDKAnzhiManager.Singleton().Login();
		return null;
	}

	private object OnHandleAnzhiLoginResult(object pSender)
	{
		// pSender must be a boxed bool, or the cast throws. mIsInBinding 2 starts binding, and 1
		// raises the login-start event that OnHandlAnzhiLoginStart turns into RequestLogin.
		if ((bool)pSender)
		{
			if (this.mIsInBinding == 2)
			{
				this.RequestBindingPortal();
			}
			else
			{
				if (this.mIsInBinding == 1)
				{
					this.SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_ANZHI_LOGIN_START, null);
				}
			}
		}
		else
		{
			this.OnLoginFailed();
		}
		// Cleared on every result, so a stale mode never carries over to the next login.
		this.mIsInBinding = 0;
		return null;
	}

	protected override object OnHandleRequestPayInfoCallBack(object pSender)
	{
		base.OnHandleRequestPayInfoCallBack(pSender);
		// For login type 2 only, the pay-not-finished event is sent 3 seconds later. Invoke looks
		// the method up by name, so renaming DelayCancelResetPayButton breaks it silently.
		if (GlobalValueManager.GetLoginType() == 2)
		{
			base.Invoke("DelayCancelResetPayButton", 3f);
		}
		return null;
	}

	private void DelayCancelResetPayButton()
	{
		base.SendEvent(GameEvent.SysEvent.ACT_CARD_PAY_NOT_FINISHED, null);
	}
}
