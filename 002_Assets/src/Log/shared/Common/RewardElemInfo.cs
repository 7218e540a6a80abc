/*
 * One reward: type says whether id names an attribute or an item, and value is its amount;
 * ChangeUseEffect fills it from a chest effect.
 */
using Net;
using zenvodor.app.scene;
using static zenvodor.protocol.ss2c;

/**
@brief 一项奖励: 属性 (UnitModType), 物品, 赛车或车女郎
*/
public class RewardElemInfo
{
    public uint id;
    public RewardType type;
    public uint value;
    public string value_str = string.Empty;
    public bool canClick;
    public bool showNum;

    public bool isAttr
    {
        get { return type == RewardType.ATTR; }
    }

    public bool isItem
    {
        get { return type == RewardType.ITEM; }
    }

    /** 由宝箱使用效果转成奖励: 指定物品为 物品id x 数量, 其余为 属性 x 数值 */
    public void ChangeUseEffect(RepCheskEffectElem effect)
    {
        // Any other effect, NULL included, becomes an attribute whose id is the effect type byte;
        // for example, type 5 with value 100 gives attribute 5 x 100.
        if (effect.effect_type == UseEffectType.USE_ITEM_EFFECT_SPECIFY_ITEM)
        {
            type = RewardType.ITEM;
            id = effect.effect_value;
            value = effect.effect_expend;
        }
        else
        {
            type = RewardType.ATTR;
            id = (uint)effect.effect_type;
            value = effect.effect_value;
        }
    }
}
