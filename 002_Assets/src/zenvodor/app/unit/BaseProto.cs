/*
 * Holds only ECharAttrType, whose single value is 15.
 */
using Net;

namespace zenvodor.app.unit
{
    /**
    @brief 角色属性字段 (同 UnitModType)
    */
    public class BaseProto
    {
        public enum ECharAttrType
        {
            kCharAttr_accum_cup = 15,
        }

    }
}
