/*
 * Parses one distance tier: its ID, distance, time bonus and coin reward.
 */
using System.Xml;

public class DataConfigClassicsRewardInfo
{
    public uint ID;
    /// <summary> 跑到的距离（米） </summary>
    public float Rang;
    /// <summary> 到这里加的时间（秒） </summary>
    public float AddTime;
    /// <summary> 到这里的奖励金币 </summary>
    public uint Reward;

    public DataConfigClassicsRewardInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        // XmlConvert reads floats culture-invariantly, so the decimal separator is a dot whatever
        // the device locale.
        Rang = XmlConvert.ToSingle(xe.GetAttribute("Rang"));
        AddTime = XmlConvert.ToSingle(xe.GetAttribute("AddTime"));
        Reward = XmlConvert.ToUInt32(xe.GetAttribute("Reward"));
    }
}
