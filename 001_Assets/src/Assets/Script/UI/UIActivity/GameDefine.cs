// Definitions shared by the screens.
public class GameDefine
{
    // Who opened the shop (the ShowUIInfo's pSender).
    public enum eShopOpenSender
    {
        kOpenSenderActivity = 1,
    }
}
