/*
 * Runs tourist login, account binding and bill requests against a portal web service, and passes
 * the results to the rest of the game through events. OnEnable subscribes the handlers and
 * OnDisable removes the same set. Each request is a GET URL whose verify field is an MD5 over
 * Base64 auth text, a timestamp and a key. Each reply is XML under a belravel root, and its values
 * are copied into GlobalCacheValueManager. A tourist's pay request waits in mCachePayInfo until a
 * binding result either replays it or reports it unfinished. Subclasses supply login URLs and the
 * payment step by overriding the virtual members.
 */
using System;
using UnityEngine;
using TextEncode;
using System.Xml;

public class			PlatformsPortalBase : Controller
{
	/// <summary>
	/// Product ID of the purchase in progress. PayBill stores it before calling DoPay, and
	/// subclasses read it later.
	/// </summary>
	public	uint		currProductID;
	[HideInInspector]
	public string	mURL		= "http://203.0.113.10/portal";
	/// <summary>
	/// Binding stage marker: 0 at start, 1 after OnHandleLoginSDK, 2 after
	/// OnHandleRequestBindingLogin.
	/// </summary>
	protected int	mIsInBinding	= 0;
	/// <summary>
	/// Pay argument held while a tourist binds an account; null means no purchase is pending. It
	/// must be a boxed uint, because GetPayURL casts it that way when it is replayed.
	/// </summary>
	protected object mCachePayInfo	= null;
	
	public	PlatformsPortalBase()
	{
	}

