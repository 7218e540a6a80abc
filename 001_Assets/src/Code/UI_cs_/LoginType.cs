// GlobalValueManager.GetLoginType()的取值.
public enum LoginType
{
	/// <summary>
	/// The values are explicit, so each member keeps its number even if members are reordered.
	/// </summary>
	kNone = 0,
	kTencent = 1,
	kTourist = 2,
}
