/*
 * Belravel payment request: order id, amount, item text, server and three custom values; the
 * exchange rate defaults to 1.
 */
using UnityEngine;

public class SDKBelravelPayInfo : SDKPayInfo
{
	public int exchange_rato = 1;        // 兑换比例
	public string gamebi_name;           // 游戏币名称
	public string orderId;               // 订单号
	public int amount;                   // 支付金额
	public string desc;                  // 商品描述
	public string serverId;
	public string custom_1;
	public string custom_2;
	public string custom_3;
}
