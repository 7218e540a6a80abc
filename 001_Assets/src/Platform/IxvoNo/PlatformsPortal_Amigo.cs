/*
 * Ties the portal's login, binding, logout and bill-number requests to SDKAmigoManager. The SDK
 * login event starts SDKAmigoManager login. The login-result listener then either starts binding
 * or raises the login-start event, which sends the signed loginGlobal request. Payment begins in
 * RequestPayInfo, which asks the portal for a bill number and passes the reply, with the shop
 * item's details, to SDKAmigo's portal callback.
 */
using System;
using System.Text;

public class PlatformsPortal_Amigo : PlatformsPortalBase
{
	private static PlatformsPortal_Amigo m_Instance;

	public PlatformsPortal_Amigo()
		: base()
	{
	}

	public static PlatformsPortal_Amigo Singleton()
	{
		return PlatformsPortal_Amigo.m_Instance;
	}

	private void Awake()
	{
		PlatformsPortal_Amigo.m_Instance = this;
	}

	/// <summary>
	/// Removes exactly the handlers OnEnable adds, keeping registration paired with the component's
	/// enabled state.
	/// </summary>
	protected override void OnDisable()
	{
		base.OnDisable();
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_AMIGO_LOGIN_SDK, OnHandleLoginSDK);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_AMIGO_LOGIN_START, OnHandlAmigoLoginStart);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_AMIGO_RELOGIN, OnHandleAmigoReLogin);
		UnRegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_AMIGO_LOGIN_RESULT, OnHandleAmigoLoginResult);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_AMIGO_LOGIN_SDK, OnHandleLoginSDK);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_AMIGO_LOGIN_START, OnHandlAmigoLoginStart);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_AMIGO_RELOGIN, OnHandleAmigoReLogin);
		RegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_AMIGO_LOGIN_RESULT, OnHandleAmigoLoginResult);
	}

	private object OnHandlAmigoLoginStart(object IsSuccess)
	{
		LogManager.Log("Start Login Amigo Server");
		this.RequestLogin(0, null);
		return null;
	}

	/// <summary>
	/// verify is the MD5 of auth, timestamp and the fixed signing key, joined in that order. The
	/// SDK token from Token_keyAmigo is sent as the token parameter, and serverRealmID stays empty.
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
		return string.Format("{0}/pp/loginGlobal?req=dologin&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&token={9}", new object[]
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
	/// Same signature as the login URL, plus loginLevel "2" and the current account id as guestId.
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
		return string.Format("{0}/pp/user_binding?req=doBinding&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&token={9}&loginLevel={10}&guestId={11}", new object[]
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
		return GlobalCacheValueManager.Token_keyAmigo;
	}

	/// <summary>
	/// arg must be a boxed uint product id, or the cast throws. verify is the MD5 of gameCheck, the
	/// pay auth for that id, the timestamp and the fixed pay key, joined in that order. For
	/// example, product 7 is signed with GetPayAuth("7"). playerId is UID_Amigo.
	/// </summary>
	protected virtual string GetPayURL(object arg)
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
			GlobalCacheValueManager.UID_Amigo
		});
	}

	/// <summary>
	/// The same product id builds the bill-number URL and is looked up in DataConfigShop. The shop
	/// ID goes into extInfo, and ShopName into both name and description.
	/// </summary>
	protected override void RequestPayInfo(object arg)
	{
		string pPayUrl = this.GetPayURL(arg);
		LogManager.Log(new StringBuilder().Append("RequestPayInfo url=").Append(pPayUrl).ToString());
		HttpRequest httpRequest = HttpRequest.Singleton();
		SDKVivoGetPortalPayInfo sDKVivoGetPortalPayInfo = new SDKVivoGetPortalPayInfo();
		ShopConfigInfo shopConfigInfo = DataConfigShop.Singleton().getShopConfigInfo((uint)arg);
		sDKVivoGetPortalPayInfo.extInfo = shopConfigInfo.ID.ToString();
		sDKVivoGetPortalPayInfo.productName = shopConfigInfo.ShopName;
		sDKVivoGetPortalPayInfo.productDes = shopConfigInfo.ShopName;
		// The filled pay-info object is the GET's user data, so onPortalCB receives it together
		// with the portal's reply.
		httpRequest.GET(pPayUrl, new HttpRequest.GETCB(SDKAmigo.GetInstance().onPortalCB), sDKVivoGetPortalPayInfo);
	}

	private object OnHandleAmigoReLogin(object arg)
	{
		this.Reconnect();
		return null;
	}

	protected override object OnHandleLogOut(object pSender)
	{
		int num = GlobalValueManager.GetLoginType();
		// Logs out for login type 1, or when the sender is a boxed int equal to 15.
		if (num == 1
			|| (pSender != null
			&& pSender is int
			&& (int)pSender == 15))
		{
			SDKAmigoManager.Singleton().Logout();
		}
		return null;
	}

	protected override object OnHandleRequestBindingLogin(object pSender)
	{
		base.OnHandleRequestBindingLogin(pSender);
		SDKAmigoManager.Singleton().Login();
		return null;
	}

	protected override object OnHandleLoginSDK(object pSender)
	{
		base.OnHandleLoginSDK(pSender);
		SDKAmigoManager.Singleton().Login();
		return null;
	}

	private object OnHandleAmigoLoginResult(object pSender)
	{
		// pSender must be a boxed bool. mIsInBinding 2 starts binding, 1 raises the login-start
		// event handled by OnHandlAmigoLoginStart, and a failure goes to OnLoginFailed.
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
					this.SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_AMIGO_LOGIN_START, null);
				}
			}
		}
		else
		{
			this.OnLoginFailed();
		}
		// Reset after every result, success or failure, so each login result acts on at most one
		// request.
		this.mIsInBinding = 0;
		return null;
	}
}
