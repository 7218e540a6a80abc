/*
 * One row of fleet-level data filled from the attributes of an XML element; a null element leaves
 * every field at zero.
 */
using System.Xml;

public class FleetLvConfigInfo
{
    public uint ID;
    /// <summary> 车队等级 </summary>
    public int lv;
    /// <summary> 人数上限 </summary>
    public int person;
    /// <summary> 管理人数 </summary>
    public int Board_Num;
    /// <summary> 车队副本数 </summary>
    public int Map_Num;
    /// <summary> 每日维护费 </summary>
    public int Keep_Value;
    /// <summary> 升到下一级的费用 </summary>
    public int Up_Value;

    public FleetLvConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        // The level comes from the Lv attribute. Every attribute here must hold an integer,
        // because XmlConvert throws a FormatException on an empty or missing value.
        lv = XmlConvert.ToInt32(xe.GetAttribute("Lv"));
        person = XmlConvert.ToInt32(xe.GetAttribute("Person"));
        Board_Num = XmlConvert.ToInt32(xe.GetAttribute("Board_Num"));
        Map_Num = XmlConvert.ToInt32(xe.GetAttribute("Map_Num"));
        Keep_Value = XmlConvert.ToInt32(xe.GetAttribute("Keep_Value"));
        Up_Value = XmlConvert.ToInt32(xe.GetAttribute("Up_Value"));
    }
}
