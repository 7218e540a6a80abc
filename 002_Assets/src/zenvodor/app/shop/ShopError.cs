/*
 * Shop purchase results. Only the values 0, 1 and 2 exist, and every other name is an alias of
 * EME_SUCCESS or SHOP_ERROR_DIAMOND_NOT_ENOUGH, so aliases compare equal.
 */
namespace zenvodor.app.shop
{
    /**
    @brief 商城购买结果
    */
    public enum ShopError
    {
        EME_SUCCESS = 0,
        SHOP_ERROR_ITEM_CANT_BUY = 1,
        SHOP_ERROR_DIAMOND_NOT_ENOUGH = 2,
        SHOP_ERROR_SUCCESS = EME_SUCCESS,
        ShopError_NONE = EME_SUCCESS,
        kNone = EME_SUCCESS,
        BoughtSucc = EME_SUCCESS,
        ERR_NORMAL = EME_SUCCESS,
        NotEnough = SHOP_ERROR_DIAMOND_NOT_ENOUGH,
        ERR_GOLD_DIAMOND_NOTENOUGH = SHOP_ERROR_DIAMOND_NOT_ENOUGH,
    }
}
