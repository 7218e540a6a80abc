public enum ShopType
{
    Shop_Car,
    Shop_Diamond,
    Shop_Girl,
    Shop_Gold,
    Shop_Mater,
    Shop_Power,
    Shop_Prop,
    Shop_Yellow_Diamond,
}
