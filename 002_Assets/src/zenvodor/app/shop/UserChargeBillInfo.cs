/*
 * Holds a charge bill's two string fields, both empty until set.
 */
using Net;

namespace zenvodor.app.shop
{
    /**
    @brief 用户充值订单
    */
    public class UserChargeBillInfo
    {
        public string billNo = string.Empty;
        public string billNum = string.Empty;
    }
}
