
/// <summary>
/// 购买时间奖励中的一种物品: 物品id 与数量
/// </summary>
public class StructBuyTimeRewardItemInfo
{
    /// <summary>
    /// Both values are set only in the constructor and read through getters, so an entry never
    /// changes after creation.
    /// </summary>
    private uint mItemID;
    private uint mItemCount;

    public StructBuyTimeRewardItemInfo(uint ItemID, uint ItemCount)
    {
        mItemID = ItemID;
        mItemCount = ItemCount;
    }

    public uint GetItemID()
    {
        return mItemID;
    }

    public uint GetItemCount()
    {
        return mItemCount;
    }
}
