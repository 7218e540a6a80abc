/*
 * One gift row parsed from an element's ID, Level_ID and GiftID attributes; passing null leaves
 * all three fields at zero.
 */
using System.Xml;

public class InstanceGiftConfigInfo
{
    /// <summary> 新手奖励的第几步 </summary>
    public uint ID;
    /// <summary> 三星通过这一关给的奖励 </summary>
    public uint Level_ID;
    /// <summary> 奖励的赛车ID </summary>
    public uint GiftID;

    public InstanceGiftConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        Level_ID = XmlConvert.ToUInt32(xe.GetAttribute("Level_ID"));
        GiftID = XmlConvert.ToUInt32(xe.GetAttribute("GiftID"));
    }
}
