/*
 * Holds one line of story dialogue read from XML. Lines chain through Next_ID, and Inst_ID ties
 * each line to a level.
 */
using System.Xml;

public class StoryConfigInfo
{
    public uint ID;
    /// <summary> 剧情所属的关卡ID </summary>
    public uint Inst_ID;
    public string Txt;
    public string But_Txt;
    /// <summary> 说话的车女郎头像 </summary>
    public uint Icon;
    /// <summary> 配音ID，0为没有 </summary>
    public uint Speak;
    /// <summary> 下一句的ID，0为结束 </summary>
    public uint Next_ID;

    public StoryConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            // With no element Next_ID stays 0, which reads as the end of the chain.
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        Inst_ID = XmlConvert.ToUInt32(xe.GetAttribute("Inst_ID"));
        Txt = xe.GetAttribute("Txt");
        But_Txt = xe.GetAttribute("But_Txt");
        // A missing or empty numeric attribute makes XmlConvert.ToUInt32 throw instead of giving
        // 0.
        Icon = XmlConvert.ToUInt32(xe.GetAttribute("Icon"));
        Speak = XmlConvert.ToUInt32(xe.GetAttribute("Speak"));
        Next_ID = XmlConvert.ToUInt32(xe.GetAttribute("Next_ID"));
    }
}
