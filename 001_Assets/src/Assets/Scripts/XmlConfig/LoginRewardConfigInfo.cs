/*
 * Holds one login-reward config row read from XML attributes and turns it into a RewardElemInfo
 * for display. The constructor parses the attributes and then builds the reward. Copy takes
 * another row's reward fields but keeps this row's ID, then rebuilds the reward so it matches the
 * new fields.
 */
using System.Xml;

public class LoginRewardConfigInfo
{
    public uint ID;
    /// <summary> 奖励主类型：0属性 1赛车 2车女郎 3物品 4赛车（已拥有时换成ChangeID的奖励） </summary>
    public uint MainType;
    /// <summary> 奖励的ID（属性类型、物品ID、赛车ID……） </summary>
    public uint TypeArray;
    /// <summary> 奖励的数量 </summary>
    public string ValueArray;
    /// <summary> 显示的日期（第几天） </summary>
    public string Date;
    /// <summary> 已拥有这辆车时换成的奖励ID </summary>
    public uint ChangeID;
    /// <summary>
    /// MakeReward replaces this object on each parse or Copy rather than changing it, so a
    /// reference taken earlier keeps the old reward.
    /// </summary>
    public RewardElemInfo reward = new RewardElemInfo();

    public LoginRewardConfigInfo(XmlElement xe = null)
    {
        // With no element every field stays at its default and reward stays an empty
        // RewardElemInfo.
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        MainType = XmlConvert.ToUInt32(xe.GetAttribute("MainType"));
        TypeArray = XmlConvert.ToUInt32(xe.GetAttribute("TypeArray"));
        ValueArray = xe.GetAttribute("ValueArray");
        Date = xe.GetAttribute("Date");
        ChangeID = XmlConvert.ToUInt32(xe.GetAttribute("ChangeID"));
        MakeReward();
    }

    /// <summary> 换成另一条配置的奖励（ID不变） </summary>
    public void Copy(LoginRewardConfigInfo vInfo)
    {
        MainType = vInfo.MainType;
        TypeArray = vInfo.TypeArray;
        ValueArray = vInfo.ValueArray;
        Date = vInfo.Date;
        ChangeID = vInfo.ChangeID;
        MakeReward();
    }

    private void MakeReward()
    {
        reward = new RewardElemInfo();
        // MainType 4 maps straight to CAR here; every other value is mapped through
        // AwardHandle.GetRewardType.
        reward.type = MainType == 4 ? RewardType.CAR : AwardHandle.GetRewardType(MainType);
        reward.id = TypeArray;
        // ValueArray must hold a single unsigned integer, since XmlConvert.ToUInt32 throws on
        // empty or non-numeric text; the raw text is also kept in value_str.
        reward.value = XmlConvert.ToUInt32(ValueArray);
        reward.value_str = ValueArray;
        reward.showNum = true;
    }
}
