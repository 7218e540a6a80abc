/*
 * Parses one paint colour row: an ID, plus an "R,G,B" attribute split into three integers on the
 * row's ColorRGB.
 */
using System.Xml;

public class CarColorConfigInfo
{
    public uint ID;
    public ColorRGB color = new ColorRGB();

    public CarColorConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        // Needs at least three comma parts: "255,128,0" gives R 255, G 128 and B 0, and fewer
        // parts throw on indexing.
        string[] rgb = xe.GetAttribute("RGB").Split(',');
        color.R = XmlConvert.ToInt32(rgb[0]);
        color.G = XmlConvert.ToInt32(rgb[1]);
        color.B = XmlConvert.ToInt32(rgb[2]);
    }
}
