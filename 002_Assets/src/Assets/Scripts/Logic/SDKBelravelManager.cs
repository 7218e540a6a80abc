/*
 * Drives the SDK wrapper from game code. Singleton returns the instance that last ran Awake, or
 * null before any Awake. While enabled, it listens for the login result and, on success, caches
 * the session ID and uid.
 */
using System;
using UnityEngine;
 
public class SDKBelravelManager : Controller
{
	private static SDKBelravelManager m_Interface = null;
	private SDKBelravel mSDK = new SDKBelravel();
		

	public static SDKBelravelManager Singleton()
	{
		return m_Interface;
	}
 
	private void Awake()
	{
		m_Interface = this;
	}
 
	private void OnEnable(){
		RegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BELRAVEL_LOGIN_RESULT, OnHandleLoginResult);
	}
 
	private void OnDisable(){
		UnRegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BELRAVEL_LOGIN_RESULT, OnHandleLoginResult);
	}
	
	private  void Start () {
	}

	public void InitSDK()
	{
	}
	
	public void Login()
	{
		mSDK.Login(null);

	}
	
	public void Logout()
	{
		mSDK.Logout(new SDKBelravelLogoutParams());

	}

	private System.Object OnHandleLoginResult(System.Object pSender)
	{
		// pSender carries the bool sent with the login result event; false leaves the cached token
		// and uid untouched.
		if ((bool)pSender)
		{
			GlobalCacheValueManager.Token_keyBelravel = mSDK.GetSessionID();
			GlobalCacheValueManager.UID_Belravel = mSDK.GetUid().ToString();
		}
		return null;
	}
	
	public void DoPay(String UserID, 
	               String BillNO, 
	               String ItemName, 
	               UInt32 ProductID,
	               int Price, 
	               String NotifyURI, 
	               String PlatformID)
	{
		SDKBelravelPayInfo info = new SDKBelravelPayInfo();
		// The three custom fields carry UserID, ProductID as decimal text (42 becomes "42") and
		// NotifyURI; pay fields not set here keep their defaults.
		info.orderId = BillNO;
		info.amount = Price;
		info.desc = ItemName;
		info.custom_1 = UserID;
		info.custom_2 = ProductID.ToString();
		info.custom_3 = NotifyURI;
		mSDK.DoPay(info);
	}
}
