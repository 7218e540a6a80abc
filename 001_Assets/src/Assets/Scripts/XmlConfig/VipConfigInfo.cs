/*
 * Reads one VIP level row: the total diamonds needed, the daily challenge count and the privilege
 * lines.
 */
using System.Xml;

public class VipConfigInfo
{
    public uint ID;
    /// <summary> 升到该等级需要累计充值的钻石 </summary>
    public uint Diamomd;
    /// <summary> 每天距离挑战的参赛次数 </summary>
    public int Challenge_Count;
    /// <summary> 该等级的特权奖励（逐条的说明） </summary>
    public string[] RewardArr = new string[0];

    public VipConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        Diamomd = XmlConvert.ToUInt32(xe.GetAttribute("Diamomd"));
        Challenge_Count = XmlConvert.ToInt32(xe.GetAttribute("Challenge_Count"));
        string reward = xe.GetAttribute("Reward");
        // An empty attribute or "0" keeps the empty array, and "a|b" gives two lines.
        if (reward.Length > 0 && reward != "0")
            RewardArr = reward.Split('|');
    }
}
