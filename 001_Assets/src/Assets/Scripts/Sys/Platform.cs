// 登录走哪条通道: None 直连游戏服务器(不经Portal), ThirdParty 渠道SDK + Portal, Tencent 腾讯MSDK + Portal.
public enum Platform
{
	None = 0,
	ThirdParty = 1,
	Tencent = 2,
}
