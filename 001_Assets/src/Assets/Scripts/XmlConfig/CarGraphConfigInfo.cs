/*
 * Reads one decal row: its ID and the resource ID of the decal image. A null element leaves both
 * at 0.
 */
using System.Xml;

public class CarGraphConfigInfo
{
    public uint ID;
    /// <summary> 贴花图片的资源ID </summary>
    public uint Graph_Source_ID;

    public CarGraphConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        // A missing attribute reads as an empty string, which XmlConvert rejects with a
        // FormatException.
        Graph_Source_ID = XmlConvert.ToUInt32(xe.GetAttribute("Graph_Source_ID"));
    }
}
