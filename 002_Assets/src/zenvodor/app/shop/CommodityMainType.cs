/*
 * Commodity main type; only ECMT_NONE, value 0, is defined.
 */
namespace zenvodor.app.shop
{
    public enum CommodityMainType
    {
        ECMT_NONE = 0,
    }
}
