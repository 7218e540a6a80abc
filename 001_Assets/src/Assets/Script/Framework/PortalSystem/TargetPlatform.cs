// Portal上报的设备类型
public enum TargetPlatform
{
	/// <summary>
	/// Zero, so an unset TargetPlatform reads as Windows.
	/// </summary>
	kTargetWindows = 0,
	kTargetAndroid = 1,
	kTargetIphone = 2,
}
