/*
 * Runs the portal side of login and payment for a Unity client. It builds signed HTTP GET URLs,
 * sends them through the HttpRequest singleton, and parses XML replies rooted at "belravel" in the
 * matching callbacks. Progress is kept in mCurStep, which becomes ES_Logining when a login request
 * goes out and ES_Logined, ES_GettedServerList or ES_Error as replies arrive. Parsed values go
 * into static holders such as GlobalCacheValueManager, and results are announced through SendEvent
 * and the public callback delegates. A login reply must be handled before payment, because
 * GetPayURL signs with the gamecheck and userName cached by _LoginCB.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// SendEvent, mPortalURL, GetDeviceHash, GetUserHash and GetServerTimeStamp are not declared here
/// and come through the IxvoNo_Statistic base chain.
/// </summary>
public class IxvoNoThirdParty : IxvoNo_Statistic
{
	/// <summary>
	/// Within this class only ES_Logining, ES_Logined, ES_Error and ES_GettedServerList are ever
	/// assigned to mCurStep.
	/// </summary>
	public enum EStep
	{
		ES_GetVersion,
		ES_CheckedVersion,
		ES_Guesting,
		ES_BeGusted,
		ES_Logining,
		ES_Logined,
		ES_Error,
		ES_GettedServerList
	}
	
	public delegate void RequestCallBackWithBool(bool success);
	public delegate void RequestCallBackWithInt(int state);
	
	/// <summary>
	/// Called with false when the server-list reply has a non-zero state or no servers node, and
	/// with true once the list has been parsed.
	/// </summary>
	public RequestCallBackWithBool requestServerListCallBack;
	public RequestCallBackWithInt requestAccountLevelUpCallBack;
	/// <summary>
	/// Receives the raw integer state from the register reply, unchanged.
	/// </summary>
	public RequestCallBackWithInt requestRegisterCallBack;
	public RequestCallBackWithInt requestFindPasswordCallBack;
    public delegate void RequestGetRoleNameCallBackDelegate(uint[] vRoleIdArray, Dictionary<uint, string> vRoleId2Name);
	public RequestGetRoleNameCallBackDelegate m_RequestGetRoleNameCallBack;
    public delegate void RequestChangeOrAddRoleNameCallBackDelegate(uint vRoleId, bool vSuccess);
	public RequestChangeOrAddRoleNameCallBackDelegate m_RequestChangeOrAddRoleNameCallBack;
	
	/// <summary>
	/// Set in Awake, so Singleton returns null until this component has woken.
	/// </summary>
	static IxvoNoThirdParty msInstance;

	/// <summary>
	/// Keyed by serverRealmID. It is only ever added to and never cleared, so lists from repeated
	/// replies accumulate.
	/// </summary>
	private Dictionary<uint, ServerInfo> mServerList = new Dictionary<uint, ServerInfo>();

    private EStep mCurStep;

	public PlayerFlag playerFlag;
	
	private string mUser;
	private string mPassword;
	/// <summary>
	/// Filled from the logincheck attribute of the server-list reply.
	/// </summary>
	private string mLoginCheck;
	
	/// <summary>
	/// Both IDs stay 0 until a server-list reply carries rec-server or pre-server elements, and
	/// they keep their last value when a later reply omits them.
	/// </summary>
	private uint mRecServerID;
	private uint mPreServerID;
	
	/// <summary>
	/// Holds UInt32.MaxValue until something assigns LoginServerId. This class never writes it
	/// anywhere else.
	/// </summary>
	private uint mLoginedServerID = System.UInt32.MaxValue;
	
	/// <summary>
	/// Only takes effect when the login reply contains a loginOutside node. It then overrides the
	/// flag to 0 and the message to a fixed text.
	/// </summary>
	public bool m_ForceUserCannotLogin = false;

	public static IxvoNoThirdParty Singleton()
	{
		return msInstance;
	}
	
	/// <summary>
	/// Restores the saved account and password at startup. If no account is saved, mUser keeps its
	/// null default rather than an empty string.
	/// </summary>
	void Awake()
	{
		msInstance = this;
		
		string tAccount = GetAccountPersistent();
		if (tAccount != string.Empty)
		{
			mUser = tAccount;
		}
		
		mPassword = GetPassword();
	}
	
	public EStep CurStep {get {return mCurStep;}}
	public string User
	{
		get { return mUser; }
		set { mUser = value; }
	}
	
	public Dictionary<uint, ServerInfo> ServerList
	{
		get {return mServerList;}
	}
	
	/// <summary>
	/// Returns null when the ID is not in the list; TryGetValue writes null to info on a miss.
	/// </summary>
	public ServerInfo serverInfoByServerID(uint serverID)
	{
		ServerInfo info = null;
		mServerList.TryGetValue(serverID, out info);
		return info;
	}
	
	public uint LoginServerId
	{
		get
		{
			return mLoginedServerID;
		}
		set
		{
			mLoginedServerID = value;
		}
	}
	
	public uint RecServerID
	{
		get {return mRecServerID;}
	}
	
	public uint PreServerID
	{
		get {return mPreServerID;}
	}
	
	/// <summary>
	/// Only Android and iPhone are told apart. Every other runtime, the editor included, reports
	/// the Windows target.
	/// </summary>
	TargetPlatform GetDeviceType()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			return TargetPlatform.kTargetAndroid;
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return TargetPlatform.kTargetIphone;
		}
		return TargetPlatform.kTargetWindows;
	}
	
	/// <summary>
	/// Returns a constant, so the mac field in GetAuth is the same on every device.
	/// </summary>
	public static string GetMacAddr()
	{
		return "Unknown";
	}

	/// <summary>
	/// Base64 of the UTF-8 bytes. It is the inverse of DecodeBase64 below.
	/// </summary>
	public static string EncodeToBase64(string src)
	{
		byte[] stringBytes = Encoding.UTF8.GetBytes(src);
		string base64String = Convert.ToBase64String(stringBytes);
		return base64String;
	}
	
	/// <summary>
	/// Convert.FromBase64String throws FormatException when the input is not valid Base64.
	/// </summary>
	public static string DecodeBase64(string src)
	{
		byte[] decbuff = Convert.FromBase64String(src);
		return Encoding.UTF8.GetString(decbuff);
	}
	
	/// <summary>
	/// Builds a query string and Base64-encodes it. The udid field is the MD5 of the literal word
	/// "udid", while the uuid field is the MD5 of the real device UDID.
	/// </summary>
	public static string GetAuth()
	{
		string src = string.Format("version={0}&mac={1}&udid={2}&uuid={3}",
									GlobalValueManager.GetClientVersion(), 
									GetMacAddr(), 
									TextEncode.Convert.MD5ByString("udid"), 
									TextEncode.Convert.MD5ByString(GlobalConst.UDID()));
		return EncodeToBase64(src);
	}
	
	/// <summary>
	/// Signs by taking the MD5 of auth, time and a key joined in that order. The portal can only
	/// match it if auth and time are sent exactly as hashed here, which is why callers strip CR/LF
	/// from auth before calling this.
	/// </summary>
	public string GetVerify(string auth, string time)
	{
		string k = "VERIFY_KEY_PLACEHOLDER";
		string verify = TextEncode.Convert.MD5ByString(auth + time + k);
		return verify;
	}
	
	public void StartLogin()
	{
	}
	
	/// <summary>
	/// The autoLogin argument is ignored; this always starts the global login in login_1.
	/// </summary>
	public void RequestServerList(bool autoLogin)
	{
		login_1();
	}
	
	/// <summary>
	/// Global login keyed on the device hash, with empty serverRealmID and userName inside auth.
	/// Only the Tencent branch builds a URL. On ThirdParty or any other platform the URL stays
	/// empty, so the step becomes ES_Error and no request is sent.
	/// </summary>
	public void login_1()
	{
		LogManager.Log("新的登录（alex）");
		string hash = GetDeviceHash();
		string time = GetServerTimeStamp();

		string auth = string.Empty;
		string url = string.Empty;
		
		string userName;
		
		switch(IxvoNoDef.m_Platform)
		{
			case Platform.ThirdParty:
			userName = "username";
			break;
			case Platform.Tencent:
			userName = TencentUserDataMgr.Singleton().m_TencentLoginResult.openId;
			break;
		default:			
			userName = "username";
			break;
		}
		// Example: hash "h1" gives the text "serverRealmID=&userName=&hash=h1", which is then
		// Base64-encoded.
		auth = (EncodeToBase64(string.Format("serverRealmID=&userName=&hash={0}", hash)));
		// Remove the auth '/r','/n'
		auth = auth.Replace("\r", string.Empty);
		// Both CR and LF are removed so the signed text and the sent parameter are identical.
		auth = auth.Replace("\n", string.Empty);
		switch(IxvoNoDef.m_Platform)
		{
			case Platform.ThirdParty:
			{
				break;
			}
			case Platform.Tencent:
			{
				TencentLoginResult vInfo = TencentUserDataMgr.Singleton().m_TencentLoginResult;
				string channel = TencentUserDataMgr.Singleton().m_Channel;
				string verify = GetVerify(auth, time);
                LogManager.Log("accessToken:" + (string.IsNullOrEmpty(vInfo.accessToken) ? "empty" : "set"));
                LogManager.Log("refreshToken:" + (string.IsNullOrEmpty(vInfo.refreshToken) ? "empty" : "set"));
				// mPortalURL is assigned only here. Login and GetPayURL reuse it, so they need a
				// prior Tencent login_1 run to have this address.
				mPortalURL = "http://203.0.113.10/portal";
			
				// operator is fixed at 0 and serverRealmID is empty. The tokens travel in the
				// query, which is why the two lines above log only whether each one is set.
				url = string.Format("{0}/pp/loginGlobal?req=dologin&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&openid={9}&openkey={10}&refresh_token={11}&channel={12}",
										mPortalURL, auth, verify , GlobalConst.gameName, time, 0, string.Empty, hash, IxvoNoDef.GetPlatform(), vInfo.openId, vInfo.accessToken, vInfo.refreshToken, channel);
				break;
			}
			default:
				Debug.LogError("unhandle platform:" + IxvoNoDef.m_Platform);
				break;
		}
		if (string.IsNullOrEmpty(url))
		{
			mCurStep = EStep.ES_Error;
			return;
		}
		// Only the part before '?' is logged, so auth, verify and tokens stay out of the log.
		LogManager.Log("url:" + url.Split('?')[0]);
		mCurStep = EStep.ES_Logining;
		HttpRequest request = HttpRequest.Singleton();
		// No user data is passed, and _LoginCB does not read any.
		request.GET(url, _LoginCB);//不重试访问
	}
	
	/// <summary>
	/// arg must be a boxed uint product ID. GetPayURL and PayBill both unbox it, and any other type
	/// throws InvalidCastException.
	/// </summary>
	public void RequestPayInfo(object arg)
	{
		string url = GetPayURL(arg);
	    LogManager.Log("RequestPayInfo url=" + url);
		HttpRequest request = HttpRequest.Singleton();
		request.GET(url, PayBill, arg);
	}
	
	/// <summary>
	/// 获取充值 时的鉴权串  
	/// </summary>	
	public string GetPayAuth(string productID)
	{
		// Realm comes from the current user info. userHash is the userName cached by _LoginCB, so
		// this depends on a finished login.
		string realmID = DataUserManager.Singleton().GetUserInfo().realm_idx.ToString();
		string userHash = GlobalCacheValueManager.userName;
		string src = string.Format("serverRealmID={0}&userName={1}&hash={2}&productID={3}", realmID, userHash, GetDeviceHash(), productID);
		
		LogManager.Log("GetPayAuth src=" + src);
		return EncodeToBase64(src);
	}
	
	protected virtual string GetPlatformID()
	{
		return DataConfigAppMaster.Singleton().m_Info.GetPlatformID().ToString();
	}
	
	/// <summary>
	/// get  pay  url
	/// </summary>
	protected virtual string GetPayURL(object arg)
	{
	    // The gamecheck value from the login reply is part of the signature. verify is the MD5 of
	    // gamecheck, auth, time and a key joined in that order.
	    string k = GlobalCacheValueManager.gameCheck;
		string productID = ((uint)arg).ToString();
		
		string auth = GetPayAuth(productID);
		string time = IxvoNo_Base.GetTimeStamp();
		string serverRole = "PAY_KEY_PLACEHOLDER";
		string verify = TextEncode.Convert.MD5ByString(k + auth + time + serverRole);
		string url = mPortalURL + "/pp/billno?req=getBillno&gameName="+ GlobalConst.gameName +"&verify=" + verify + "&auth=" + auth + "&time=" + time + "&roleID="+ DataUserManager.Singleton().GetUserInfo().ID.ToString();
		url += "&platform=" + GetPlatformID();
		return url;
	}
	
	/// <summary>
	/// userData is the same boxed uint passed to RequestPayInfo.
	/// </summary>
	protected void PayBill(string url, string error, string reply, object userData)
	{
		// On a transport error or an empty reply, BUY_RMB_END is sent so the shop can stop
		// waiting, and a tip shows the error text.
		if (error != null || reply == string.Empty)
		{			
			LogManager.Log("PayBill error:" + error); 
			SendEvent(GameEvent.EventShop.BUY_RMB_END,null);
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true)
                                 , error
                                 , new string[]{ Localization.Get("UITIP_OK", true) }
                                 , null
                                 , null
                                 , null
                                 , true
                                 , true));
			return;
		}
		
		LogManager.Log("PayBill reply=" +reply);
		
		// 解析返回值
        XmlDocument vXmlDoc = new XmlDocument();
        vXmlDoc.XmlResolver = null;
        vXmlDoc.LoadXml(reply);
        XmlNode rootNode = vXmlDoc.SelectSingleNode("belravel");

        XmlNode stateNode = rootNode.SelectSingleNode("state");
        XmlElement stateElement = stateNode as XmlElement;
        if (stateElement != null)
        {
            string billNo = stateElement.GetAttribute("billno");
           // The bill number is stored in ShopDataManager before the emptiness check below.
           ShopDataManager.CUR_TENCENT_BILL_NO = billNo;
			
            string state = stateElement.GetAttribute("value");
            
            string uid = stateElement.GetAttribute("userUID");

            // Only a non-empty billno continues the purchase. PayDataManager receives just the
            // product ID, and the bill number is available through the static set above.
            if (billNo != null && billNo.Length > 0)
            {
				uint productID = (uint)userData;
				ShopConfigInfo vShopConfigInfo = DataConfigShop.Singleton().getShopConfigInfo(productID);
				
				string roleId = DataUserManager.Singleton().GetUserInfo().ID.ToString();

				int buyCount = (int) vShopConfigInfo.Buy_Resource_Value;
				
				LogManager.Log("PayBill productID=" + productID + "; billNo=" + billNo);
				PayDataManager.Instance.payTencent(productID);				
            }
			else
			{
				// An empty billno ends the purchase flow with BUY_RMB_END and no tip.
				LogManager.Log("订单生存错误"); 
				
				SendEvent(GameEvent.EventShop.BUY_RMB_END,null);	
			}
        }
	}
	
	/// <summary>
	/// Empty virtual hook; nothing in this class calls it.
	/// </summary>
	protected virtual void DoPay(int Price, uint ProductID, string BillNo, string ItemName, string UID, int Count)
	{
	
	}

	/// <summary>
	/// Per-server login. auth carries serverId, the platform user name and GetUserHash. serverType
	/// is sent as its integer value in the operator field.
	/// </summary>
	public void Login(uint serverId, ServerType serverType = ServerType.MOBILE)
	{
        LogManager.Log("请求登录");
		string hash = GetUserHash();
		string time = GetServerTimeStamp();

		string auth = string.Empty;
		string url = string.Empty;
		
		string userName;
		
		switch(IxvoNoDef.m_Platform)
		{
			case Platform.ThirdParty:
			userName = "username";
			break;
			case Platform.Tencent:
			userName = TencentUserDataMgr.Singleton().m_TencentLoginResult.openId;
			break;
		default:			
			userName = "username";
			break;
		}
		// Example: serverId 5, user "u", hash "h" give "serverRealmID=5&userName=u&hash=h" before
		// Base64 encoding.
		auth = (EncodeToBase64(string.Format("serverRealmID={0}&userName={1}&hash={2}", serverId, userName, hash)));
		// Remove the auth '/r','/n'
		auth = auth.Replace("\r", string.Empty);
		auth = auth.Replace("\n", string.Empty);
		switch(IxvoNoDef.m_Platform)
		{
			case Platform.ThirdParty:
			{
				// For ThirdParty the user hash is sent both as hash and as token.
				url = string.Format("{0}/pp/login?req=dologin&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&&serverRealmID={6}&hash={7}&platform={8}&token={9}",
											mPortalURL, auth, GetVerify(auth, time) , GlobalConst.gameName, time, (int)serverType, serverId, hash, IxvoNoDef.GetPlatform(), hash);			
				break;
			}
			case Platform.Tencent:
			{
				TencentLoginResult vInfo = TencentUserDataMgr.Singleton().m_TencentLoginResult;
				string channel = TencentUserDataMgr.Singleton().m_Channel;
                LogManager.Log("accessToken:" + (string.IsNullOrEmpty(vInfo.accessToken) ? "empty" : "set"));
                LogManager.Log("refreshToken:" + (string.IsNullOrEmpty(vInfo.refreshToken) ? "empty" : "set"));
				
				url = string.Format("{0}/pp/login?req=dologin&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}&openid={9}&openkey={10}&refresh_token={11}&channel={12}",
										mPortalURL, auth, GetVerify(auth, time), GlobalConst.gameName, time, (int)serverType, serverId, hash, IxvoNoDef.GetPlatform(), vInfo.openId, vInfo.accessToken, vInfo.refreshToken,
				                        channel);
				break;
			}
			default:
				Debug.LogError("unhandle platform:" + IxvoNoDef.m_Platform);
				break;
		}
		LogManager.Log("url:" + url.Split('?')[0]);
		// The step is set before the reply arrives. _LoginCB moves it on only on a transport error
		// or when serverInfo is present.
		mCurStep = EStep.ES_Logining;
		HttpRequest request = HttpRequest.Singleton();
        // The server ID is passed as a one-element string array; _LoginCB does not read it.
        request.GET(url, _LoginCB, new string[] { serverId.ToString() });//不重试访问
	}

	// 获取服务器列表
	private void _GetServerListCB(string url, string error, string reply, object userData)
	{
		bool autoLogin = (bool)userData;
		
		if (error != null || reply == string.Empty)
		{
			mCurStep = EStep.ES_Error;
			return;
		}
		
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(reply);
		
		LogManager.Log(doc.OuterXml);
		
		int state = 0;
		XmlNode rootNode = doc.SelectSingleNode("belravel");
		if (rootNode != null)
		{
			XmlElement stateElement = rootNode.SelectSingleNode("state") as XmlElement;			
			mLoginCheck = stateElement.GetAttribute("logincheck");			
			// int.Parse throws if the value attribute is missing or not numeric.
			state = int.Parse(stateElement.GetAttribute("value"));
			
			if(state != 0)
			{				
				mCurStep = EStep.ES_Error;
				Debug.LogError(" 登陆Portal错误, state:" + state);
				if(state == -1 || state == -3)
				{	
					IxvoNo_Base.CleanPlayerInfo();					
					SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true)
                                          , Localization.Get("PORTAL_1", true)
                                          , new string[]{ Localization.Get("UITIP_OK", true) }
                                          , null
                                          , null
                                          , null
                                          , true
                                          , true));
				}
				else if (state == -2)
				{				
					SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true)
                                             , Localization.Get("PORTAL_2", true)
                                             , new string[]{ Localization.Get("UITIP_OK", true) }
                                             , null
                                             , null
                                             , null
                                             , true
                                             , true));
				}
				if (requestServerListCallBack != null)
                    requestServerListCallBack(false);
				return;
			}	
			
		    // A missing servers node shows the out-of-server tip and reports false, but leaves
		    // mCurStep unchanged.
		    XmlNode serversNode = rootNode.SelectSingleNode("servers");
			if (serversNode != null)
			{
				XmlElement recServerElement = serversNode.SelectSingleNode("rec-server") as XmlElement;
				if (recServerElement != null)
				{
					string recServerRealmID = recServerElement.GetAttribute("serverRealmID");
					// uint.Parse throws FormatException on an empty serverRealmID attribute.
					mRecServerID = uint.Parse(recServerRealmID);
				}
				
				// 读取上一次登入的服务器
				XmlElement preServerElement = serversNode.SelectSingleNode("pre-server") as XmlElement;
				if (preServerElement != null)
				{
					string preServerRealmID = preServerElement.GetAttribute("serverRealmID");
					mPreServerID = uint.Parse(preServerRealmID);
				}
				
				// 读取所有服务器信息
				XmlNode allServersNode = serversNode.SelectSingleNode("all-servers");
				if (allServersNode != null)
				{
					foreach (XmlNode node in allServersNode.ChildNodes)
					{
						XmlElement serverElement = node as XmlElement;
						if (serverElement != null)
						{
							ServerInfo info = new ServerInfo();
							string serverRealmID = serverElement.GetAttribute("serverRealmID");
							info.id = uint.Parse(serverRealmID);
							info.name = serverElement.GetAttribute("serverName");
							info.desc = serverElement.GetAttribute("desc");						
							serverRealmID = serverElement.GetAttribute("type");
							// The type attribute is read into the reused local and parsed as int.
							info.type = int.Parse(serverRealmID);
                            // When an ID repeats, the first entry is kept.
                            if(!mServerList.ContainsKey(info.id))
							mServerList.Add(info.id, info);
						}
					}
				}
			}
			else
			{
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true)
                                                 , Localization.Get("UITIP_OUT_OF_SERVER", true)
                                                 , new string[] { Localization.Get("UITIP_OK", true) }
                                                 , null
                                                 , null
                                                 , null
                                                 , true
                                                 , true));
                if (requestServerListCallBack != null)
                    requestServerListCallBack(false);

                return;
            }
		}
		else
		{
			// A missing root only logs. The step and the callback are left untouched.
			LogManager.LogError("Can not find belravel root");
			return;
		}
		
		mCurStep = EStep.ES_GettedServerList;
		
		
		if (requestServerListCallBack != null)
			requestServerListCallBack(true);
		
		// Auto-login targets mPreServerID, which is 0 if no pre-server element has ever been read.
		if (autoLogin)
			Login(mPreServerID);
	}
	
	/// <summary>
	/// Registers a push device token. verify is the MD5 of hash, key and time in that order, which
	/// differs from the order used by GetVerify. The whole URL, token included, is logged.
	/// </summary>
	public void RegisterAPNTokenToSever(string vDeviceToken)
	{
		   string k = "DEVICE_TOKEN_KEY_PLACEHOLDER";
		   string hash = IxvoNo_Base.GetUserHash();
		   string time = IxvoNo_Base.GetTimeStamp();
		   string verify = TextEncode.Convert.MD5ByString(hash + k + time);
		   string platId = IxvoNoDef.GetPlatform().ToString();
		   string url = string.Format("http://203.0.113.11/spportal_car/deviceupdate?req=token&deviceToken={0}&gameName={1}&hash={2}&time={3}&version={4}&verify={5}&platform={6}",
                                   vDeviceToken, GlobalConst.gameName, hash, time, GlobalValueManager.GetClientVersion(), verify, platId);
		   LogManager.Log("url:" + url);
		   HttpRequest request = HttpRequest.Singleton();
		   request.GET(url, _RegisterAPNTokenToSeverCB);
		
	}
	
	/// <summary>
	/// Stored as Base64 under the same PlayerPrefs key that GetPassword reads.
	/// </summary>
	public void SavePassword(string psd)
	{
		string psdBase64 = EncodeToBase64(psd);
		PlayerPrefs.SetString("3rdParty_UserPassword", psdBase64);
	}
	
	/// <summary>
	/// When nothing is saved, this returns the MD5 digest of a fixed literal, so callers never
	/// receive an empty string.
	/// </summary>
	public string GetPassword()
	{		
		string psd = PlayerPrefs.GetString("3rdParty_UserPassword", string.Empty);
		if (psd != string.Empty)
		{
			psd = DecodeBase64(psd);
		}
		else
		{
			psd = TextEncode.Convert.MD5ByString("123456");
		}
		return psd;
	}
	
	/// <summary>
	/// Writes the key that GetAccountPersistent and Awake read back.
	/// </summary>
	void SaveAccountPersistent(string account)
	{
		PlayerPrefs.SetString("3rdParty_UserName", account);
	}
	
	public string GetAccountPersistent()
	{
		return PlayerPrefs.GetString("3rdParty_UserName", string.Empty);
	}
	
	// 登陆返回
	private void _LoginCB(string url, string error, string reply, object userData)
	{
		if (error != null || reply == string.Empty)
		{
			mCurStep = EStep.ES_Error;
			Debug.LogError("Login Error:" + error);
	
			return;
		}
		
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(reply);
		
		LogManager.Log(doc.OuterXml);
		
		string state = string.Empty;
		// /belravel/state
		XmlNode rootNode = doc.SelectSingleNode("belravel");		
		XmlNode stateNode = rootNode.SelectSingleNode("state");
		XmlElement stateElement = stateNode as XmlElement;
		if (stateElement != null)
		{
			GlobalCacheValueManager.gameCheck = stateElement.GetAttribute("gamecheck");
			state = stateElement.GetAttribute("value");
			// TryParse writes 0 to state when the value is not numeric.
			int.TryParse(state, out GlobalCacheValueManager.state);

			GlobalCacheValueManager.gameCheck = stateElement.GetAttribute("gamecheck");
			
			// account and userName both take the reply's userName attribute.
			GlobalCacheValueManager.account = stateElement.GetAttribute("userName");
			GlobalCacheValueManager.userName = stateElement.GetAttribute("userName");
			GlobalCacheValueManager.userId = stateElement.GetAttribute("userId");

		}
		
		// 处理客户端登陆挡板处理
		XmlNode disableUserNode = rootNode.SelectSingleNode("loginOutside");
		// A missing loginOutside node only logs, and login continues.
		if(disableUserNode == null)
		{
			LogManager.LogError("loginOutside is Empty: So the client Can not Just The Server Condition By Jordan Park");
		}
		else
		{
			XmlElement  disableElement = disableUserNode as XmlElement;
			string flag = disableElement.GetAttribute("flag");
			int a = 1;
			// a starts at 1, but TryParse writes 0 on failure. A missing or non-numeric flag
			// therefore parses to 0 and blocks login; for example, flag "" leads to case 0.
			int.TryParse(flag, out a);
			string message = disableElement.GetAttribute("msg");
			LogManager.Log("flag:" + flag + " If flag == 0,forbid user to login");
			if(m_ForceUserCannotLogin) // 强制客户端无法登陆的宏定义开关
			{
				a = 0;
				message = "Client force user could not login";
			}

			// 0 blocks login, and the tip's button handler is OnHandlePortalForbidUserLogin. Any
			// other value continues.
			switch(a)
			{
			case 0:
				SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_PORTAL_FORBID_USER_LOGIN, null);				
				SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true)
                                         , message
                                         , new string[] { Localization.Get("UITIP_OK", true) }
                                         , null
                                         , OnHandlePortalForbidUserLogin
                                         , null
                                         , true
                                         , true));
				return;//直接返回，后面的工作不做了
			case 1:
			default:				
				break;
			
			}	
		}	
		// serverInfo
		XmlNode serverInfoNode = rootNode.SelectSingleNode("serverInfo");
		// Without serverInfo, a text tip with the state is shown and the step stays ES_Logining.
		if (serverInfoNode == null)
		{
			Debug.LogError("No server information. state:" + GlobalCacheValueManager.state);
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIPTEXT, new UITipTextShowInfo("Get Server IP & Port Encounter Error, state:" + GlobalCacheValueManager.state, 5));
		}
		else
		{
			XmlElement serverInfoElement = serverInfoNode as XmlElement;
			GlobalCacheValueManager.ip = serverInfoElement.GetAttribute("ip");
				string port = serverInfoElement.GetAttribute("port");
				// On a failed parse TryParse leaves the port at 0, and that 0 is what the connect
				// event then sends.
				uint.TryParse(port, out GlobalCacheValueManager.port);
				GlobalCacheValueManager.token = serverInfoElement.GetAttribute("token");
				GlobalCacheValueManager.hash = IxvoNo_Base.GetUserHash();

				mCurStep = EStep.ES_Logined;
				
				// The connect request carries ip and port as strings.
				SendEvent(GameEvent.WebEvent.EVENT_WEB_REQUEST_CONNECT, new string[]{GlobalCacheValueManager.ip, GlobalCacheValueManager.port.ToString()});
		}
	}
	
	// 注册返回
	private void _RegisterCB(string url, string error, string reply, object userData)
	{
		if (error != null || reply == string.Empty)
		{
			Debug.LogError("Register encounter error:" + error);
			return;
		}
		
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(reply);
		
		LogManager.Log(doc.OuterXml);
		
		// /belravel/state
		XmlNode rootNode = doc.SelectSingleNode("belravel");
		XmlNode stateNode = rootNode.SelectSingleNode("state");
        XmlElement stateElement = stateNode as XmlElement;
		int state = System.Xml.XmlConvert.ToInt32(stateElement.GetAttribute("value"));
		
		if (requestRegisterCallBack != null)
			requestRegisterCallBack(state);
	}
	
	/// <summary>
	/// Only state 0 is logged; every other state is ignored without a message.
	/// </summary>
	private void _RegisterAPNTokenToSeverCB(string url, string error, string reply, object userData)
	{
		 if (error != null || reply == string.Empty)
		{
			Debug.LogError("Register encounter error:" + error);
			return;
		}
		
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(reply);
		
		LogManager.Log(doc.OuterXml);
		
		// /belravel/state
		XmlNode rootNode = doc.SelectSingleNode("belravel");
		XmlNode stateNode = rootNode.SelectSingleNode("state");
        XmlElement stateElement = stateNode as XmlElement;
		int state = System.Xml.XmlConvert.ToInt32(stateElement.GetAttribute("value"));
		
		if (state == 0)
		{
			LogManager.Log("Success");
		}
	}
	
	/// <summary>
	/// Clears user data, sets Time.timeScale back to 1 so the change-user flow runs at normal
	/// speed, then asks for a user change.
	/// </summary>
	void OnHandlePortalForbidUserLogin(int vIndex, object userInfo)
	{
		DataUserManager.Singleton().ResetData();		
		
		Time.timeScale = 1f;
		SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CHANGE_USER, null);
	}
}
