/*
 * Has a single member, Car, with value 0.
 */
namespace zenvodor.app.item
{
    public enum ConfigRewardType
    {
        Car,
    }
}
