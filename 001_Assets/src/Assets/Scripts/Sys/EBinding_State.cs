// Portal的mIsInBinding: SDK登录完成后是正式登录还是游客绑定.
public enum EBinding_State
{
	/// <summary>
	/// Zero, the value a field of this type holds before assignment.
	/// </summary>
	None = 0,
	BindingCompleted = 1,
	ToBindind = 2,
}
