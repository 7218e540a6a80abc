// 打开PP登录界面时的参数
public enum PPChannelBarType
{
	/// <summary>
	/// Zero, the default value of an unassigned field of this type.
	/// </summary>
	PP_BAR_NONE = 0,
	PP_BAR_LOGIN = 1,
}
