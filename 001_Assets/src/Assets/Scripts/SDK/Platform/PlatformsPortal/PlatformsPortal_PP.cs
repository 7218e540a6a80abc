/*
 * Connects the PP SDK, through PPHelper, to the shared portal login and payment flow of
 * PlatformsPortalBase using PP message IDs. Requests for an SDK login call PPHelper.Login. The
 * success message reads mIsInBinding to request the binding portal or raise the login-start
 * message. That message's handler calls RequestLogin, so the base builds GetLoginURL with the PP
 * token as sid. Before pay info is requested, PPHelper's login state is checked, and a state of 0
 * shows a login tip instead. A pay-success message shows one of two localized tips, chosen by the
 * current product ID.
 */
using UnityEngine;

public class PlatformsPortal_PP : PlatformsPortalBase
{
	/// <summary>
	/// Assigned in Awake; null before that.
	/// </summary>
	private static PlatformsPortal_PP m_Instance;

	public static PlatformsPortal_PP Singleton()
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
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_PP_LOGIN_SDK, OnHandleLoginSDK);
		RegistEvent(GameEvent.SysEvent.kMSGIDX_REQ_LOGIN_PP_START, OnHandlePPLoginCallBack);
		RegistEvent(GameEvent.SysEvent.kMSGIDX_REQ_RELOGIN_PP, OnHandlePPReLogin);
		RegistListen(GameEvent.SysEvent.kMSGIDX_REQ_LOGIN_PP_SUCCESS, OnHandlePPLoginResult);
		RegistEvent(GameEvent.SysEvent.kMSGIDX_REQ_PAY_SUCCESS, OnHandlePaySuccess);
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_PP_LOGIN_SDK, OnHandleLoginSDK);
		UnRegistEvent(GameEvent.SysEvent.kMSGIDX_REQ_LOGIN_PP_START, OnHandlePPLoginCallBack);
		UnRegistEvent(GameEvent.SysEvent.kMSGIDX_REQ_RELOGIN_PP, OnHandlePPReLogin);
		UnRegistListen(GameEvent.SysEvent.kMSGIDX_REQ_LOGIN_PP_SUCCESS, OnHandlePPLoginResult);
		UnRegistEvent(GameEvent.SysEvent.kMSGIDX_REQ_PAY_SUCCESS, OnHandlePaySuccess);
	}

	private object OnHandlePPLoginCallBack(object arg)
	{
		// arg is cast to string, so this message must carry a string or null. Any other type
		// throws InvalidCastException before RequestLogin runs.
		LogManager.Log(gameObject.GetHashCode() + ":OnHandlePPCallBack arg=" + (string)arg);
		RequestLogin(0, null);
		return null;
	}

	private object OnHandlePPReLogin(object arg)
	{
		Reconnect();
		return null;
	}

	protected override object OnHandleLogOut(object arg)
	{
		// Quits through PPHelper whatever the argument is.
		PPHelper.Singleton().Quit();
		return null;
	}

	private object OnHandlePaySuccess(object arg)
	{
		// currProductID comes from the base. IDs 3001 to 3006 get the PPHelper_3 text and every
		// other ID gets PPHelper_4, each tip with a single OK button.
		switch (currProductID)
		{
		case 3001u:
		case 3002u:
		case 3003u:
		case 3004u:
		case 3005u:
		case 3006u:
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("PPHelper_3"), new string[]
			{
				Localization.Get("UITIP_OK")
			}, null, null, null));
			break;
		default:
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("PPHelper_4"), new string[]
			{
				Localization.Get("UITIP_OK")
			}, null, null, null));
			break;
		}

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
		// The PP token goes in sid, and operator is "2". verify is the MD5 of auth, timestamp and
		// the fixed string, in that order.
		return string.Format("{0}/pp/loginGlobal?req=dologin&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&sid={9}", mURL, loginAuth, text2, GlobalConst.gameName, timeStamp, "2", string.Empty, deviceHash, platformID, loginToken);
	}

	protected override string GetLoginToken()
	{
		return GlobalCacheValueManager.PPToken_Key;
	}

	protected override void RequestPayInfo(object arg)
	{
		// A state of 0 shows the PPHelper_1 tip, whose button callback is NeedToLoginUI. Any other
		// state lets the base request pay info.
		if (PPHelper.Singleton().LoginState() == 0)
		{
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("PPHelper_1"), new string[]
			{
				Localization.Get("UITIP_OK")
			}, null, NeedToLoginUI, null));
		}
		else
		{
			base.RequestPayInfo(arg);
		}
	}

	protected override void DoPay(int Price, uint ProductID, string BillNo, string ItemName, string UID, int Count)
	{
		// Count and ProductID are not forwarded; the final argument is the literal 1.
		PPHelper.Singleton().Pay(Price, BillNo, ItemName, UID, 1);
	}

	/// <summary>
	/// Forwards to the base. RequestPayInfo passes this method as the tip's button callback.
	/// </summary>
	public override void NeedToLoginUI(int vIndex, object vObj)
	{
		base.NeedToLoginUI(vIndex, vObj);
	}

	/// <summary>
	/// Uses the same PPHelper_1 key as the not-logged-in pay tip.
	/// </summary>
	protected override string GetRequestLoginHint()
	{
		return Localization.Get("PPHelper_1");
	}

	protected override object OnHandleRequestBindingLogin(object pSender)
	{
		base.OnHandleRequestBindingLogin(pSender);
		PPHelper.Singleton().Login();
		return null;
	}

	protected override object OnHandleLoginSDK(object pSender)
	{
		base.OnHandleLoginSDK(pSender);
		PPHelper.Singleton().Login();
		return null;
	}

	private object OnHandlePPLoginResult(object pSender)
	{
		// On success, 2 requests the binding portal and 1 sends the PP login-start message. A
		// failed result calls nothing. mIsInBinding is reset in both cases.
		if ((bool)pSender)
		{
			if (mIsInBinding == 2)
			{
				RequestBindingPortal();
			}
			else if (mIsInBinding == 1)
			{
				SendEvent(GameEvent.SysEvent.kMSGIDX_REQ_LOGIN_PP_START);
			}
		}

		mIsInBinding = 0;
		return null;
	}
}
