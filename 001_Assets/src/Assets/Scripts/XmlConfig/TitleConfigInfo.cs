/*
 * Holds one title row read from XML: its name, its icon and the lowest score that earns it.
 */
using System.Xml;

public class TitleConfigInfo
{
    public uint ID;
    public string name;
    public string icon;
    /// <summary> 得到这个称号要的最低积分 </summary>
    public uint Value;

    public TitleConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        name = xe.GetAttribute("Name");
        icon = xe.GetAttribute("Icon");
        // Must be an unsigned integer, or XmlConvert throws.
        Value = XmlConvert.ToUInt32(xe.GetAttribute("Value"));
    }
}
