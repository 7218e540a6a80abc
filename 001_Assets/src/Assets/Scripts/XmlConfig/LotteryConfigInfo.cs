/*
 * Holds one lottery-board cell read from XML: its place on the path, its background, and the
 * reward it holds. HaveItem, isCar and isCoin look at the reward fields again each time they are
 * read; the last two classify Item_Type through AwardHandle.GetRewardType.
 */
using System.Xml;

public class LotteryConfigInfo
{
    public uint ID;
    /// <summary> 格子在路线上的位置（从1开始） </summary>
    public uint PathID;
    /// <summary> 格子底图：0不显示 </summary>
    public int Background;
    /// <summary> 奖励类型：0属性 1赛车 2车女郎 3物品 </summary>
    public uint Item_Type;
    /// <summary> 奖励ID（属性类型、赛车ID、物品ID） </summary>
    public uint Item_ID;
    public uint Item_Value;

    public bool HaveItem
    {
        // A cell with Item_ID 0 counts as empty, whatever Item_Type says.
        get { return Item_ID != 0; }
    }

    public bool isCar
    {
        get { return AwardHandle.GetRewardType(Item_Type) == RewardType.CAR; }
    }

    /// <summary> 奖励是金币、钻石这类属性 </summary>
    public bool isCoin
    {
        get { return AwardHandle.GetRewardType(Item_Type) == RewardType.ATTR; }
    }

    public LotteryConfigInfo(XmlElement xe = null)
    {
        // Without an element every field stays 0, so HaveItem is false.
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        PathID = XmlConvert.ToUInt32(xe.GetAttribute("PathID"));
        // Background is parsed as a signed int, while the other numeric fields are unsigned.
        Background = XmlConvert.ToInt32(xe.GetAttribute("Background"));
        Item_Type = XmlConvert.ToUInt32(xe.GetAttribute("Item_Type"));
        Item_ID = XmlConvert.ToUInt32(xe.GetAttribute("Item_ID"));
        Item_Value = XmlConvert.ToUInt32(xe.GetAttribute("Item_Value"));
    }
}
