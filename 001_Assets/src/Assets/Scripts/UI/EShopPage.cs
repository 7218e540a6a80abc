
/// <summary>
/// EShopPage, 商店的页 (商店界面 ShowUI 的参数是商店类型).
/// </summary>
public enum EShopPage
{
    DiamondPage = (int)ShopType.Shop_Diamond,
    TiliPage = (int)ShopType.Shop_Power,
}
