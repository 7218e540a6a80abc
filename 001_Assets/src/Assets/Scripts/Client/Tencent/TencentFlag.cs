// 腾讯MSDK回调结果标志
public enum TencentFlag
{
	/// <summary>
	/// Zero means success. Failure codes are grouped by thousands: 1000s for QQ, 2000s for WeChat,
	/// 3000s for login and account.
	/// </summary>
	eFlag_Succ = 0,
	eFlag_QQ_UserCancel = 1001,
	eFlag_QQ_NotInstall = 1004,
	eFlag_QQ_NotSupportApi = 1005,
	eFlag_WX_NotInstall = 2000,
	eFlag_WX_NotSupportApi = 2001,
	eFlag_WX_UserCancel = 2002,
	eFlag_NeedLogin = 3001,
	eFlag_UrlLogin = 3002,
	eFlag_NeedSelectAccount = 3003,
	eFlag_AccountRefresh = 3004,
}
