
/**
@brief 物品 (宝箱) 使用效果类型, 以 byte 传输;
       除下列两项外, 其值即所加的角色属性 (zenvodor.app.unit.UnitModType), 效果值为其数值
*/
public enum UseEffectType : byte
{
    USE_ITEM_EFFECT_NULL = 0,               /**< 无效果 */
    USE_ITEM_EFFECT_SPECIFY_ITEM = 255,     /**< 得到指定物品: 效果值为物品id, 追加值为数量 */
}
