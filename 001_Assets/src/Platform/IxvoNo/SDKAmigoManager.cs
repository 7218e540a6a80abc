/*
 * Passes login, logout and payment between the game and a Java-side channel SDK. Login and Logout
 * only forward calls. The SDK answers through onLogin, onLogout and onPay, which cache credentials
 * and turn each answer into a game event.
 */
using System;
using UnityEngine;

// Amigo渠道SDK管理: 调用Java层的Amigo SDK, 并接收其UnitySendMessage回调(回调对象名即本对象名 "SDKAmigoManager").
public class SDKAmigoManager : Controller
{
	private static SDKAmigoManager m_Interface = null;

	public static SDKAmigoManager Singleton()
	{
		return m_Interface;
	}

	private void Awake()
	{
		// Singleton returns null until this component's Awake has run.
		m_Interface = this;
	}

	public void Login()
	{
		bool rc = false;
		SDKAmigo.GetInstance().InvokeJavaMethod(false, "login", null, ref rc);
	}

	public void Logout()
	{
		bool rc = false;
		SDKAmigo.GetInstance().InvokeJavaMethod(false, "logout", null, ref rc);
	}

	/*--------Java call back-------*/
	void onLogin(string str)
	{
		// With "success|u|t", u and t are cached as uid and token; "success|u" still reports true
		// but caches nothing.
		string[] strs = str.Split('|');
		bool logined = strs[0].Equals("success");
		if (logined && strs.Length > 2)
		{
			GlobalCacheValueManager.UID_Amigo = strs[1];
			GlobalCacheValueManager.Token_keyAmigo = strs[2];
		}
		Debug.Log("Amigo Login:" + str);
		SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_AMIGO_LOGIN_RESULT, logined);
	}

	void onLogout(string str)
	{
		SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_AMIGO_LOGIN_OUT);
	}

	void onPay(string str)
	{
		Debug.Log("Amigo Pay Result:" + str);
		// Any answer other than exactly "success" counts as a payment that has not finished.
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
