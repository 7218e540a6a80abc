/*
 * Connects Tencent login, through Weixin or QQ login events, and Tencent payment to the shared
 * portal flow of PlatformsPortalBase. Login and binding requests raise a Weixin or QQ login event.
 * The Tencent login-result event then reads mIsInBinding to request the binding portal or raise
 * the login-start event, which calls RequestLogin. The login and binding URLs read openId, access
 * token, refresh token and channel from TencentUserDataMgr rather than a cached token. After the
 * base handles a pay-bill reply, the bill number is parsed from its XML into ShopDataManager.
 * DoPay starts the Tencent payment and sends a pay-not-finished event five seconds later.
 */
using System.Xml;
using UnityEngine;

public class PlatformsPortal_Tencent : PlatformsPortalBase
{
	/// <summary>
	/// Assigned in Awake, so Singleton returns null until then.
	/// </summary>
	private static PlatformsPortal_Tencent m_Instance;

	public static PlatformsPortal_Tencent Singleton()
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
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_TENCENT_LOGIN_SDK, OnHandleLoginSDK);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_TENCENT_LOGIN_START, OnHandlTencentLoginStart);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_TENCENT_RELOGIN, OnHandleTencentReLogin);
		RegistListen(GameEvent.EventTencent.Event_Tencent_REP_LOGIN, OnHandleTencentLoginResult);
	}

	protected override void OnDisable()
	{
		// Removes the four handlers added in OnEnable, including the listener on the Tencent
		// result event.
		base.OnDisable();
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_TENCENT_LOGIN_SDK, OnHandleLoginSDK);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_TENCENT_LOGIN_START, OnHandlTencentLoginStart);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_TENCENT_RELOGIN, OnHandleTencentReLogin);
		UnRegistListen(GameEvent.EventTencent.Event_Tencent_REP_LOGIN, OnHandleTencentLoginResult);
	}

	private object OnHandlTencentLoginStart(object IsSuccess)
	{
		LogManager.Log("Start Login Tencent Server");
		RequestLogin(0, null);
		return null;
	}

	/// <summary>
	/// Strips carriage returns and line feeds from the base auth value, so neither the auth query
	/// value nor the MD5 input in the URL builders contains them.
	/// </summary>
	public override string GetLoginAuth()
	{
		string loginAuth = base.GetLoginAuth();
		loginAuth = loginAuth.Replace("\r", string.Empty);
		loginAuth = loginAuth.Replace("\n", string.Empty);
		return loginAuth;
	}

	/// <summary>
	/// Returns the text of IxvoNoDef.GetPlatform(). The URL builders format that same value
	/// directly.
	/// </summary>
	protected override string GetPlatformID()
	{
		return IxvoNoDef.GetPlatform().ToString();
	}

	protected override string GetLoginURL()
	{
		string loginAuth = GetLoginAuth();

		string text = "LOGIN_SIGN_SALT_PLACEHOLDER";
		string deviceHash = IxvoNo_Base.GetDeviceHash();
		string timeStamp = IxvoNo_Base.GetTimeStamp();
		string text2 = TextEncode.Convert.MD5ByString(loginAuth + timeStamp + text);
		// The operator here is 0, where the login URLs of the other portals use "2".
		int operatorID = 0;
		// The access token is sent as openkey. All four Tencent values are read at call time, so
		// the current login result must already be stored in TencentUserDataMgr.
		return string.Format("{0}/pp/loginGlobal?req=dologin&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&openid={9}&openkey={10}&refresh_token={11}&channel={12}", mURL, loginAuth, text2, GlobalConst.gameName, timeStamp, operatorID, string.Empty, deviceHash, IxvoNoDef.GetPlatform(), TencentUserDataMgr.Singleton().m_TencentLoginResult.openId, TencentUserDataMgr.Singleton().m_TencentLoginResult.accessToken, TencentUserDataMgr.Singleton().m_TencentLoginResult.refreshToken, TencentUserDataMgr.Singleton().m_Channel);
	}

	protected override string GetBindingLoginURL()
	{
		string loginAuth = GetLoginAuth();
		string text = "LOGIN_SIGN_SALT_PLACEHOLDER";
		string deviceHash = IxvoNo_Base.GetDeviceHash();
		string timeStamp = IxvoNo_Base.GetTimeStamp();
		string text2 = TextEncode.Convert.MD5ByString(loginAuth + timeStamp + text);
		string text3 = "2";
		string accountID = GetAccountID();
		// Same signed values as the login URL, sent to user_binding, with loginLevel "2" and
		// GetAccountID as guestId appended.
		return string.Format("{0}/pp/user_binding?req=doBinding&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&openid={9}&openkey={10}&refresh_token={11}&channel={12}&loginLevel={13}&guestId={14}", mURL, loginAuth, text2, GlobalConst.gameName, timeStamp, 0, string.Empty, deviceHash, IxvoNoDef.GetPlatform(), TencentUserDataMgr.Singleton().m_TencentLoginResult.openId, TencentUserDataMgr.Singleton().m_TencentLoginResult.accessToken, TencentUserDataMgr.Singleton().m_TencentLoginResult.refreshToken, TencentUserDataMgr.Singleton().m_Channel, "2", accountID);
	}

	protected override void RequestPayInfo(object arg)
	{
		base.RequestPayInfo(arg);
	}

	protected override void PayBill(string url, string error, string reply, object userData)
	{
		// The base runs in every case. The bill number is parsed only when there is no error and
		// the reply is not the empty string.
		base.PayBill(url, error, reply, userData);
		if (error != null || reply == string.Empty)
		{
			return;
		}

		XmlDocument xmlDocument = new XmlDocument();
		// With the resolver cleared, LoadXml does not fetch external resources that the reply
		// names.
		xmlDocument.XmlResolver = null;
		xmlDocument.LoadXml(reply);
		// The reply is expected to have a belravel root with a state child. If state is not an
		// element, CUR_TENCENT_BILL_NO keeps its earlier value.
		XmlNode xmlNode = xmlDocument.SelectSingleNode("belravel");
		XmlNode xmlNode2 = xmlNode.SelectSingleNode("state");
		XmlElement xmlElement = xmlNode2 as XmlElement;
		if (xmlElement != null)
		{
			string attribute = xmlElement.GetAttribute("billno");
			ShopDataManager.CUR_TENCENT_BILL_NO = attribute;
		}
	}

	protected override void DoPay(int Price, uint ProductID, string BillNo, string ItemName, string UID, int Count)
	{
		// Only ProductID is used.
		PayDataManager.Instance.payTencent(ProductID);
		// After 5 seconds, DelayFinishPay sends the pay-not-finished event. Invoke locates it by
		// name, so the string must match the method name.
		Invoke("DelayFinishPay", 5f);
	}

	private void DelayFinishPay()
	{
		SendEvent(GameEvent.SysEvent.ACT_CARD_PAY_NOT_FINISHED);
	}

	private object OnHandleTencentReLogin(object arg)
	{
		Reconnect();
		return null;
	}

	protected override object OnHandleLogOut(object pSender)
	{
		// Logging out makes no Tencent call.
		return null;
	}

	/// <summary>
	/// Does not call the base. It shows a two-button tip whose choice OnUITipButtonSelectBinding
	/// handles.
	/// </summary>
	protected override object OnHandleRequestBindingLogin(object pSender)
	{
		SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("TENCENT_19"), new string[]
		{
			Localization.Get("TENCENT_21"),
			Localization.Get("TENCENT_20")
		}, null, OnUITipButtonSelectBinding, null));
		return null;
	}

	protected override object OnHandleLoginSDK(object pSender)
	{
		base.OnHandleLoginSDK(pSender);
		// When pSender is not null it must be a boxed int. 1 sends the Weixin login request, 2
		// sends the QQ request, and any other value runs only the base handler.
		if (pSender != null && (int)pSender == 1)
		{
			SendEvent(GameEvent.EventTencent.Event_Tencent_REQ_WEIXIN_LOGIN);
		}
		else if (pSender != null && (int)pSender == 2)
		{
			SendEvent(GameEvent.EventTencent.Event_Tencent_REQ_QQ_LOGIN);
		}

		return null;
	}

	private void OnUITipButtonSelectBinding(int index, object vObj)
	{
		LogManager.Log("点击了按钮" + index);
		// Index 0, the first button (TENCENT_21), requests Weixin login; index 1 (TENCENT_20)
		// requests QQ. Both first set mIsInBinding to 2, so the coming login result takes the
		// binding path. Other indices do nothing.
		if (index == 0)
		{
			mIsInBinding = 2;
			SendEvent(GameEvent.EventTencent.Event_Tencent_REQ_WEIXIN_LOGIN);
		}
		else if (index == 1)
		{
			mIsInBinding = 2;
			SendEvent(GameEvent.EventTencent.Event_Tencent_REQ_QQ_LOGIN);
		}
	}

	private object OnHandleTencentLoginResult(object pSender)
	{
		TencentLoginResult tencentLoginResult = pSender as TencentLoginResult;
		TencentFlag flag = tencentLoginResult.m_Flag;
		// Every flag except eFlag_Succ calls OnLoginFailed. On success, mIsInBinding 2 requests
		// the binding portal and 1 sends the login-start event.
		switch (flag)
		{
		default:
			OnLoginFailed();
			break;
		case TencentFlag.eFlag_Succ:
			if (mIsInBinding == 2)
			{
				RequestBindingPortal();
			}
			else if (mIsInBinding == 1)
			{
				SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_TENCENT_LOGIN_START);
			}
			break;
		}

		// As a separate check, any flag whose numeric value is not 0 also sends the fight-fail SDK
		// login event. mIsInBinding is then reset.
		if (tencentLoginResult.m_Flag != 0)
		{
			SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_FAIL_SDK_LOGIN);
		}

		mIsInBinding = 0;
		return null;
	}
}
