/*
 * Handles payment only: DoPay forwards an order to the Java SDK through a PlatformSDK configured
 * in Awake, and onPay turns the answer into a success or not-finished event.
 */
using System;
using UnityEngine;

// Baidu渠道SDK管理: 调用Java层的Baidu SDK, 并接收其UnitySendMessage回调(回调对象名即本对象名 "SDKBaiduManager").
public class SDKBaiduManager : Controller
{
	private static SDKBaiduManager m_Interface = null;

	private PlatformSDK mSDK = new PlatformSDK();

	public static SDKBaiduManager Singleton()
	{
		return m_Interface;
	}

	private void Awake()
	{
		m_Interface = this;
		mSDK.mSDKClassName = "com.belravel.ent.car.MainActivityBaidu";
		mSDK.mSDKGetInstanceFuncName = "getInstance";
	}

	public void DoPay(string UID, string BillNO, string ItemName, uint ProductID, int PlatID, int Price, string NotifyURI)
	{
		bool rc = false;
		// The seven arguments go in this fixed order, with the product id sent as text.
		mSDK.InvokeJavaMethod(false, "pay", new object[] { UID, BillNO, ItemName, ProductID.ToString(), PlatID, Price, NotifyURI }, ref rc);
		// A true rc sends the not-finished event right away; the final result comes through onPay.
		if (rc)
		{
			SendEvent(GameEvent.SysEvent.ACT_CARD_PAY_NOT_FINISHED);
		}
	}

	/*--------Java call back-------*/
	void onPay(string str)
	{
		Debug.Log("Baidu Pay Result:" + str);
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
