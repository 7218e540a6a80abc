/*
 * Bridges a channel SDK's Java activity through PlatformSDK: Login, Logout, RequestToken and DoPay
 * call Java methods, and the on* callbacks turn the SDK's string replies into system events, with
 * the token cached in GlobalCacheValueManager before its event goes out.
 */
using System;
using UnityEngine;

// Oppo渠道SDK管理: 调用Java层的Oppo SDK, 并接收其UnitySendMessage回调(回调对象名即本对象名 "SDKOppoManager").
public class SDKOppoManager : Controller
{
	private static SDKOppoManager m_Interface = null;

	private PlatformSDK mSDK = new PlatformSDK();

	public static SDKOppoManager Singleton()
	{
		return m_Interface;
	}

	private void Awake()
	{
		m_Interface = this;
		mSDK.mSDKClassName = "com.belravel.ent.car.MainActivityOppo";
		mSDK.mSDKGetInstanceFuncName = "getInstance";
	}

	public void Login()
	{
		bool rc = false;
		mSDK.InvokeJavaMethod(false, "login", null, ref rc);
	}

	public void Logout()
	{
		bool rc = false;
		mSDK.InvokeJavaMethod(false, "logout", null, ref rc);
	}

	public void RequestToken()
	{
		bool rc = false;
		mSDK.InvokeJavaMethod(false, "requestToken", null, ref rc);
	}

	public void DoPay(string UID, string BillNO, uint ProductID, string ItemName, int Price, string NotifyURI)
	{
		bool rc = false;
		// ProductID is passed as text and Price as an int, in this argument order.
		mSDK.InvokeJavaMethod(false, "pay", new object[] { UID, BillNO, ProductID.ToString(), ItemName, Price, NotifyURI }, ref rc);
		if (rc)
		{
			SendEvent(GameEvent.SysEvent.ACT_CARD_PAY_NOT_FINISHED);
		}
	}

	/*--------Java call back-------*/
	void onLogin(string str)
	{
		string[] strs = str.Split('|');
		// Any first field other than success reports a failed login; the remaining fields are only
		// logged.
		bool logined = strs[0].Equals("success");
		Debug.Log("Oppo Login:" + str);
		SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_OPPO_LOGIN_RESULT, logined);
	}

	void onLogout(string str)
	{
		SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_OPPO_LOGIN_OUT);
	}

	void onToken(string str)
	{
		// Stored before the event, so listeners can read the cached token.
		GlobalCacheValueManager.Token_Oppo = str;
		SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_OPPO_RECEIVE_TOKEN, str);
	}

	void onPay(string str)
	{
		Debug.Log("Oppo Pay Result:" + str);
		// Any reply other than exactly success counts as an unfinished payment.
		if (str.Equals("success"))
		{
			SendEvent(GameEvent.SysEvent.kMSGIDX_REQ_PAY_SUCCESS);
		}
		else
		{
			SendEvent(GameEvent.SysEvent.ACT_CARD_PAY_NOT_FINISHED);
		}
	}
}
