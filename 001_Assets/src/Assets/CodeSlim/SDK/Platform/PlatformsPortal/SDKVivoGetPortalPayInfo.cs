/*
 * Carries the product name, description and extInfo to the Java pay call in SDKVivo._onPortalCB.
 */
using UnityEngine;

// 向Portal取订单号时带上的商品信息, Portal回调后用于向渠道SDK下单.
public class SDKVivoGetPortalPayInfo : SDKPayInfo
{
	public string extInfo;       // 商品ID
	public string productName;
	public string productDes;
}
