/*
 * Holds one tip row read from an XML element: its ID, its display type and its text. All three
 * stay at their defaults when no element is given.
 */
using System.Xml;

public class TipConfigInfo
{
    public uint ID;
    /// <summary> 1为聊天框里的提示 </summary>
    public uint Type;
    public string text;

    public TipConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        Type = XmlConvert.ToUInt32(xe.GetAttribute("Type"));
        // Taken from the attribute "Text". A missing attribute gives an empty string here.
        text = xe.GetAttribute("Text");
    }
}
