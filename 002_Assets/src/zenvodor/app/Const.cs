/*
 * Device kinds stored as byte values, with 0 marking an invalid device.
 */
namespace zenvodor.app
{
	public enum RaceGameDeviceType : byte
	{
		DEVICE_TYPE_INVALID,
		DEVICE_TYPE_ANDROID,
		DEVICE_TYPE_IPHONE,
		DEVICE_TYPE_IPAD
	}
}
