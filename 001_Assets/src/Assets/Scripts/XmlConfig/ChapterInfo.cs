/*
 * Parses one chapter row. It has no null guard, so an element must be passed.
 */
using System.Xml;

/// <summary>
/// 生涯章节配置（Career表的一行）
/// </summary>
public class ChapterInfo
{
    public uint ID;
    public string Name;
    public uint Star_Open;      //开启所需星数，0为直接开启
    public bool LockEver;       //敬请期待，永不开启

    public ChapterInfo(XmlElement xe)
    {
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        Name = xe.GetAttribute("Name");
        Star_Open = XmlConvert.ToUInt32(xe.GetAttribute("Star_Open"));
        // Only the value 1 locks the chapter; 0 or any other number leaves it to the star rule.
        LockEver = XmlConvert.ToUInt32(xe.GetAttribute("LockEver")) == 1;
    }
}
