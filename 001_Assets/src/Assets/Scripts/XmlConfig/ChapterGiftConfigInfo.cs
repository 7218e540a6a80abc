/*
 * Parses one chapter's full-star reward row. OtherTool splits the type, ID and amount attributes
 * on commas into uint arrays.
 */
using System.Xml;

public class ChapterGiftConfigInfo
{
    public uint ID;
    /// <summary> 章节ID </summary>
    public uint Chapter_ID;
    /// <summary> 奖励类型、ID、数量（一一对应） </summary>
    public uint[] GiftType;
    public uint[] GiftID;
    public uint[] GiftValue;

    public ChapterGiftConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        Chapter_ID = XmlConvert.ToUInt32(xe.GetAttribute("Chapter_ID"));
        // Each array is split on its own. Element i of the three arrays together describes one
        // reward, so their lengths come only from the data.
        GiftType = OtherTool.SplitToUInt(xe.GetAttribute("GiftType"), ',');
        GiftID = OtherTool.SplitToUInt(xe.GetAttribute("GiftID"), ',');
        GiftValue = OtherTool.SplitToUInt(xe.GetAttribute("GiftValue"), ',');
    }
}
