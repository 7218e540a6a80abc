/*
 * Parses one compose rule: the source item, the result item, how many sources make one result, and
 * a cost list built from '|'-separated attribute IDs and amounts.
 */
using System.Collections.Generic;
using System.Xml;

public class ComposeConfigInfo
{
    public uint ID;
    /// <summary> 合成规则ID（发给服务器） </summary>
    public uint Rule_Id;
    /// <summary> 用来合成的物品 </summary>
    public uint Source_ID;
    /// <summary> 合成出的物品 </summary>
    public uint Item_ID;
    /// <summary> 合成一个要的原料数 </summary>
    public uint Com_Num;
    /// <summary> 合成一个的花费（属性ID、数量） </summary>
    public List<RewardElemInfo> m_rewardList = new List<RewardElemInfo>();

    public ComposeConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        // The rule ID is simply the row ID.
        Rule_Id = ID;
        Source_ID = XmlConvert.ToUInt32(xe.GetAttribute("Source_ID"));
        Item_ID = XmlConvert.ToUInt32(xe.GetAttribute("Item_ID"));
        Com_Num = XmlConvert.ToUInt32(xe.GetAttribute("Com_Num"));
        string[] ids = xe.GetAttribute("Cost_ID").Split('|');
        string[] values = xe.GetAttribute("Cost_Value").Split('|');
        // Pairs entries by index and stops at the shorter list. For example, "1|2" with "500|10"
        // gives the costs (1, 500) and (2, 10), both typed ATTR.
        for (int i = 0; i < ids.Length && i < values.Length; i++)
        {
            // An empty ID entry, as from an empty Cost_ID, is skipped without parsing its value,
            // so a rule with no cost gets an empty list.
            if (ids[i].Length == 0)
                continue;
            RewardElemInfo cost = new RewardElemInfo();
            cost.type = RewardType.ATTR;
            cost.id = XmlConvert.ToUInt32(ids[i]);
            cost.value = XmlConvert.ToUInt32(values[i]);
            m_rewardList.Add(cost);
        }
    }
}
