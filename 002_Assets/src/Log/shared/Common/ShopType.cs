/// <summary>
/// Shop pages 0 to 7; Shop_Gold, 1, is PayType's money page.
/// </summary>
public enum ShopType
{
    Shop_Car,
    Shop_Gold,
    Shop_Girl,
    Shop_Power,
    Shop_Mater,
    Shop_Diamond,
    Shop_Prop,
    Shop_Yellow_Diamond,
}
