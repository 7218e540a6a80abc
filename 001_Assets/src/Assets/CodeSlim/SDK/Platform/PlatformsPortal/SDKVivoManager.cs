/*
 * Forwards login and logout to the Java Vivo SDK and turns its string callbacks into game events.
 * The static instance exists only after Awake.
 */
using System;
using UnityEngine;

// Vivo渠道SDK管理: 调用Java层的Vivo SDK, 并接收其UnitySendMessage回调(回调对象名即本对象名 "SDKVivoManager").
public class SDKVivoManager : Controller
{
	private static SDKVivoManager m_Interface = null;

	public static SDKVivoManager Singleton()
	{
		return m_Interface;
	}

	private void Awake()
	{
		m_Interface = this;
	}

	public void Login()
	{
		bool rc = false;
		SDKVivo.GetInstance().InvokeJavaMethod(false, "login", null, ref rc);
	}

	public void Logout()
	{
		bool rc = false;
		SDKVivo.GetInstance().InvokeJavaMethod(false, "logout", null, ref rc);
	}

	/*--------Java call back-------*/
	void onLogin(string str)
	{
		// Expects pieces separated by '|'. A first piece equal to success means logged in, and the
		// third piece, when present, is stored as the token; for example, success|a|b stores b.
		string[] strs = str.Split('|');
		bool logined = strs[0].Equals("success");
		if (logined && strs.Length > 2)
		{
			GlobalCacheValueManager.Token_Vivo = strs[2];
		}
		Debug.Log("Vivo Login:" + str);
		SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_VIVO_LOGIN_RESULT, logined);
	}

	void onLogout(string str)
	{
		SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_VIVO_LOGIN_OUT);
	}

	void onPay(string str)
	{
		Debug.Log("Vivo Pay Result:" + str);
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
