/*
 * Parses one race reward row: the goal to reach, the rewards for reaching it, and the entry fee.
 * The three pipe-separated reward columns are read into parallel arrays and then zipped into
 * RewardElemInfo entries. Each entry's type is mapped through AwardHandle.GetRewardType. A null
 * element or an empty column keeps the defaults: empty arrays, no rewards and a fee of {0, 1}.
 */
using System.Collections.Generic;
using System.Xml;

public class InstanceRewardConfigInfo
{
    public uint ID;
    /// <summary> 比赛类型（CompetitionType/关卡主类型） </summary>
    public uint MainType;
    /// <summary> 分站 </summary>
    public uint SubType;
    /// <summary> 关卡序号等扩展类型 </summary>
    public uint ExType;
    /// <summary> 达成条件的类型（规则类型） </summary>
    public uint Function_Type;
    /// <summary> 达成条件的数值（目标分数、距离……） </summary>
    public int Function_Value;
    public uint[] RewardType = new uint[0];
    public uint[] RewardID = new uint[0];
    public uint[] RewardValue = new uint[0];
    /// <summary> 奖励（由RewardType/RewardID/RewardValue得来） </summary>
    public List<RewardElemInfo> rewards = new List<RewardElemInfo>();
    /// <summary> 报名费的属性类型 </summary>
    public uint CostID;
    /// <summary> 报名费：基数|每次的倍数 </summary>
    public float[] CostValue = new float[] { 0f, 1f };

    public InstanceRewardConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        MainType = XmlConvert.ToUInt32(xe.GetAttribute("MainType"));
        SubType = XmlConvert.ToUInt32(xe.GetAttribute("SubType"));
        ExType = XmlConvert.ToUInt32(xe.GetAttribute("ExType"));
        Function_Type = XmlConvert.ToUInt32(xe.GetAttribute("Function_Type"));
        Function_Value = XmlConvert.ToInt32(xe.GetAttribute("Function_Value"));
        RewardType = ToUIntArray(xe.GetAttribute("RewardType"));
        RewardID = ToUIntArray(xe.GetAttribute("RewardID"));
        RewardValue = ToUIntArray(xe.GetAttribute("RewardValue"));
        // Pairing stops at the shortest column, so RewardType "1|3", RewardID "0|0|5" and
        // RewardValue "100|20" give two rewards.
        for (int i = 0; i < RewardType.Length && i < RewardID.Length && i < RewardValue.Length; i++)
        {
            RewardElemInfo reward = new RewardElemInfo();
            reward.type = AwardHandle.GetRewardType(RewardType[i]);
            reward.id = RewardID[i];
            reward.value = RewardValue[i];
            reward.showNum = true;
            rewards.Add(reward);
        }
        CostID = XmlConvert.ToUInt32(xe.GetAttribute("CostID"));
        // Empty entries are dropped, so an empty CostValue keeps {0, 1}. "50|1.5" gives {50, 1.5},
        // but a lone "50" gives a one-element array.
        string[] costs = xe.GetAttribute("CostValue").Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
        if (costs.Length > 0) CostValue = new float[costs.Length];
        for (int i = 0; i < costs.Length; i++)
        {
            CostValue[i] = XmlConvert.ToSingle(costs[i]);
        }
    }

    private static uint[] ToUIntArray(string vText)
    {
        // Empty entries are dropped, so "1||2" gives {1, 2} and "" gives an empty array. An entry
        // that is not an unsigned integer throws.
        string[] values = vText.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
        uint[] result = new uint[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            result[i] = XmlConvert.ToUInt32(values[i]);
        }
        return result;
    }
}
