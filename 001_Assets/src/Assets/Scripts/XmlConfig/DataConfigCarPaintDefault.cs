/*
 * Keeps each CarPaintDefault row as raw XML keyed by car ID and parses it only on request. Each
 * request builds a fresh SRaceCarColorInfo from five "a,b" colour-pair attributes. The stored
 * elements stay tied to the loaded document until Purge clears them.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using static zenvodor.protocol.ss2c;

public class DataConfigCarPaintDefault : DataConfigBase
{
    private static DataConfigCarPaintDefault m_Instance;
    public static DataConfigCarPaintDefault Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigCarPaintDefault>();
        }

        return m_Instance;
    }

    /// <summary> 车ID → 这辆车的默认涂装行 </summary>
    private Dictionary<uint, XmlElement> infoDic = new Dictionary<uint, XmlElement>();

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("CarPaintDefault").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            // A row with a repeated Car_ID replaces the earlier one.
            infoDic[XmlConvert.ToUInt32(xmlNode.GetAttribute("Car_ID"))] = xmlNode;
        }
    }

    /// <summary> 某辆车出厂时的涂装，没有配置为null </summary>
    public SRaceCarColorInfo GetDefaultColorInfoWithID(uint vCarID)
    {
        XmlElement xe;
        if (!infoDic.TryGetValue(vCarID, out xe))
            return null;
        SRaceCarColorInfo info = new SRaceCarColorInfo();
        ReadGroup(info.body_rim, xe.GetAttribute("Body_Rim"));
        ReadGroup(info.both_sides, xe.GetAttribute("Both_Sides"));
        ReadGroup(info.front_cover, xe.GetAttribute("Front_Cover"));
        ReadGroup(info.top, xe.GetAttribute("Top"));
        ReadGroup(info.back_cover, xe.GetAttribute("Back_Cover"));
        return info;
    }

    private static void ReadGroup(SRaceCarColorGroup vGroup, string vText)
    {
        // Reads the first two comma parts as bytes: "3,12" sets color_1 to 3 and color_2 to 12. A
        // value outside 0 to 255 throws, as does an empty or one-part attribute.
        string[] values = vText.Split(',');
        vGroup.color_1 = byte.Parse(values[0]);
        vGroup.color_2 = byte.Parse(values[1]);
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
