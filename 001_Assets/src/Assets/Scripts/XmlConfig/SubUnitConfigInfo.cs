/*
 * Reads one sub-unit row from an XML element: the level-up cost, the star-up paper and unit costs,
 * a second id/value pair and seven float stat bonuses. The two id lists are kept as unparsed
 * strings split on commas. A null element leaves every field at its default, with both arrays
 * null.
 */
using System.Globalization;
using System.Xml;

public class SubUnitConfigInfo
{
    public uint ID;
    public uint NextID;
    public uint LevelUp_EXP;
    /// <summary>
    /// This stays null on an instance built without an element.
    /// </summary>
    public string[] LevelUp_Param_ID_arr;
    public uint StarsUp_Paper_ID;
    public uint StarsUp_Paper_Value;
    public string[] StarsUp_Unit_ID_arr;
    public uint StarsUp_Unit_Value;
    public uint Remoce_ID;
    public uint Remoce_Value;
    public float AccelerationAdd;
    public float AccelerationDecayAdd;
    public float HPAdd;
    public float N2OAccelerationUpAdd;
    public float N2OMaxSpeedUpAdd;
    public float N2OAdd;
    public float Morale;

    public SubUnitConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        NextID = XmlConvert.ToUInt32(xe.GetAttribute("NextID"));
        LevelUp_EXP = XmlConvert.ToUInt32(xe.GetAttribute("LevelUp_EXP"));
        // Split(',') keeps empty entries, so a missing attribute gives one empty entry rather than
        // an empty array, and "3,,4" gives three entries.
        LevelUp_Param_ID_arr = xe.GetAttribute("LevelUp_Param_ID").Split(',');
        StarsUp_Paper_ID = XmlConvert.ToUInt32(xe.GetAttribute("StarsUp_Paper_ID"));
        StarsUp_Paper_Value = XmlConvert.ToUInt32(xe.GetAttribute("StarsUp_Paper_Value"));
        StarsUp_Unit_ID_arr = xe.GetAttribute("StarsUp_Unit_ID").Split(',');
        StarsUp_Unit_Value = XmlConvert.ToUInt32(xe.GetAttribute("StarsUp_Unit_Value"));
        Remoce_ID = XmlConvert.ToUInt32(xe.GetAttribute("Remoce_ID"));
        Remoce_Value = XmlConvert.ToUInt32(xe.GetAttribute("Remoce_Value"));
        // Every float column is read with the invariant culture, so the decimal mark is '.' on any
        // device, and an empty attribute throws.
        AccelerationAdd = float.Parse(xe.GetAttribute("AccelerationAdd"), CultureInfo.InvariantCulture);
        AccelerationDecayAdd = float.Parse(xe.GetAttribute("AccelerationDecayAdd"), CultureInfo.InvariantCulture);
        HPAdd = float.Parse(xe.GetAttribute("HPAdd"), CultureInfo.InvariantCulture);
        N2OAccelerationUpAdd = float.Parse(xe.GetAttribute("N2OAccelerationUpAdd"), CultureInfo.InvariantCulture);
        N2OMaxSpeedUpAdd = float.Parse(xe.GetAttribute("N2OMaxSpeedUpAdd"), CultureInfo.InvariantCulture);
        N2OAdd = float.Parse(xe.GetAttribute("N2OAdd"), CultureInfo.InvariantCulture);
        Morale = float.Parse(xe.GetAttribute("Morale"), CultureInfo.InvariantCulture);
    }
}
