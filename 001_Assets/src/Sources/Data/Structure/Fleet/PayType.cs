/// <summary>
/// 花费类型对应的商店页 (UIShop 的 pSender): 车队的创建、加入花的是金币
/// </summary>
public enum PayType
{
    CARTEAM_MONEY = (int)ShopType.Shop_Gold,
}
