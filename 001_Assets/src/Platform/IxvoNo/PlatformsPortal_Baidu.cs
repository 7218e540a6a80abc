/*
 * Handles portal login, account listing, reconnect and payment for the SDKBaiduManager platform.
 * OnHandleBaiduAccount asks the portal for the accounts tied to this device. LoginAccount fills
 * mBaiduToken from the reply and broadcasts it when it is non-empty. Login itself puts
 * Token_keyBaidu inside the Base64 auth string built by GetLoginAuth, so GetLoginURL adds no
 * separate token parameter. Logout does not reach the SDK.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using UnityEngine;

public class PlatformsPortal_Baidu : PlatformsPortalBase
{
	private static PlatformsPortal_Baidu m_Instance;

	/// <summary>
	/// Maps each account's userId to its userName, as read from the portal's accounts list.
	/// GetBaiduTokenList returns this same instance rather than a copy.
	/// </summary>
	protected Dictionary<string, string> mBaiduToken = new Dictionary<string, string>();

	public PlatformsPortal_Baidu()
		: base()
	{
	}

	public static PlatformsPortal_Baidu Singleton()
	{
		return PlatformsPortal_Baidu.m_Instance;
	}

	private void Awake()
	{
		PlatformsPortal_Baidu.m_Instance = this;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BAIDU_LOGIN_ACCOUNT, OnHandleBaiduAccount);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BAIDU_ADD_ACCOUNT, OnHandleBaiduAddAccount);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BAIDU_LOGIN_START, OnHandlBaiduLoginStart);
		UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BAIDU_RELOGIN, OnHandleBaiduReLogin);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BAIDU_LOGIN_ACCOUNT, OnHandleBaiduAccount);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BAIDU_ADD_ACCOUNT, OnHandleBaiduAddAccount);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BAIDU_LOGIN_START, OnHandlBaiduLoginStart);
		RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BAIDU_RELOGIN, OnHandleBaiduReLogin);
	}

	private object OnHandleBaiduAccount(object pSender)
	{
		// The device is identified by the MD5 of Unity's SystemInfo.deviceUniqueIdentifier, sent
		// as mac.
		string deviceMac = TextEncode.Convert.MD5ByString(SystemInfo.deviceUniqueIdentifier);
		string platformID = GetPlatformID();
		string text = string.Format("{0}/pp/bdsingel_account?req=doInfo&mac={1}&platform={2}", this.mURL, deviceMac, platformID);
		LogManager.Log("AccountGame url=" + text);
		HttpRequest httpRequest = HttpRequest.Singleton();
		httpRequest.GET(text, new HttpRequest.GETCB(this.LoginAccount));
		return null;
	}

	private object OnHandleBaiduAddAccount(object pSender)
	{
		return null;
	}

	public Dictionary<string, string> GetBaiduTokenList()
	{
		return this.mBaiduToken;
	}

	protected void LoginAccount(string url, string error, string reply, object userData)
	{
		// Cleared before the reply is checked, so an error, an empty reply or a non-zero state
		// leaves the list empty.
		this.mBaiduToken.Clear();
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
				LogManager.Log("LoginGame reply=" + reply);
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.LoadXml(reply);
				string text = string.Empty;
				XmlNode xmlNode = xmlDocument.SelectSingleNode("belravel");
				XmlNode xmlNode2 = xmlNode.SelectSingleNode("state");
				XmlElement xmlElement = xmlNode2 as XmlElement;
				// A state value other than "0" ends processing with no event. A reply with no
				// state element still goes on to read the accounts.
				if (xmlElement != null)
				{
					text = xmlElement.GetAttribute("value");
					if (text != "0")
					{
						return;
					}
				}
				// If the reply has no accounts node, the next loop throws. Each child node is cast
				// to XmlElement.
				XmlNode xmlNode3 = xmlNode.SelectSingleNode("accounts");
				foreach (XmlElement xmlElement2 in xmlNode3.ChildNodes)
				{
					// Dictionary.Add throws on a repeated userId, which stops the loop with only
					// the earlier accounts stored.
					this.mBaiduToken.Add(xmlElement2.GetAttribute("userId"), xmlElement2.GetAttribute("userName"));
				}
				// The event carries the live dictionary and is sent only when at least one account
				// was read.
				if (this.mBaiduToken.Count > 0)
				{
					base.SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BAIDU_RECEIVE_ACCOUNT, this.mBaiduToken);
				}
			}
		}
	}

	protected void AddAccount(string url, string error, string reply, object userData)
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
				LogManager.Log("LoginGame reply=" + reply);
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.LoadXml(reply);
				string value = string.Empty;
				XmlNode xmlNode = xmlDocument.SelectSingleNode("belravel");
				XmlNode xmlNode2 = xmlNode.SelectSingleNode("state");
				XmlElement xmlElement = xmlNode2 as XmlElement;
				if (xmlElement != null)
				{
					value = xmlElement.GetAttribute("value");
					// Only state "0" produces a tip, whose button runs GoToLogin; any other state
					// ends silently.
					if (value == "0")
					{
						base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,
							new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("BAIDU_0", true), new string[]
							{
								Localization.Get("UITIP_OK", true)
							}, null, new UITipShowInfo.TipButtonClickCallBack(this.GoToLogin), null, true, true));
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Sends a total logout and then stores the account count as the login account id; with three
	/// cached accounts it stores 3.
	/// </summary>
	private void GoToLogin(int index, object vObj)
	{
		base.SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT, null);
		GlobalValueManager.SetLoginAccountID(this.mBaiduToken.Count);
	}

	private object OnHandlBaiduLoginStart(object IsSuccess)
	{
		LogManager.Log("Start Login Baidu Server");
		this.RequestLogin(0, null);
		return null;
	}

	/// <summary>
	/// Before Base64 encoding, a token "u1" and device hash "h" give
	/// "serverRealmID=&amp;userName=u1&amp;hash=h".
	/// </summary>
	public override string GetLoginAuth()
	{
		string text = string.Format(new StringBuilder().Append("serverRealmID=&userName={0}&hash={1}").ToString(), GlobalCacheValueManager.Token_keyBaidu, IxvoNo_Base.GetDeviceHash());
		LogManager.Log("GetLoginAuth src=" + text);
		return IxvoNoThirdParty.EncodeToBase64(text);
	}

	/// <summary>
	/// verify is the MD5 of the encoded auth, timestamp and the fixed signing key, in that order.
	/// </summary>
	protected override string GetLoginURL()
	{
		string loginAuth = this.GetLoginAuth();
		string text = "<login-sign-key>";
		string deviceHash = IxvoNo_Base.GetDeviceHash();
		string text2 = IxvoNo_Base.GetTimeStamp();
		string text3 = TextEncode.Convert.MD5ByString(new StringBuilder().Append(loginAuth).Append(text2).Append(text).ToString());
		string text4 = "2";
		return string.Format("{0}/pp/loginGlobal?req=dologin&auth={1}&verify={2}&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}&platform={8}", new object[]
		{
			this.mURL,
			loginAuth,
			text3,
			GlobalConst.gameName,
			text2,
			text4,
			string.Empty,
			deviceHash,
			GetPlatformID()
		});
	}

	protected override string GetLoginToken()
	{
		return GlobalCacheValueManager.Token_keyBaidu;
	}

	protected override void RequestPayInfo(object arg)
	{
		base.RequestPayInfo(arg);
	}

	protected override void DoPay(int Price, uint ProductID, string BillNo, string ItemName, string UID, int Count)
	{
		// The platform product code is looked up per product from DataConfigShop.PlatID_Baidu, and
		// the notify URI is added.
		SDKBaiduManager.Singleton().DoPay(UID, BillNo, ItemName, ProductID, DataConfigShop.Singleton().getShopConfigInfo(ProductID).PlatID_Baidu, Price, base.GetPlatformNotifyURI());
	}

	private object OnHandleBaiduReLogin(object arg)
	{
		this.Reconnect();
		return null;
	}

	/// <summary>
	/// Returns without calling the SDK, whatever the sender.
	/// </summary>
	protected override object OnHandleLogOut(object pSender)
	{
		return null;
	}
}
