/*
 * Passes login, logout and payment between the game and a Java-side channel SDK through a
 * PlatformSDK configured in Awake. Login, Logout and DoPay forward calls. The SDK answers through
 * onLogin, onLogout and onPay, which cache credentials and raise game events.
 */
using System;
using UnityEngine;

// Coolpad渠道SDK管理: 调用Java层的Coolpad SDK, 并接收其UnitySendMessage回调(回调对象名即本对象名 "SDKCoolpadManager").
public class SDKCoolpadManager : Controller
{
	private static SDKCoolpadManager m_Interface = null;

	private PlatformSDK mSDK = new PlatformSDK();

	public static SDKCoolpadManager Singleton()
	{
		return m_Interface;
	}

	private void Awake()
	{
		m_Interface = this;
		// Every call below goes through mSDK, so its target names are filled in on wake.
		mSDK.mSDKClassName = "com.belravel.ent.car.MainActivityCoolpad";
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

	public void DoPay(string UID, string BillNO, string ItemName, uint ProductID, int Price)
	{
		bool rc = false;
		// The product id is sent as text and the price as an int; a true rc raises the
		// not-finished event immediately.
		mSDK.InvokeJavaMethod(false, "pay", new object[] { UID, BillNO, ItemName, ProductID.ToString(), Price }, ref rc);
		if (rc)
		{
			SendEvent(GameEvent.SysEvent.ACT_CARD_PAY_NOT_FINISHED);
		}
	}

	/*--------Java call back-------*/
	void onLogin(string str)
	{
		// On "success|id|code", id is kept as the open id and code as the auth key; a success with
		// fewer fields reports true without caching.
		string[] strs = str.Split('|');
		bool logined = strs[0].Equals("success");
		if (logined && strs.Length > 2)
		{
			GlobalCacheValueManager.OpenID_Coolpad = strs[1];
			GlobalCacheValueManager.Auth_KeyCoolpad = strs[2];    // SDK返回授权码, 门户据此回复access_token
		}
		Debug.Log("Coolpad Login:" + str);
		SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_COOLPAD_LOGIN_RESULT, logined);
	}

	void onLogout(string str)
	{
		SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_COOLPAD_LOGIN_OUT);
	}

	void onPay(string str)
	{
		Debug.Log("Coolpad Pay Result:" + str);
		// Only the exact text "success" counts as paid; anything else reports the payment as not
		// finished.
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
