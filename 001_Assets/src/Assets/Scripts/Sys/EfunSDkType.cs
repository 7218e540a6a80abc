// GlobalValueManager.GetLoginType(): 1 渠道账号登录, 2 游客登录.
public enum EfunSDkType
{
	None = 0,
	Act = 1,
	Card = 2,
}
