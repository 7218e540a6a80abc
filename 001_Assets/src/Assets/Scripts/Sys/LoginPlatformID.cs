// GlobalValueManager.GetLoginType()的取值: 每个包只接一个渠道, 渠道账号登录都是1, 游客登录是2.
public enum LoginPlatformID
{
	None = 0,
	Tencent = 1,
	Coolpad = 1,
	Tourist = 2,
}
