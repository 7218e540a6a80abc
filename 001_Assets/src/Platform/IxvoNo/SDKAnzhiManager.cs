/*
 * Passes login, logout and payment between the game and a Java-side channel SDK through a
 * PlatformSDK configured in Awake. Login, Logout and DoPay forward calls. The SDK answers through
 * onLogin, onLogout and onPay, which cache credentials and turn each answer into a game event.
 */
using System;
using UnityEngine;

// Anzhi渠道SDK管理: 调用Java层的Anzhi SDK, 并接收其UnitySendMessage回调(回调对象名即本对象名 "SDKAnzhiManager").
public class SDKAnzhiManager : Controller
{
	private static SDKAnzhiManager m_Interface = null;

	private PlatformSDK mSDK = new PlatformSDK();

	public static SDKAnzhiManager Singleton()
	{
		return m_Interface;
	}

	private void Awake()
	{
		m_Interface = this;
		// Login, Logout and DoPay all call through mSDK, so the class and getter names it uses are
		// set here on wake.
		mSDK.mSDKClassName = "com.belravel.ent.car.MainActivityAnzhi";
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
		// The product id goes over as text, while the price stays an int in the argument array.
		mSDK.InvokeJavaMethod(false, "pay", new object[] { UID, BillNO, ItemName, ProductID.ToString(), Price }, ref rc);
		// When rc comes back true, the not-finished event is sent at once; the final result is
		// left to onPay.
		if (rc)
		{
			SendEvent(GameEvent.SysEvent.ACT_CARD_PAY_NOT_FINISHED);
		}
	}

	/*--------Java call back-------*/
	void onLogin(string str)
	{
		// "success|u|t" caches u and t; a success with fewer fields reports true but caches
		// nothing.
		string[] strs = str.Split('|');
		bool logined = strs[0].Equals("success");
		if (logined && strs.Length > 2)
		{
			GlobalCacheValueManager.UID_Anzhi = strs[1];
			GlobalCacheValueManager.Token_Anzhi = strs[2];
		}
		Debug.Log("Anzhi Login:" + str);
		SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_ANZHI_LOGIN_RESULT, logined);
	}

	void onLogout(string str)
	{
		SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_ANZHI_LOGIN_OUT);
	}

	void onPay(string str)
	{
		Debug.Log("Anzhi Pay Result:" + str);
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
