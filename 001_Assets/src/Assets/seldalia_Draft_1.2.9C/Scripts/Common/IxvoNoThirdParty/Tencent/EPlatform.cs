// 腾讯MSDK的登录平台
public enum EPlatform
{
	/// <summary>
	/// No login platform selected.
	/// </summary>
	ePlatform_None = 0,
	ePlatform_Weixin = 1,
	ePlatform_QQ = 2,
}
