/*
 * Reads one activity row: scalar fields, the goods list and the rewards, where each reward is
 * built from the same position in three |-separated lists.
 */
using System.Collections.Generic;
using System.Xml;

public class ActivityConfigInfo
{
    public uint ID;
    public uint id;
    public string name;
    public string title;
    /// <summary> 0：不存在；-1：永久；大于0：限时（秒） </summary>
    public int Duration;
    /// <summary> 开始时间（服务器时间，秒） </summary>
    public uint startTime;
    /// <summary> 活动商品（商店ID） </summary>
    public List<uint> Goods = new List<uint>();
    /// <summary> 活动奖励 </summary>
    public List<RewardElemInfo> reward_list = new List<RewardElemInfo>();

    public ActivityConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        // Both fields hold the same value.
        id = ID;
        name = xe.GetAttribute("Name");
        title = xe.GetAttribute("Title");
        Duration = XmlConvert.ToInt32(xe.GetAttribute("Duration"));
        startTime = XmlConvert.ToUInt32(xe.GetAttribute("StartTime"));
        foreach (string good in xe.GetAttribute("Goods").Split('|'))
        {
            // Empty segments are skipped, so an empty Goods attribute gives an empty list.
            if (good.Length > 0)
                Goods.Add(XmlConvert.ToUInt32(good));
        }
        string[] types = xe.GetAttribute("RewardType").Split('|');
        string[] ids = xe.GetAttribute("RewardID").Split('|');
        string[] values = xe.GetAttribute("RewardValue").Split('|');
        // Stops at the shortest list: types 1|2|3 with ids 5|6 give two rewards.
        for (int i = 0; i < types.Length && i < ids.Length && i < values.Length; i++)
        {
            // An empty type skips its position, e.g. after a trailing |.
            if (types[i].Length == 0)
                continue;
            RewardElemInfo reward = new RewardElemInfo();
            // The type number is mapped by AwardHandle.GetRewardType.
            reward.type = AwardHandle.GetRewardType(XmlConvert.ToUInt32(types[i]));
            reward.id = XmlConvert.ToUInt32(ids[i]);
            reward.value = XmlConvert.ToUInt32(values[i]);
            // Every config reward shows its amount.
            reward.showNum = true;
            reward_list.Add(reward);
        }
    }
}
