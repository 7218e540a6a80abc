/*
 * Builds one driver config record from the attributes of an XML element, and a null element leaves
 * every field at its default. Numeric attributes are parsed strictly, so an absent attribute comes
 * back empty and makes its parse throw.
 */
using System.Globalization;
using System.Xml;

public class DriverConfigInfo
{
    public uint ID;
    public uint MainType;
    public uint server_type;
    public uint Level;
    public string Name;
    public string Icon;
    public string Intro;
    public float Attribute_Value;
    public uint UpgradeCost_Value;
    public uint UnLockID;
    public uint NextID;
    public bool CanSetLevel;

    public DriverConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        MainType = XmlConvert.ToUInt32(xe.GetAttribute("MainType"));
        server_type = XmlConvert.ToUInt32(xe.GetAttribute("Server_Type"));
        Level = XmlConvert.ToUInt32(xe.GetAttribute("Level"));
        Name = xe.GetAttribute("Name");
        Icon = xe.GetAttribute("Icon");
        Intro = xe.GetAttribute("Intro");
        // The invariant culture means "1.5" parses the same on any device locale.
        Attribute_Value = float.Parse(xe.GetAttribute("Attribute_Value"), CultureInfo.InvariantCulture);
        UpgradeCost_Value = XmlConvert.ToUInt32(xe.GetAttribute("UpgradeCost_Value"));
        UnLockID = XmlConvert.ToUInt32(xe.GetAttribute("UnLockID"));
        NextID = XmlConvert.ToUInt32(xe.GetAttribute("NextID"));
        // Only the exact text "1" gives true, so "true" or "01" give false.
        CanSetLevel = xe.GetAttribute("CanSetLevel") == "1";
    }
}
