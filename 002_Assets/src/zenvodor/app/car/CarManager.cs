/*
 * Holds one constant: the maximum race car count, 24.
 */
namespace zenvodor.app.car
{
	public enum Base
	{
		RACE_CAR_MAX_COUNT = 24
	}
}
