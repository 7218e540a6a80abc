/*
 * Wraps a platform SDK's Java activity: Login, Quit, LoginState and Pay call its methods through
 * PlatformSDK, and the on* methods turn its string callbacks into game events.
 */
using UnityEngine;

// PP助手SDK: 调用SDK, 并接收其回调(回调对象名 "PPHelper").
public class PPHelper : Controller
{
	private static PPHelper m_Instance = null;
	private PlatformSDK mSDK = new PlatformSDK();

	public static PPHelper Singleton()
	{
		return m_Instance;
	}

	private void Awake()
	{
		m_Instance = this;
		// Awake must run before any call, since it sets the Java class and instance getter that
		// PlatformSDK uses.
		mSDK.mSDKClassName = "com.belravel.ent.car.MainActivityPP";
		mSDK.mSDKGetInstanceFuncName = "getInstance";
	}

	public void Login()
	{
		bool rc = false;
		mSDK.InvokeJavaMethod(false, "login", null, ref rc);
	}

	public void Quit()
	{
		bool rc = false;
		mSDK.InvokeJavaMethod(false, "logout", null, ref rc);
	}

	// 0: 未登录
	public int LoginState()
	{
		bool rc = false;
		return mSDK.InvokeJavaMethod<int>(false, "LoginState", null, ref rc);
	}

	public void Pay(int Price, string BillNo, string ItemName, string UID, int Count)
	{
		bool rc = false;
		mSDK.InvokeJavaMethod(false, "pay", new object[] { Price, BillNo, ItemName, UID, Count }, ref rc);
	}

	/*--------PP call back-------*/
	void onLogin(string str)
	{
		string[] strs = str.Split('|');
		// Only a result whose first field is success and that has at least three fields stores
		// field 2 as the token; anything else sends nothing.
		if (strs[0].Equals("success") && strs.Length > 2)
		{
			GlobalCacheValueManager.PPToken_Key = strs[2];
			SendEvent(GameEvent.SysEvent.kMSGIDX_REQ_LOGIN_PP_SUCCESS, true);
		}
	}

	void onLogout(string str)
	{
		SendEvent(GameEvent.SysEvent.kMSGIDX_REQ_LOGOUT_PP);
	}

	void onPay(string str)
	{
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
