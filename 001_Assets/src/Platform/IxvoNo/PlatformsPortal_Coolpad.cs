/*
 * Ties the portal's login, binding, logout and payment flow to SDKCoolpadManager. The SDK login
 * event starts SDKCoolpadManager login. Its boolean result starts binding or raises the
 * login-start event, which sends an auth code from Auth_KeyCoolpad as auth_code. LoginGame and
 * BindingGame read the portal's state, access token and user id into GlobalCacheValueManager.
 * GetPayURL then uses that user id as the bill-number request's playerId, and DoPay passes the
 * order to the SDK.
 */
using System;
using System.Text;
using System.Xml;
using UnityEngine;

public class PlatformsPortal_Coolpad : PlatformsPortalBase
{
	private static PlatformsPortal_Coolpad m_Instance;

	public PlatformsPortal_Coolpad()
		: base()
	{
	}

	public static PlatformsPortal_Coolpad Singleton()
	{
		return PlatformsPortal_Coolpad.m_Instance;
	}

	private void Awake()
	{
		PlatformsPortal_Coolpad.m_Instance = this;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_COOLPAD_LOGIN_SDK, OnHandleLoginSDK);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_COOLPAD_LOGIN_START, OnHandlCoolpadLoginStart);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_COOLPAD_RELOGIN, OnHandleCoolpadReLogin);
		UnRegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_COOLPAD_LOGIN_RESULT, OnHandleCoolpadLoginResult);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_COOLPAD_LOGIN_SDK, OnHandleLoginSDK);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_COOLPAD_LOGIN_START, OnHandlCoolpadLoginStart);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_COOLPAD_RELOGIN, OnHandleCoolpadReLogin);
		RegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_COOLPAD_LOGIN_RESULT, OnHandleCoolpadLoginResult);
	}

	private object OnHandlCoolpadLoginStart(object IsSuccess)
	{
		LogManager.Log("Start Login Coolpad Server");
		this.RequestLogin(0, null);
		return null;
	}

	/// <summary>
	/// verify is the MD5 of auth, timestamp and the fixed signing key, in that order. auth_code
	/// carries GetLoginToken's value, and serverRealmID is sent empty.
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
		return string.Format("{0}/pp/loginGlobal?req=dologin&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&auth_code={9}", new object[]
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
	/// Adds loginLevel "2" and guestId from GetAccountID to the signed login parameters for
	/// binding.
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
		return string.Format("{0}/pp/user_binding?req=doBinding&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&auth_code={9}&loginLevel={10}&guestId={11}", new object[]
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

	protected override void LoginGame(string url, string error, string reply, object userData)
	{
		// The base handler runs first, and the reply is parsed here a second time for this
		// platform's fields. Errors and empty replies end without further work.
		base.LoginGame(url, error, reply, userData);
		if (error != null)
		{
			return;
		}
		if (reply == string.Empty)
		{
			return;
		}
		LogManager.Log("LoginGame reply=" + reply);
		XmlDocument xmlDocument = new XmlDocument();
		// LoadXml throws on malformed XML, and a reply lacking a belravel root makes the next
		// lookup throw.
		xmlDocument.LoadXml(reply);
		string text = string.Empty;
		XmlNode xmlNode = xmlDocument.SelectSingleNode("belravel");
		XmlNode xmlNode2 = xmlNode.SelectSingleNode("state");
		XmlElement xmlElement = xmlNode2 as XmlElement;
		if (xmlElement != null)
		{
			text = xmlElement.GetAttribute("value");
			// int.TryParse writes 0 when the value is not a number: "3" gives state 3, and "x"
			// gives 0.
			int.TryParse(text, out GlobalCacheValueManager.state);
			// GetAttribute returns an empty string when access_token is absent, so the stored
			// token is overwritten even then.
			GlobalCacheValueManager.Token_KeyCoolpad = xmlElement.GetAttribute("access_token");
		}
		// Set from the shared userId even when the reply has no state element.
		GlobalCacheValueManager.OpenID_Coolpad = GlobalCacheValueManager.userId;
		Debug.Log("Receive Token for:" + GlobalCacheValueManager.OpenID_Coolpad);
	}

	protected override void BindingGame(string url, string error, string reply, object userData)
	{
		if (error != null)
		{
			LogManager.Log(new StringBuilder().Append("LoginGame error:").Append(error).ToString());
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,
				new UITipShowInfo(Localization.Get("UITIP_HINT", true), error, new string[]
				{
					Localization.Get("UITIP_OK", true)
				}, null, null, null, true, true));
			// Unlike the empty-reply case, the error path returns at once and never reaches
			// base.BindingGame.
			return;
		}
		if (reply == string.Empty)
		{
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,
				new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("PPHelper_2", true), new string[]
				{
					Localization.Get("UITIP_OK", true)
				}, null, null, null, true, true));
		}
		else
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.LoadXml(reply);
			string text = string.Empty;
			XmlNode xmlNode = xmlDocument.SelectSingleNode("belravel");
			XmlNode xmlNode2 = xmlNode.SelectSingleNode("state");
			XmlElement xmlElement = xmlNode2 as XmlElement;
			if (xmlElement != null)
			{
				// Each value is replaced only when its attribute is present, so a reply lacking
				// access_token keeps the token from login.
				if (xmlElement.HasAttribute("userId"))
				{
					GlobalCacheValueManager.OpenID_Coolpad = xmlElement.GetAttribute("userId");
				}
				if (xmlElement.HasAttribute("access_token"))
				{
					GlobalCacheValueManager.Token_KeyCoolpad = xmlElement.GetAttribute("access_token");
				}
			}
			base.BindingGame(url, error, reply, userData);
		}
	}

	/// <summary>
	/// The SDK's auth code, not the access token the portal returns into Token_KeyCoolpad, is what
	/// the login URLs send.
	/// </summary>
	protected override string GetLoginToken()
	{
		return GlobalCacheValueManager.Auth_KeyCoolpad;
	}

	/// <summary>
	/// arg must be a boxed uint product id. verify is the MD5 of gameCheck, the pay auth for that
	/// id, the timestamp and the fixed pay key, in that order. playerId is OpenID_Coolpad, set by
	/// LoginGame or BindingGame.
	/// </summary>
	protected override string GetPayURL(object arg)
	{
		string gameCheck = GlobalCacheValueManager.gameCheck;
		string text = ((uint)arg).ToString();
		string payAuth = this.GetPayAuth(text);
		string timeStamp = IxvoNo_Base.GetTimeStamp();
		string text2 = "<pay-sign-key>";
		string text3 = TextEncode.Convert.MD5ByString(new StringBuilder().Append(gameCheck).Append(payAuth).Append(timeStamp).Append(text2).ToString());
		string roleID = DataUserManager.Singleton().GetUserInfo().ID.ToString();
		string platformID = GetPlatformID();
		return string.Format("{0}/pp/billno?req=getBillno&gameName={1}&verify={2}&auth={3}&time={4}&roleID={5}&platform={6}&playerId={7}", new object[]
		{
			this.mURL,
			GlobalConst.gameName,
			text3,
			payAuth,
			timeStamp,
			roleID,
			platformID,
			GlobalCacheValueManager.OpenID_Coolpad
		});
	}

	protected override void RequestPayInfo(object arg)
	{
		base.RequestPayInfo(arg);
	}

	protected override void DoPay(int Price, uint ProductID, string BillNo, string ItemName, string UID, int Count)
	{
		// Only UID, bill number, item name, product id and price reach the SDK.
		SDKCoolpadManager.Singleton().DoPay(UID, BillNo, ItemName, ProductID, Price);
	}

	private object OnHandleCoolpadReLogin(object arg)
	{
		this.Reconnect();
		return null;
	}

	protected override object OnHandleLogOut(object pSender)
	{
		// There is no login-type check here: only a sender that is a boxed int equal to 15 logs
		// the SDK out.
		if (pSender != null
			&& pSender is int
			&& (int)pSender == 15)
		{
			SDKCoolpadManager.Singleton().Logout();
		}
		return null;
	}

	protected override object OnHandleRequestBindingLogin(object pSender)
	{
		base.OnHandleRequestBindingLogin(pSender);
		SDKCoolpadManager.Singleton().Login();
		return null;
	}

	protected override object OnHandleLoginSDK(object pSender)
	{
		base.OnHandleLoginSDK(pSender);
		SDKCoolpadManager.Singleton().Login();
		return null;
	}

	private object OnHandleCoolpadLoginResult(object pSender)
	{
		// pSender must be a boxed bool, or the cast throws. mIsInBinding 2 starts binding, and 1
		// raises the login-start event handled by OnHandlCoolpadLoginStart. Failures go to
		// OnLoginFailed.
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
					this.SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_COOLPAD_LOGIN_START, null);
				}
			}
		}
		else
		{
			this.OnLoginFailed();
		}
		// Reset after every result, so a repeated result with no new request does nothing.
		this.mIsInBinding = 0;
		return null;
	}
}
