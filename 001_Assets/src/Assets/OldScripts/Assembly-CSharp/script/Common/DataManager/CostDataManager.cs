/*
 * Checks whether the player's UnitModType attributes or bag items cover a cost, optionally showing
 * a tip that names what is short.
 */
using UnityEngine;
using zenvodor.app.unit;

/// <summary>
/// 消耗检查：角色的属性（金币、钻石……）或背包里的道具是否够付，不够时可以提示
/// </summary>
public class CostDataManager
{
    /// <summary> 属性vType（UnitModType）是否够vValue </summary>
    public static bool CheckCostEnough(int vType, uint vValue, bool showWarn)
    {
        // vType is cast straight to UnitModType, and the held amount is a ulong compared with the
        // uint cost.
        ulong has = DataUserManager.Singleton().GetUserInfo().GetValueByModeType((UnitModType)vType);
        if (has >= vValue)
            return true;
        if (showWarn)
            TipManager.Instance.ShowTip(AwardTool.GetTypeName((uint)vType) + "不足");
        return false;
    }

    /// <summary> 一项消耗（属性或道具）是否够付 </summary>
    public static bool CheckCostEnough(RewardElemInfo vCost, bool showWarn)
    {
        // A null cost, or one with value 0, always passes.
        if (vCost == null || vCost.value == 0)
            return true;
        if (vCost.isItem)
            return CheckItemCost(vCost.id, vCost.value, showWarn);
        return CheckCostEnough((int)vCost.id, vCost.value, showWarn);
    }

    /// <summary> 背包里道具vItemID是否有vCount个 </summary>
    public static bool CheckItemCost(uint vItemID, uint vCount, bool showWarn)
    {
        // The held count sums every bag slot with this item ID.
        if (ItemDataManager.Instance.GetHasItemCount(vItemID) >= vCount)
            return true;
        if (showWarn)
        {
            ItemConfigInfo config = DataConfigItem.Singleton().getItemConfigInfo(vItemID);
            // Falls back to a generic word when the item has no config.
            TipManager.Instance.ShowTip((config != null ? config.Name : "道具") + "数量不足");
        }
        return false;
    }
}
