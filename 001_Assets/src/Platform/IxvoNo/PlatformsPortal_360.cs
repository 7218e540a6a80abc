/*
 * Ties the portal's login, account binding, logout and payment flow to SDK360Manager. The SDK
 * login event starts SDK360Manager login. Its result comes back through the login-result listener,
 * which either starts portal binding or raises the login-start event; that event sends the signed
 * loginGlobal request built by GetLoginURL. LoginGame and BindingGame copy the portal's user id
 * into GlobalCacheValueManager.UID_Key360 and pass it to the SDK, and DoPay later hands that id
 * back to the SDK.
 */
using System;
using System.Text;
using System.Xml;

public class PlatformsPortal_360 : PlatformsPortalBase
{
	private static PlatformsPortal_360 m_Instance;

	public PlatformsPortal_360()
		: base()
	{
	}

	/// <summary>
	/// Returns the instance whose Awake ran last; it is null until one has run.
	/// </summary>
	public static PlatformsPortal_360 Singleton()
	{
		return PlatformsPortal_360.m_Instance;
	}

	private void Awake()
	{
		PlatformsPortal_360.m_Instance = this;
	}

	/// <summary>
	/// Removes the same four handlers OnEnable adds, so a disabled component stops reacting to
	/// these events.
	/// </summary>
	protected override void OnDisable()
	{
		base.OnDisable();
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_360_LOGIN_SDK, OnHandleLoginSDK);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_360_LOGIN_START, OnHandle360LoginStart);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_360_RELOGIN, OnHandle360ReLogin);
		UnRegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_360_LOGIN_RESULT, OnHandle360LoginResult);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_360_LOGIN_SDK, OnHandleLoginSDK);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_360_LOGIN_START, OnHandle360LoginStart);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_360_RELOGIN, OnHandle360ReLogin);
		RegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_360_LOGIN_RESULT, OnHandle360LoginResult);
	}

	private object OnHandle360LoginStart(object IsSuccess)
	{
		LogManager.Log("Start Login 360 Server");
		this.RequestLogin(0, null);
		return null;
	}

	/// <summary>
	/// verify is the MD5 of auth, timestamp and the fixed signing key, joined in that order. For
	/// example, auth "A1" and time "99" hash "A199" followed by the key. serverRealmID is sent
	/// empty ("serverRealmID=&amp;"), and the SDK token goes last as 360_token.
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
		return string.Format("{0}/pp/loginGlobal?req=dologin&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&360_token={9}", new object[]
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
	/// Signed the same way as GetLoginURL, and adds loginLevel fixed at "2" and guestId from
	/// GetAccountID, so the portal can link the current account to the SDK login.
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
		return string.Format("{0}/pp/user_binding?req=doBinding&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&360_token={9}&loginLevel={10}&guestId={11}", new object[]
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
		// The base handler runs first. The user id is copied only afterwards, and only when the
		// login type is 1.
		base.LoginGame(url, error, reply, userData);
		int loginType = GlobalValueManager.GetLoginType();
		if (loginType == 1)
		{
			GlobalCacheValueManager.UID_Key360 = GlobalCacheValueManager.userId;
			SDK360Manager.Singleton().SetUserInfo(GlobalCacheValueManager.userId);
		}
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
		}
		else
		{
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
				// LoadXml throws on a reply that is not well-formed XML. A reply without a
				// belravel root makes the next lookup throw.
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.LoadXml(reply);
				string value = string.Empty;
				XmlNode xmlNode = xmlDocument.SelectSingleNode("belravel");
				XmlNode xmlNode2 = xmlNode.SelectSingleNode("state");
				XmlElement xmlElement = xmlNode2 as XmlElement;
				// The stored id changes only when the state element has a userId attribute;
				// base.BindingGame runs either way.
				if (xmlElement != null
					&& xmlElement.HasAttribute("userId"))
				{
					GlobalCacheValueManager.UID_Key360 = xmlElement.GetAttribute("userId");
					SDK360Manager.Singleton().SetUserInfo(xmlElement.GetAttribute("userId"));
				}
				base.BindingGame(url, error, reply, userData);
			}
		}
	}

	protected override string GetLoginToken()
	{
		return GlobalCacheValueManager.Token_Key360;
	}

	/// <summary>
	/// The SDK gets UID_Key360 as its user id alongside UID, plus the product id as a decimal
	/// string and the current role's user name.
	/// </summary>
	protected override void DoPay(int Price, uint ProductID, string BillNo, string ItemName, string UID, int Count)
	{
		SDK360Manager.Singleton().DoPay(GlobalCacheValueManager.UID_Key360, UID, ProductID.ToString(), Price, DataUserManager.Singleton().GetUserInfo().UserName, BillNo, ItemName, base.GetPlatformNotifyURI());
	}

	private object OnHandle360ReLogin(object arg)
	{
		this.Reconnect();
		return null;
	}

	protected override object OnHandleLogOut(object pSender)
	{
		int num = GlobalValueManager.GetLoginType();
		// Logs the SDK out when the login type is 1, or when the sender is a boxed int equal to
		// 15. A 15 boxed as another numeric type fails the is-int test.
		if (num == 1
			|| (pSender != null
			&& pSender is int
			&& (int)pSender == 15))
		{
			SDK360Manager.Singleton().Logout();
		}
		return null;
	}

	protected override object OnHandleRequestBindingLogin(object pSender)
	{
		base.OnHandleRequestBindingLogin(pSender);
		SDK360Manager.Singleton().Login();
		return null;
	}

	protected override object OnHandleLoginSDK(object pSender)
	{
		base.OnHandleLoginSDK(pSender);
		SDK360Manager.Singleton().Login();
		return null;
	}

	/// <summary>
	/// pSender must be a boxed bool, or the cast throws. On success, mIsInBinding 2 starts portal
	/// binding, 1 raises the login-start event that this component itself handles with
	/// RequestLogin, and 0 does nothing.
	/// </summary>
	private object OnHandle360LoginResult(object pSender)
	{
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
					this.SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_360_LOGIN_START, null);
				}
			}
		}
		else
		{
			this.OnLoginFailed();
		}
		// Cleared after every result, so a later result with no new request takes neither branch.
		this.mIsInBinding = 0;
		return null;
	}

	protected override object OnHandleRequestPayInfoCallBack(object pSender)
	{
		base.OnHandleRequestPayInfoCallBack(pSender);
		// Invoke finds the method by name after 3 seconds, so renaming DelayCancelResetPayButton
		// breaks this silently.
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