	protected virtual void OnEnable()
	{
		RegistEvent(GameEvent.SysEvent.kMSGIDX_REQ_BILL, OnHandleRequestPayInfoCallBack);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_SHOW_REQ_LOGIN, OnHandleShowReqLogin);
		// Change-user is subscribed with RegistListen rather than RegistEvent, so OnDisable must
		// remove it with UnRegistListen.
		RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_CHANGE_USER, OnHandleLogOut);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_QUIT_LOGIN, OnHandleLogOut);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_TOURSIT_LOGIN, OnHandleRequestTouristLogin);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BINDING_LOGIN, OnHandleRequestBindingLogin);
	}
	
	/// <summary>
	/// Each Regist call in OnEnable has its matching UnRegist call here. Subclasses that add
	/// handlers call base and remove their own, as the iOS portal does.
	/// </summary>
	protected virtual void OnDisable()
	{
		UnRegistEvent(GameEvent.SysEvent.kMSGIDX_REQ_BILL, OnHandleRequestPayInfoCallBack);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_SHOW_REQ_LOGIN, OnHandleShowReqLogin);
		UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_CHANGE_USER, OnHandleLogOut);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_QUIT_LOGIN, OnHandleLogOut);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_TOURSIT_LOGIN, OnHandleRequestTouristLogin);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BINDING_LOGIN, OnHandleRequestBindingLogin);
	}
	
	/// <summary>
	/// auth is the Base64 of "serverRealmID=&amp;userName=&lt;device id&gt;&amp;hash=&lt;device
	/// hash&gt;", and verify = MD5(auth + time + key) in that order. For time T the hashed text is
	/// auth followed by T and then the key. The realm is left empty, operator is "2" and loginLevel
	/// is "1".
	/// </summary>
	protected virtual string	GetTouristLoginURL()
	{
		string auth		= GetLoginToken();
		string str_ret	= string.Format("serverRealmID=&userName={0}&hash={1}", 
		                                  SystemInfo.deviceUniqueIdentifier, IxvoNo_Base.GetDeviceHash());
		// The same Base64 string is both sent as the auth parameter and hashed into verify.
		str_ret			= IxvoNoThirdParty.EncodeToBase64(str_ret);
		
		string key		= "YOUR_LOGIN_KEY";
		string hash		= IxvoNo_Base.GetDeviceHash();
		string time		= IxvoNo_Base.GetTimeStamp();
		string verify	= TextEncode.Convert.MD5ByString(str_ret+time+key);
		string	oper	= "2";
		string platformID = GetPlatformID();

		string url = string.Format("{0}/pp/loginGlobal?req=dologin&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&loginLevel={9}",
		                           mURL, str_ret, verify, GlobalConst.gameName, time, oper, string.Empty, hash, platformID, "1");
		return url;
	}

	/// <summary>
	/// Default is an empty URL; the iOS portal overrides it with its password-based login.
	/// </summary>
	protected virtual string	GetLoginURL()
	{
		return string.Empty;
	}

	/// <summary>
	/// Read only by RequestBindingPortal; platforms that bind accounts override it.
	/// </summary>
	protected virtual string GetBindingLoginURL()
	{
		return string.Empty;
	}

	protected virtual string	GetLoginToken()
	{
		return string.Empty;
	}
	
	protected virtual string	GetLoginUID()
	{
		return string.Empty;
	}
	
	/// <summary>
	/// The platform ID from the app config is sent as the platform parameter of every portal URL.
	/// </summary>
	protected virtual string	GetPlatformID()
	{
		return DataConfigAppMaster.Singleton().m_Info.GetPlatformID().ToString();
	}
	
	protected virtual string	GetAccountID()
	{
		return DataUserManager.Singleton().GetUserInfo().Account_id.ToString();
	}
	
	protected virtual string	GetPlatformNotifyURI()
	{
		return DataConfigAppMaster.Singleton().m_Info.GetPlatformNotifyURI();
	}

	/// <summary>
	/// pSender is the product ID. A tourist is sent to binding first and the purchase waits. A
	/// formal user pays at once, and any stale cached purchase is dropped.
	/// </summary>
	protected virtual object	OnHandleRequestPayInfoCallBack(object pSender)
	{
		LogManager.Log("OnHandlePPRequestPayInfoCallBack");
		if (GlobalValueManager.GetLoginType() == GlobalValueManager.kLoginType_Tourist)
		{
			// OnHandleRequestBindingLogin clears mCachePayInfo, so the cache must be set after
			// this call; reversing the two lines would lose the pending purchase.
			OnHandleRequestBindingLogin(null);
			mCachePayInfo = pSender;
		}
		else
		{
			mCachePayInfo = null;
			RequestPayInfo(pSender);
		}
		return null;
	}

	/// <summary>
	/// Drops a pending purchase and reports it as unfinished; does nothing when none is pending.
	/// </summary>
	protected virtual void OnLoginFailed()
	{
		if (mCachePayInfo != null)
		{
			mCachePayInfo = null;
			SendEvent(GameEvent.SysEvent.ACT_CARD_PAY_NOT_FINISHED, null);
		}
	}

	/// <summary>
	/// Result code "0" is success; "-15" and any other code, including "-1" from BindingGame, are
	/// failures that log out and show tips NET_13 and NET_12. On success the session becomes
	/// formal, a cached purchase is replayed (otherwise tip NET_14 is shown), and the
	/// binding-success event is always sent.
	/// </summary>
	protected virtual void OnBingingResult(string IsSuccess)
	{
		if (IsSuccess == "0")
		{
			//绑定成功
			GlobalValueManager.SetLoginType(GlobalValueManager.kLoginType_Formal);

			if (mCachePayInfo != null)
			{
				// The cached object travels on as the request's userData, so clearing the field
				// afterwards does not affect the pending bill.
				RequestPayInfo(mCachePayInfo);
				mCachePayInfo = null;
			}
			else
			{
				SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("NET_14", true),
				                                                             new string[] { Localization.Get("UITIP_SUBMIT", true) }, null, null, null, true, true));
			}
			SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BINDING_SUCCESS, null);
		}
		else if (IsSuccess == "-15")
		{
			// Passes a boxed 15 to the logout handler, which does nothing in this class.
			OnHandleLogOut((object)15);
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("NET_13", true),
			                                                             new string[] { Localization.Get("UITIP_SUBMIT", true) }, null, null, null, true, true));
		}
		else
		{
			OnHandleLogOut((object)15);
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("NET_12", true),
			                                                             new string[] { Localization.Get("UITIP_SUBMIT", true) }, null, null, null, true, true));
		}
		// On failure a pending purchase is abandoned and reported as unfinished; on success the
		// cache was already cleared above.
		if (IsSuccess != "0" && mCachePayInfo != null)
		{
			mCachePayInfo = null;
			SendEvent(GameEvent.SysEvent.ACT_CARD_PAY_NOT_FINISHED, null);
		}
	}

	/// <summary>
	/// Marks the session as tourist before requesting. The reply goes to the same LoginGame handler
	/// that formal login uses.
	/// </summary>
	protected virtual object OnHandleRequestTouristLogin(object pSender)
	{
		GlobalValueManager.SetLoginType(GlobalValueManager.kLoginType_Tourist);
		string url = GetTouristLoginURL();
		LogManager.Log("TouristLogin url=" + url);
		HttpRequest req = HttpRequest.Singleton();
		req.GET(url, LoginGame);
		return null;
	}

	/// <summary>
	/// Sets the formal login type before the request, so the type is already set when LoginGame
	/// handles the reply.
	/// </summary>
	protected virtual void RequestLogin(int vIndex = 0, object vObj = null)
	{
		GlobalValueManager.SetLoginType(GlobalValueManager.kLoginType_Formal);
		string url = GetLoginURL();
		LogManager.Log("LoginGame url="+url);
		HttpRequest req = HttpRequest.Singleton();
		req.GET(url, LoginGame);
	}

	protected virtual object OnHandleLoginSDK(object pSender)
	{
		mIsInBinding = 1;
		return null;
	}

	protected virtual object OnHandleRequestBindingLogin(object pSender)
	{
		mIsInBinding = 2;
		mCachePayInfo = null;
		return null;
	}

	/// <summary>
	/// The reply goes to BindingGame, which turns it into an OnBingingResult call.
	/// </summary>
	protected void RequestBindingPortal()
	{
		string url = GetBindingLoginURL();
		LogManager.Log("BingingLogin url=" + url);
		HttpRequest req = HttpRequest.Singleton();
		req.GET(url, BindingGame);
	}

	/// <summary>
	/// A transport error or empty reply shows a tip and stops. Otherwise the XML reply goes through
	/// three checks in order. The state element fills the cached identity fields. A loginOutside
	/// flag of 0 stops with the server's message. A missing serverInfo stops with an out-of-server
	/// tip. Only after all three pass are ip, port and token cached and the connect event sent.
	/// </summary>
	protected virtual void LoginGame(string url, string error, string reply, object userData)
	{
		if( error != null)
		{
			LogManager.Log("LoginGame error:"+error);
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP , new UITipShowInfo(Localization.Get("UITIP_HINT" , true), error,
			                                                                   new string[]{Localization.Get("UITIP_OK", true)}, null, null, null, true, true)); 
			return;
		}
		if( reply == string.Empty)
		{
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP , new UITipShowInfo(Localization.Get("UITIP_HINT" , true), Localization.Get("PPHelper_2" , true),
			                                                                   new string[]{Localization.Get("UITIP_OK", true)}, null, null, null, true, true)); 
			return;
		}
		LogManager.Log("LoginGame reply=" + reply);

		XmlDocument xml = new XmlDocument(); 
		xml.LoadXml(reply);

		string value = string.Empty;
		XmlNode	xn = xml.SelectSingleNode("belravel");

		#region 状态
		XmlNode node = xn.SelectSingleNode("state");
		
		XmlElement elt = node as XmlElement;
		if( elt != null)
		{
			value = elt.GetAttribute("value");
			// int.TryParse writes 0 into state when the value is missing or not numeric.
			int.TryParse(value, out GlobalCacheValueManager.state);
			GlobalCacheValueManager.gameCheck = elt.GetAttribute("gamecheck");
            // account and userName both take the userName attribute.
            GlobalCacheValueManager.account = elt.GetAttribute("userName");
			GlobalCacheValueManager.userName = elt.GetAttribute("userName");
			GlobalCacheValueManager.userId = elt.GetAttribute("userId");
            Debug.Log("Receive Form Portal:" + GlobalCacheValueManager.gameCheck);
		}
		#endregion 状态
		
		#region 官方服务器
		// loginOutside is optional: when it is absent the problem is only logged and the login
		// continues.
		node = xn.SelectSingleNode("loginOutside");
		if (node == null)
		{
            LogManager.LogError("loginOutside is Empty: So the client Can not Just The Server Condition By 陈岚");
        }
		else
		{
			elt = node as XmlElement;
			string flag = elt.GetAttribute("flag");
			int outFlag = 1;
			// int.TryParse sets outFlag to 0 when it fails, so the initial 1 does not survive. An
			// empty or non-numeric flag is treated like 0 and stops the login here.
			int.TryParse(flag, out outFlag);
			if (outFlag == 0)
			{
				LogManager.Log("flag="+flag+" msg="+elt.GetAttribute("msg"));
				SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP , new UITipShowInfo(Localization.Get("UITIP_HINT" , true), elt.GetAttribute("msg"),
				                                                                   new string[]{Localization.Get("UITIP_OK", true)}, null, null, null, true, true)); 
				return;
			}
		}
		#endregion 官方服务器
		
		#region 服务器信息
		node = xn.SelectSingleNode("serverInfo");
		if( node == null)
		{
            Debug.LogError("No server information. state:"+GlobalCacheValueManager.state);
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP , new UITipShowInfo(Localization.Get("UITIP_HINT" , true), Localization.Get("UITIP_OUT_OF_SERVER" , true),
			                                                                    new string[]{Localization.Get("UITIP_OK", true)}, null, null, null, true, true)); 
			return;
		}
		elt = node as XmlElement;
		GlobalCacheValueManager.ip		= elt.GetAttribute("ip");
		value							= elt.GetAttribute("port");
		// A missing or invalid port leaves port at 0.
		uint.TryParse(value, out GlobalCacheValueManager.port);
		GlobalCacheValueManager.token	= elt.GetAttribute("token");

		GlobalCacheValueManager.hash	= IxvoNo_Base.GetDeviceHash();
		GlobalCacheValueManager.isUsePortal	= true;
		#endregion 服务器信息
		
		//链接游戏服务器
		LogManager.Log("EVENT_WEB_REQUEST_CONNECT");
		// The connect event carries ip and port as strings in that order; Reconnect sends the same
		// pair later.
		SendEvent(GameEvent.WebEvent.EVENT_WEB_REQUEST_CONNECT, new string[] {GlobalCacheValueManager.ip, GlobalCacheValueManager.port.ToString()});
		SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_LOADING_TRANSPARENT , null);
	}
	
	/// <summary>
	/// Unlike LoginGame, a transport error or an empty reply returns silently. OnBingingResult is
	/// not called in that case, so a cached purchase stays pending.
	/// </summary>
	protected virtual void BindingGame(string url, string error, string reply, object userData)
	{
		if( error != null)
		{
			return;
		}
		if( reply == string.Empty)
		{
			return;
		}
		LogManager.Log("Binging reply=" + reply);
		
		XmlDocument xml = new XmlDocument(); 
		xml.LoadXml(reply);
		string value = string.Empty;
		XmlNode	xn = xml.SelectSingleNode("belravel");
		#region 状态
		XmlNode node = xn.SelectSingleNode("state");
		
		XmlElement elt = node as XmlElement;
		if( elt != null)
		{
			value = elt.GetAttribute("value");
			// GetAttribute gives an empty string for a missing attribute. A state element without
			// a value therefore still reaches OnBingingResult and lands in its generic failure
			// branch.
			if (value != null && value == "0")
			{
				// The HasAttribute checks keep the identity cached earlier whenever the reply
				// leaves a field out.
				if (elt.HasAttribute("userName"))
					GlobalCacheValueManager.account	= elt.GetAttribute("userName");
				if (elt.HasAttribute("userName"))
					GlobalCacheValueManager.userName		= elt.GetAttribute("userName");
				if (elt.HasAttribute("userId"))
					GlobalCacheValueManager.userId			= elt.GetAttribute("userId");
			}
            Debug.Log(elt.HasAttribute("userName") +"|" + GlobalCacheValueManager.userName);
			if (value != null)
			{
				OnBingingResult(value);
				return;
			}
		}
		#endregion 状态
		// A reply with no state element counts as a failed binding.
		OnBingingResult("-1");
	}

	protected virtual void RequestPayInfo(object arg)
	{
		string url = GetPayURL(arg);
		LogManager.Log("RequestPayInfo url=" + url);
		HttpRequest req = HttpRequest.Singleton();
		// arg is passed again as userData, so PayBill receives the same product ID.
		req.GET(url, PayBill, arg);
	}

	/// <summary>
	/// arg must be a boxed uint, or the cast throws. verify = MD5(gameCheck + auth + time + key);
	/// gameCheck comes from the login reply, so it is only filled after LoginGame has run.
	/// </summary>
	protected virtual string	GetPayURL(object arg)
	{
		string checking = GlobalCacheValueManager.gameCheck;
		string productID = ((uint)arg).ToString();
		string auth		= GetPayAuth(productID);
		string time		= IxvoNo_Base.GetTimeStamp();
		string key		= "YOUR_PAY_KEY";
		string verify	= TextEncode.Convert.MD5ByString(checking+auth+time+key);
        
        string roleID	= DataUserManager.Singleton().GetUserInfo().ID.ToString();
		string platformID	= GetPlatformID();
        Debug.Log("Pay Game Check:" + GlobalCacheValueManager.gameCheck);
		string url = string.Format("{0}/pp/billno?req=getBillno&gameName={1}&verify={2}&auth={3}&time={4}&roleID={5}&platform={6}",
		                           mURL, GlobalConst.gameName, verify, auth, time, roleID, platformID);
		return url;
	}

	/// <summary>
	/// An empty or missing billno does nothing. A bill number looks up the shop entry for the
	/// product, stores currProductID and hands off to DoPay with a count of 1.
	/// </summary>
	protected virtual void	PayBill(string url, string error, string reply, object userData)
	{
		if ((error != null) || (reply == string.Empty))
		{
			LogManager.Log("PayBill error:" + error);
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP , new UITipShowInfo(Localization.Get("UITIP_HINT" , true), error,
			                                                                    new string[]{Localization.Get("UITIP_OK", true)}, null, null, null, true, true)); 
			return;
		}
		LogManager.Log("PayBill reply=" + reply);

		XmlDocument xml = new XmlDocument();
		xml.LoadXml(reply);
		XmlNode	xn = xml.SelectSingleNode("belravel");
		XmlNode node = xn.SelectSingleNode("state");
		XmlElement elt = node as XmlElement;
		if( elt != null)
		{
			string billNO = elt.GetAttribute("billno");
			string value = elt.GetAttribute("value");
			string UID	= elt.GetAttribute("userUID");
            if (billNO != null && billNO.Length > 0)
            {
                uint productID = (uint)userData;
                ShopConfigInfo shopInfo	= DataConfigShop.Singleton().getShopConfigInfo(productID);
                string	roleID	= DataUserManager.Singleton().GetUserInfo().ID.ToString();
                // Buy_Resource_Value is truncated to int and passed as Price.
                int ShowNO = (int)shopInfo.Buy_Resource_Value;
                currProductID = productID;
                LogManager.Log("PayBill productID=" + productID + "; billNo=" + billNO + "; ShopName=" + shopInfo.ShopName);
                // The role ID, not the userUID attribute read above, goes in as the UID argument.
                DoPay(ShowNO, shopInfo.ID, billNO, shopInfo.ShopName, roleID, 1);
            }
			
		}
	}

	/// <summary>
	/// Empty here; platform subclasses carry out the actual payment.
	/// </summary>
	protected virtual void DoPay(int Price, uint ProductID, string BillNo, string ItemName, string UID, int Count)
	{

	}

	/// <summary>
	/// Runs when the OK button of the login-required tip is pressed; it sends a total logout.
	/// </summary>
	public virtual void NeedToLoginUI(int vIndex, object vObj)
	{
		SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT, null);
	}
	
	/// <summary>
	/// Base64 of "serverRealmID=&lt;realm_idx&gt;&amp;userName=&lt;cached
	/// name&gt;&amp;hash=&lt;device hash&gt;&amp;productID=&lt;id&gt;". For product "1001" the text
	/// ends in "&amp;productID=1001" before encoding.
	/// </summary>
	public	string	GetPayAuth(string productID)
	{
		string serverID = DataUserManager.Singleton().GetUserInfo().realm_idx.ToString();
		string userName = GlobalCacheValueManager.userName;

		string str_ret = string.Format("serverRealmID={0}&userName={1}&hash={2}&productID={3}",
		                               serverID, userName, IxvoNo_Base.GetDeviceHash(), productID);
		LogManager.Log("GetPayAuth src="+str_ret);
		return IxvoNoThirdParty.EncodeToBase64(str_ret);
	}
	
	/// <summary>
	/// Same layout as the tourist auth, but with the realm and user name both left empty.
	/// </summary>
	public virtual string	GetLoginAuth()
	{
		string str_ret = string.Format("serverRealmID=&userName=&hash={0}", IxvoNo_Base.GetDeviceHash());
		LogManager.Log("GetLoginAuth src="+str_ret);
		return IxvoNoThirdParty.EncodeToBase64(str_ret);
	}

	/// <summary>
	/// Reuses the ip and port cached by the last successful LoginGame.
	/// </summary>
	protected virtual void Reconnect()
	{
		SendEvent(GameEvent.WebEvent.EVENT_WEB_REQUEST_CONNECT, new string[] {GlobalCacheValueManager.ip, GlobalCacheValueManager.port.ToString()});
	}
	
	/// <summary>
	/// Private, so subclasses change only the message text, through GetRequestLoginHint; the OK
	/// button routes to NeedToLoginUI.
	/// </summary>
	private object OnHandleShowReqLogin(object pSender)
	{
		SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP , new UITipShowInfo(Localization.Get("UITIP_HINT" , true), GetRequestLoginHint(),
		                                                                               new string[]{Localization.Get("UITIP_OK", true)}, null, new UITipShowInfo.TipButtonClickCallBack(NeedToLoginUI), null, true, true)); 
		return null;
	}

	protected virtual string	GetRequestLoginHint()
	{
		return "对不起，您还未登陆，请登陆后继续操作。";
	}

	/// <summary>
	/// Does nothing here, yet it handles change-user, quit-login and failed binding; subclasses
	/// override it to actually log out.
	/// </summary>
	protected virtual object OnHandleLogOut(object pSender)
	{
		return null;
	}
}
