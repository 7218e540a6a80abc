/*
 * Parses one paint slot row for a car: the part it covers, what changing it costs, and the
 * comma-separated lists of allowed colour and decal IDs, kept as strings.
 */
using System.Xml;

public class CarPaintConfigInfo
{
    public uint ID;
    public uint Car_ID;
    /// <summary> 涂装部位：1车身 2轮毂 3以后为各处贴花 </summary>
    public uint Path_Type;
    /// <summary> 贴花部位在模型上的序号（Tattoo_n），小于0为没有 </summary>
    public int Path_Type2;
    public uint Cost_Type;
    public uint Cost_Value;
    /// <summary> 可选的颜色ID </summary>
    public string[] Body_RGB_list;
    /// <summary> 可选的贴花ID </summary>
    public string[] Graph_ID_list;
    /// <summary> 贴花可选的颜色ID </summary>
    public string[] Graph_RGB_list;

    public CarPaintConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        Car_ID = XmlConvert.ToUInt32(xe.GetAttribute("Car_ID"));
        Path_Type = XmlConvert.ToUInt32(xe.GetAttribute("Path_Type"));
        // Parsed as signed so that the negative "no decal slot" value survives.
        Path_Type2 = XmlConvert.ToInt32(xe.GetAttribute("Path_Type2"));
        Cost_Type = XmlConvert.ToUInt32(xe.GetAttribute("Cost_Type"));
        Cost_Value = XmlConvert.ToUInt32(xe.GetAttribute("Cost_Value"));
        Body_RGB_list = ToList(xe.GetAttribute("Body_RGB"));
        Graph_ID_list = ToList(xe.GetAttribute("Graph_ID"));
        Graph_RGB_list = ToList(xe.GetAttribute("Graph_RGB"));
    }

    /// <summary>
    /// Splitting an empty string gives one empty element, so empty text maps to a zero-length array
    /// instead: "" gives 0 entries and "3,7" gives "3" and "7". A missing attribute reads as empty
    /// too.
    /// </summary>
    private static string[] ToList(string vText)
    {
        return vText.Length == 0 ? new string[0] : vText.Split(',');
    }
}
