/*
 * One gift tier parsed from an XML element; a null element leaves all four fields at zero. A
 * missing or non-numeric attribute makes XmlConvert.ToUInt32 throw.
 */
using System.Xml;

public class GiftConfigInfo
{
    /// <summary> 第几组礼包 </summary>
    public uint ID;
    /// <summary> 礼包类型（ConfigRewardType） </summary>
    public uint GiftType;
    /// <summary> 礼包内容（赛车ID……） </summary>
    public uint GiftID;
    /// <summary> 累计购买多少钻石可领 </summary>
    public uint ResourceValue;

    public GiftConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        GiftType = XmlConvert.ToUInt32(xe.GetAttribute("GiftType"));
        GiftID = XmlConvert.ToUInt32(xe.GetAttribute("GiftID"));
        ResourceValue = XmlConvert.ToUInt32(xe.GetAttribute("ResourceValue"));
    }
}
