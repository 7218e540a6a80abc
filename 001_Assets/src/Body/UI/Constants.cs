// Constants of the shop.
public class Constants
{
    // How a car is paid for (the cost types of the car configs).
    public enum Mall_Type
    {
        Type_Sacle = 1,     // top up diamonds first (opens the diamond shop)
        Type_Condition = 2, // a condition such as the player's level
        Type_Diamond = 3,
        Type_Coin = 4,
    }
}
