/*
 * Wraps the Java Vivo activity for payment. Once the Portal reply carries a bill number, it calls
 * the Java pay method with that number and the product fields from userData. A missing piece sends
 * the pay-not-finished event instead.
 */
using System.Xml;
using UnityEngine;

public class SDKVivo : PlatformSDK
{
	private static SDKVivo m_Instance = null;

	public static SDKVivo GetInstance()
	{
		if (m_Instance == null)
		{
			m_Instance = new SDKVivo();
		}
		return m_Instance;
	}

	public SDKVivo()
	{
		// These base fields name the Java class and the method used to get its instance.
		mSDKClassName = "com.belravel.ent.car.MainActivityVivo";
		mSDKGetInstanceFuncName = "getInstance";
	}

	// Portal返回订单号后, 用订单号向渠道SDK下单.
	public void _onPortalCB(string url, string error, string reply, object userData)
	{
		if (error != null || string.IsNullOrEmpty(reply))
		{
			LogManager.Log("Vivo PortalPay error:" + error);
			Facade.Singleton().SendEvent(GameEvent.SysEvent.ACT_CARD_PAY_NOT_FINISHED, null);
			return;
		}
		XmlDocument xml = new XmlDocument();
		xml.LoadXml(reply);
		// The bill number is read from the billno attribute of the state element under the
		// belravel root.
		XmlElement elt = xml.SelectSingleNode("belravel").SelectSingleNode("state") as XmlElement;
		SDKVivoGetPortalPayInfo payInfo = userData as SDKVivoGetPortalPayInfo;
		if (elt == null || payInfo == null || string.IsNullOrEmpty(elt.GetAttribute("billno")))
		{
			Facade.Singleton().SendEvent(GameEvent.SysEvent.ACT_CARD_PAY_NOT_FINISHED, null);
			return;
		}
		bool rc = false;
		InvokeJavaMethod(false, "pay", new object[] { elt.GetAttribute("billno"), payInfo.productName, payInfo.productDes, payInfo.extInfo }, ref rc);
		if (rc)
		{
			Facade.Singleton().SendEvent(GameEvent.SysEvent.ACT_CARD_PAY_NOT_FINISHED, null);
		}
	}
}
