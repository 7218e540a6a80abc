// 应用宝自更新方式
public enum TMSelfUpdateMethod
{
	/// <summary>
	/// Zero, so an unset update method reads as no update.
	/// </summary>
	UpdateMethod_NoUpdate = 0,
	UpdateMethod_Normal = 1,
	UpdateMethod_ByPatch = 2,
}
