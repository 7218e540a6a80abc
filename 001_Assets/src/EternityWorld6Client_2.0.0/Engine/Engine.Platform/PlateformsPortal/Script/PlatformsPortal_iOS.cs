/*
 * Runs the iOS login and App Store purchase flow by reacting to game events, sending signed HTTP
 * GET requests and parsing XML replies whose root is "belravel" into GlobalCacheValueManager. For
 * login, the start event leads to RequestServer, and ServerList stores the state, account, temp
 * key and realm ID before it calls the base RequestLogin. LoginGame then stores the game server
 * address and token and raises the connect event. For a purchase, the pay event stores
 * currProductID and starts StoreKit, GetTransactionReceipt takes the receipt string, and
 * PayAppStoreBill raises pay success once the audit reply carries a transaction ID. The pay URL
 * reads gameCheck, userName and serverRealmID, so those login replies must have arrived before any
 * purchase.
 */
using System;
using UnityEngine;
using System.Text;
using System.Text.RegularExpressions;//正则表达式
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.NetworkInformation;
using System.Xml;

public class PlatformsPortal_iOS : PlatformsPortalBase
{
	/// <summary>
	/// Set only in Awake, so Singleton returns null until an instance has woken, and the last
	/// instance to wake replaces any earlier one.
	/// </summary>
	private static PlatformsPortal_iOS m_Instance;

	public PlatformsPortal_iOS()
	{
	}

	public static	PlatformsPortal_iOS	Singleton()
	{
		return m_Instance;
	}

	void	Awake()
	{
		m_Instance	= this;
		
		initStore();
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		// Each registration here is paired with an UnRegistEvent in OnDisable using the same
		// handler, so any event added here needs its matching removal there.
		RegistEvent(GameEvent.SysEvent.kMSGIDX_REQ_LOGIN_IOS_START, OnHandleIOSLoginCallBack);
		RegistEvent(GameEvent.SysEvent.kMSGIDX_REQ_IOS_SET_PASSWORD, OnHandleSetPasswordCallBack);
		RegistEvent(GameEvent.SysEvent.kMSGIDX_REQ_BILL_IOS, OnHandleAppStoreRequestPayInfoCallBack);
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		UnRegistEvent(GameEvent.SysEvent.kMSGIDX_REQ_LOGIN_IOS_START, OnHandleIOSLoginCallBack);
		UnRegistEvent(GameEvent.SysEvent.kMSGIDX_REQ_IOS_SET_PASSWORD, OnHandleSetPasswordCallBack);
		UnRegistEvent(GameEvent.SysEvent.kMSGIDX_REQ_BILL_IOS, OnHandleAppStoreRequestPayInfoCallBack);
	}

