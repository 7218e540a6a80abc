/*
 * Holds nothing but the UserField enum. Its numbers are explicit and sparse (37-39, 57, 70), so
 * each keeps its value regardless of order.
 */
using Net;

namespace zenvodor.app.treasure
{
    /**
    @brief 夺宝相关的角色属性字段 (同 UnitModType)
    */
    public class WebData
    {
        public enum UserField
        {
            indiana_step_count = 37,
            indiana_frequency = 38,
            honor_indiana_frequency = 39,
            honor = 57,
            indiana_honour_count = 70,
        }

    }
}
