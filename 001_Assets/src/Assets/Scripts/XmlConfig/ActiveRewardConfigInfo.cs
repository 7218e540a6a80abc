/*
 * Reads one activity reward row from an XML element; a null element leaves the defaults.
 */
using System.Xml;

public class ActiveRewardConfigInfo
{
    public uint ID;
    /// <summary> 需要的活跃度, 在进度条上的位置（0到1） </summary>
    public float[] Act_Point;
    /// <summary> 1属性 2物品 </summary>
    public uint Reward_Type;
    public uint Reward_ID;
    public uint Reward_Value;

    public ActiveRewardConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        // Each numeric attribute must be present, as XmlConvert throws on empty text.
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        // Comma-separated values, turned into floats by OtherTool.SplitToFloat.
        Act_Point = OtherTool.SplitToFloat(xe.GetAttribute("Act_Point"), ',');
        Reward_Type = XmlConvert.ToUInt32(xe.GetAttribute("Reward_Type"));
        Reward_ID = XmlConvert.ToUInt32(xe.GetAttribute("Reward_ID"));
        Reward_Value = XmlConvert.ToUInt32(xe.GetAttribute("Reward_Value"));
    }
}
