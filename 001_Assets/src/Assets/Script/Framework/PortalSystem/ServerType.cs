// Portal登录时的服务器类型
public enum ServerType
{
	/// <summary>
	/// Zero, so it is also the value of any unset ServerType.
	/// </summary>
	MOBILE = 0,
}
