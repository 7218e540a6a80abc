/*
 * Payment fields that SDK360.DoPay passes to doSdkPay in a fixed order. The amount and exchange
 * rate are strings defaulting to "0" and "1", and any other unset string is sent as null.
 */
using UnityEngine;


public class SDK360PayInfo : SDKPayInfo
{
    public string qihooUserId = string.Empty; //奇虎360的用户ID
    public string moneyAmount = "0"; //支付金额
    public string exchangeRate = "1"; //兑换比例

    public string productName;
    public string productID;
    public string notifyURI;
    public string appName;
    public string appUserName;
    public string appUserId;
    public string appExt1;
    public string appExt2;
    public string appOrderId;
    public bool isLandScape = true;
}