	private void	initStore()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// The second argument is the name of the public GetTransactionReceipt method below,
			// which takes the receipt string.
			IOSStoreKitUtil.initAppStore("AppStoreKit", "GetTransactionReceipt");
		}
	}
	
	private object	OnHandleSetPasswordCallBack(object arg)
	{
		// The argument is unboxed directly, so a payload that is not a boxed int throws
		// InvalidCastException; states 1 and 2 both fall through to return null.
		int state = (int)arg;
		if (state == 1)
		{
		}
		else if (state == 2)
		{
		}
		return null;
	}
	
	private object OnHandleIOSLoginCallBack(object arg)
	{
		RequestServer();
		return null;
	}

	private object	OnHandleAppStoreRequestPayInfoCallBack(object arg)
	{
		// Unboxing needs an exact boxed uint. The stored ID is later read by GetiOSPayURL and by
		// the PayAppStoreBill log, so a second purchase started before the first receipt arrives
		// replaces it.
		currProductID	= (uint)arg;
		LogManager.Log("OnHandleAppStoreRequestPayInfoCallBack productID = " + currProductID);
		
		IOSStoreKitUtil.payIOSStore((int)currProductID);

		// This overlay is hidden again at the start of GetTransactionReceipt and again in
		// PayAppStoreBill.
		SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_LOADING_TRANSPARENT, null);
		return null;
	}

	public void	GetTransactionReceipt(string receipt)
	{
		LogManager.Log("GetTransactionReceipt receipt = " + receipt);

		SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_TRANSPARENT, -1.0f);

		// This is a plain substring test: any receipt text containing "falied" raises
		// ACT_CARD_PAY_NOT_FINISHED, and any other text, including an empty string, is sent whole
		// for server audit.
		if (receipt.Contains("falied"))
		{
			SendEvent(GameEvent.SysEvent.ACT_CARD_PAY_NOT_FINISHED, null);
		}
		else
		{
			AppStoreRequestPayInfo(receipt);
		}
	}

	private void RequestServer()
	{
		string url = GetServerURL();
		LogManager.Log("ServerURL url="+url);
		HttpRequest req = HttpRequest.Singleton();
		// The reply arrives asynchronously in ServerList, which receives the url, error, reply and
		// userData.
		req.GET(url, ServerList);
	}

	private void	AppStoreRequestPayInfo(string receipt)
	{
		string url = GetiOSPayURL(receipt);
		LogManager.Log("RequestPayInfo url="+url);
		HttpRequest req = HttpRequest.Singleton();
		req.GET(url, PayAppStoreBill);
	}

	private void 	ServerList(string url, string error, string reply, object userData)
	{
		// A transport error shows its raw text in the tip dialog, while an empty reply shows the
		// localized PPHelper_2 text instead.
		if( error != null)
		{
			LogManager.Log("ServerList error:"+error);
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
		LogManager.Log("ServerList reply = "+reply);
		
		XmlDocument xml = new XmlDocument(); 
		// The reply must be XML whose root element is named belravel, because LoadXml throws on
		// malformed text and every later lookup goes through xn.
		xml.LoadXml(reply);
		string value = string.Empty;
		XmlNode xn = xml.SelectSingleNode("belravel");
		#region 状态
		XmlNode node = xn.SelectSingleNode("state");

		XmlElement elt = node as XmlElement;
		if( elt != null)
		{
			value = elt.GetAttribute("value");
			// TryParse writes 0 into state when the attribute is missing or not numeric. gameCheck
			// comes from "logincheck" here but from "gamecheck" in LoginGame.
			int.TryParse(value, out GlobalCacheValueManager.state);
			GlobalCacheValueManager.gameCheck = elt.GetAttribute("logincheck");
			string tmp = elt.GetAttribute("time");
		}
		#endregion 状态
		
		#region 账号信息
		node = xn.SelectSingleNode("userInfo");
		if( node != null)
		{
			elt = node as XmlElement;
			// account and userName both take the userName attribute; GetServerURL sends account,
			// while the login and pay URLs send userName.
			GlobalCacheValueManager.account = elt.GetAttribute("userName");
			GlobalCacheValueManager.userName = elt.GetAttribute("userName");
			value = elt.GetAttribute("password");
			// The cached password is replaced only by a non-empty value, so an earlier one
			// survives replies that omit it.
			if( value != null && value.Length > 0)
			{
				GlobalCacheValueManager.password = value;
			}
			string tmp = elt.GetAttribute("formalFlag");
		}
		
		node = xn.SelectSingleNode("tmpKey");
		if( node != null)
		{
			elt = node as XmlElement;
			string tmp = elt.GetAttribute("value");
			// Persisting the key lets GetiOSKey read it back in later sessions to salt the
			// password hash in GetLoginURL.
			PlayerPrefs.SetString("iOSTempKey", tmp);
		}
		#endregion
		
		#region 服务器信息
		node = xn.SelectSingleNode("servers");
		if( node != null)
		{
			XmlNode no = node.SelectSingleNode("rec-server");
			if( no != null)
			{
				elt = no as XmlElement;
				GlobalCacheValueManager.serverRealmID = elt.GetAttribute("serverRealmID");
				string serverName = elt.GetAttribute("serverName");
				// Login continues only when servers/rec-server exists; otherwise ServerList
				// returns without RequestLogin and without showing a tip.
				RequestLogin(0, null);
			}
		}
		#endregion 服务器信息
	}

	protected override	void LoginGame(string url, string error, string reply, object userData)
	{
		if( error != null)
		{
			LogManager.Log("LoginGame error:"+error);
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP , new UITipShowInfo(Localization.Get("UITIP_HINT" , true), error,
			                                                                   new string[]{Localization.Get("UITIP_OK", true)}, null, null, null, true, true)); 
			return;
		}
		if (reply == string.Empty)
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
			int.TryParse(value, out GlobalCacheValueManager.state);
			GlobalCacheValueManager.gameCheck = elt.GetAttribute("gamecheck");
		}
		#endregion 状态
		
		#region 服务器信息
		// Without serverInfo the method shows UITIP_OUT_OF_SERVER and returns before any connect
		// event, logging the parsed state.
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
		// A port that fails to parse leaves 0, which is still passed in the connect event as "0".
		uint.TryParse(value, out GlobalCacheValueManager.port);
		GlobalCacheValueManager.token	= elt.GetAttribute("token");
		
		GlobalCacheValueManager.hash	= IxvoNo_Base.GetDeviceHash();
		GlobalCacheValueManager.isUsePortal	= true;
		#endregion 服务器信息
		
		//链接游戏服务器
		SendEvent(GameEvent.WebEvent.EVENT_WEB_REQUEST_CONNECT, new string[] {GlobalCacheValueManager.ip, GlobalCacheValueManager.port.ToString()});
		// The connect event carries ip and port as strings, and the transparent overlay shown here
		// stays up until another handler hides it.
		SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_LOADING_TRANSPARENT , null);
	}

	private void	PayAppStoreBill(string url, string error, string reply, object userData)
	{
		// The overlay is hidden before any check, so every outcome of the audit, including errors,
		// clears it.
		SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_TRANSPARENT, -1.0f);
		if ((error != null) || (reply == string.Empty))
		{
			LogManager.Log("PayAppStoreBill error:" + error);
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP , new UITipShowInfo(Localization.Get("UITIP_HINT" , true), error,
			                                                                    new string[]{Localization.Get("UITIP_OK", true)}, null, null, null, true, true)); 
			return;
		}
		LogManager.Log("PayAppStoreBill reply=" + reply);

		XmlDocument xml = new XmlDocument(); 
		xml.LoadXml(reply);
		XmlNode	xn = xml.SelectSingleNode("belravel");
		XmlNode node = xn.SelectSingleNode("state");
		XmlElement elt = node as XmlElement;
		if (elt != null)
		{
			string status = elt.GetAttribute("value");
		}

		// Success depends only on a non-empty transactionID value; the state attribute read above
		// does not affect the result.
		node = xn.SelectSingleNode("transactionID");
		if (node != null)
		{
			elt = node as XmlElement;
			string billNO = elt.GetAttribute("value");
			if (billNO != null && billNO.Length > 0)
			{

				LogManager.Log("PayAppStoreBill productID=" + currProductID + "; billNo=" + billNO);
				SendEvent(GameEvent.SysEvent.kMSGIDX_REQ_PAY_SUCCESS, null);
			}
		}
	}
	
	protected string GetServerURL()
	{
		string hash		= IxvoNo_Base.GetDeviceHash();
		string auth		= GetiOSServerAuth();
		string time		= IxvoNo_Base.GetTimeStamp();
		string key			= "YOUR_SERVER_LIST_KEY";
		// verify is the MD5 of device hash, key and time joined in that order, and the same time
		// stamp is sent in the query, so both sides must join the parts in the same order.
		string verify	= TextEncode.Convert.MD5ByString(hash+key+time);
		string osVersion	= GetOSVersion();
		string deviceType	= GetDeviceType();
		string platformID	= GetPlatformID();

		string url = string.Format("{0}/getGlobalServers?req=getServer&hash={1}&auth={2}&gameName={3}&verify={4}&time={5}&osversion={6}&deviceType={7}&platform={8}&userName={9}",
		                           mURL, hash, auth, GlobalConst.gameName, verify, time, osVersion, deviceType, platformID, GlobalCacheValueManager.account);
		return url;
	}

	protected override string GetLoginURL()
	{
		string auth			= GetiOSLoginAuth();
		string key			= "YOUR_LOGIN_KEY";
		string aKey			= GetiOSKey();
		string	passwordKey	= TextEncode.Convert.MD5ByString(GlobalCacheValueManager.password+aKey);
		string time			= IxvoNo_Base.GetTimeStamp();
		string verify		= TextEncode.Convert.MD5ByString(auth+time+passwordKey+key);
		string	oper		= "2";
		string platformID	= GetPlatformID();

		LogManager.Log("passwordKey generated");
		LogManager.Log("verify = " + verify);
		string url = string.Format("{0}/login?req=dologin&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&password={6}&platform={7}",
		                           mURL, auth, verify, GlobalConst.gameName, time, oper, WWW.EscapeURL(GlobalCacheValueManager.password), platformID);
		return url;
	}

	private string GetiOSPayURL(string receipt)
	{
		string checking	= GlobalCacheValueManager.gameCheck;
		string hash		= IxvoNo_Base.GetDeviceHash();
		string time		= IxvoNo_Base.GetTimeStamp();
		string key		= "YOUR_RECEIPT_KEY";
		// checking is the gameCheck value from whichever state element was parsed last, either
		// from ServerList or from LoginGame.
		string verify	= TextEncode.Convert.MD5ByString(checking+GlobalConst.gameName+hash+time+key);
		
		string lockRet	= receipt;
		// roleID comes from the current user info, so building this URL needs user data to be
		// loaded already.
		string roleID	= DataUserManager.Singleton().GetUserInfo().ID.ToString();
		string platformID	= GetPlatformID();
		string url = string.Format("{0}/receipt?req=audit&gameName={1}&userName={2}&verify={3}&receipt_data={4}&serverRealmID={5}&hash={6}&productID={7}&roleID={8}&time={9}&platform={10}",
		                           mURL, GlobalConst.gameName, GlobalCacheValueManager.userName, verify, lockRet, GlobalCacheValueManager.serverRealmID, hash, currProductID.ToString(), roleID, time, platformID);
		return url;
	}

	
	private string	GetiOSServerAuth()
	{
		// For client version "1.2" the string is "version=1.2&mac=<mac>&udid=&uuid=<uuid>", always
		// with an empty udid, and it is Base64-encoded before use.
		string dev_mode	= "version=" + GlobalValueManager.S_ClientVersion
							+ "&mac=" + GetMacAddress()
							+ "&udid=" + string.Empty
							+ "&uuid=" + GetDeviceUUID();
		LogManager.Log("GetiOSServerAuth src="+dev_mode);
		return IxvoNoThirdParty.EncodeToBase64(dev_mode);
	}
	
	private string	GetiOSLoginAuth()
	{
		string str_ret = string.Format("serverRealmID={0}&userName={1}&hash={2}",
		                               GlobalCacheValueManager.serverRealmID,
		                               GlobalCacheValueManager.userName, IxvoNo_Base.GetDeviceHash());
		LogManager.Log("GetiOSLoginAuth src="+str_ret);
		return IxvoNoThirdParty.EncodeToBase64(str_ret);
	}

	private string	GetiOSKey()
	{
		// PlayerPrefs.GetString returns an empty string when the key was never saved, which
		// selects the fallback below.
		string key = PlayerPrefs.GetString("iOSTempKey");
		if (key != null && key.Length > 0)
		{
			return key;
		}
		LogManager.Log("GetiOSKey = " + key);
		return "YOUR_DEFAULT_IOS_KEY";
	}
	
	protected override string	GetRequestLoginHint()
	{
		return "iOSError! GetRequestLoginHint";
	}

	protected string	GetOSVersion()
	{
		string version = SystemInfo.operatingSystem;
		// Spaces and dots are removed, so an input such as "iOS 8.1.2" becomes "iOS812".
		version = version.Replace(" ", string.Empty);
		version = version.Replace(".", string.Empty);
		return version;
	}

	protected string	GetDeviceUUID()
	{
		return GlobalConst.UDID();
	}

	protected string	GetDeviceType()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			string model = SystemInfo.deviceModel;
			LogManager.Log("GetDeviceType = " + model);
			// iPad is checked before iPhone and iPod; any other player platform or unmatched model
			// returns kTargetMacOS.
			if (model.Contains("iPad"))
			{
				return "kTargetIpad";
			}
			else if (model.Contains("iPhone") || model.Contains("iPod"))
			{
				return "kTargetIphone";
			}
		}
		return "kTargetMacOS";
	}

	public	string	GetMacAddress()
	{
		string mac = string.Empty;
		NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces();
		// An interface described as "en0" is taken at once; otherwise the first interface with a
		// non-empty address ends the loop, so an en0 listed after it is never reached.
		foreach (NetworkInterface ni in nis)
		{
			if (ni.Description == "en0")
			{
				mac = ni.GetPhysicalAddress().ToString();
				break;
			}
			else
			{
				mac = ni.GetPhysicalAddress().ToString();
				if( mac != string.Empty)
				{
					break;
				}
			}
		}
		// When no interface yields an address, the fixed fallback string is returned.
		if (mac == null || mac.Length <= 0)
		{
			return "086266472DD0";
		}
		return mac;
	}
	
	public override void NeedToLoginUI(int vIndex, object vObj)
	{
		// This override only forwards to the base implementation.
		base.NeedToLoginUI(vIndex, vObj);
	}
}
