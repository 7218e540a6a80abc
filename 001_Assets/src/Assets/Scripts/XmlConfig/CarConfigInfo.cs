/*
 * Holds one car's row from the car config, read from an XmlElement. The constructor copies each
 * attribute into a typed field: it splits list-valued attributes on ',' and the unlock paths first
 * on '|' and then on ','. Floats are parsed with the invariant culture and unsigned and most
 * integer fields with XmlConvert, so those values read the same under any device locale. A null
 * element leaves every field at its default. A missing or malformed numeric attribute throws out
 * of the constructor.
 */
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

public class CarConfigInfo
{
    public uint TypeId;
    public byte MainType;
    public string Name;
    public string Icon;
    public int Quality;
    public string[] PrefabLow;          //低配模型（可由多段组成，逗号分隔）
    public string[] PrefabMiddle;       //中配模型
    public string[] Colour_Low_ID;      //低配模型可用的颜色
    public float Break;                 //刹车减速
    public float Height;                //车顶高度（头顶名次、血条的位置）
    public string BottonLight;
    public string EngineSound;
    public string[] Car_FLight;
    public string[] No2Effect;
    public string[] Colour_ID;
    public int[] CostType;
    public int[] CostValue;
    /// <summary> 新手时的价格 </summary>
    public uint GreenHand_Cost_Type;
    public uint GreenHand_Cost_Value;
    /// <summary> 购买这辆车的商品ID </summary>
    public uint mShopID;
    /// <summary> 车库里的排序 </summary>
    public int Order;
    /// <summary> 展示这辆车时车女郎的语音 </summary>
    public string Audio_ID;
    public uint UnlockType;
    public uint UnlockValue;
    public uint Honor_Shop_ID;
    public uint[] MainUnit;
    public uint[] SubUnit;
    public string[] SubUnit_OpenArr;
    /// <summary>
    /// Initialised here so the constructor can Add to it. With a null element it stays an empty
    /// list, while the array fields stay null.
    /// </summary>
    public List<string[]> SubUnit_Path_Unlock_List = new List<string[]>();
    public uint SubUnit_Unlock;
    public int MainUnit_Level_Rang;
    public uint[] AI_Attribute;

    public float Acceleration;
    public float AccelerationDecay;
    public float N2OAccelerationUp;
    public float N2OMaxSpeedUp;
    public float N2O;
    public float N2O_Recover;
    public float N2O_Recover_Rang;
    public float N2O_Time;
    public float N2O_Wastage;
    public float N2O_OPCarry;
    public float Hp;
    public float Maxspeed;
    public float MaxAcc;
    public float MaxHP;
    public float MaxN2O;
    public float MaxN2OAcc;
    public float MaxN2OMaxSpeedUp;
    public float AccRatio_1;
    public float Morale;
    public float Morale_Ratio;
    public float Overtake_Reward;
    public int Gear_Num;
    public float[] Gear;
    public float[] Gear_LowRadio;
    public float[] Gear_HighRadio;
    public float[] Ex_N2O_MaxSp;
    public float[] Ex_N2O_MaxSp_Rang;
    public float[] Ope_Param;
    public float Ope_Param_Rang;

    public CarConfigInfo(XmlElement xe = null)
    {
        // Builds a blank instance: numbers stay zero and strings and arrays stay null.
        if (xe == null)
        {
            return;
        }
        // GetAttribute returns an empty string for an absent attribute. XmlConvert.ToUInt32 throws
        // on that, and also on a negative or non-integer value.
        TypeId = XmlConvert.ToUInt32(xe.GetAttribute("TypeId"));
        // byte.Parse throws on values outside 0 to 255; for example, "300" overflows.
        MainType = byte.Parse(xe.GetAttribute("MainType"));
        Name = xe.GetAttribute("Name");
        Icon = xe.GetAttribute("Icon");
        Quality = int.Parse(xe.GetAttribute("Quality"));
        // Split on an empty attribute gives one empty string, not an empty array, so an unset list
        // has length 1. "A,B" gives {"A","B"}.
        PrefabLow = xe.GetAttribute("PrefabLow").Split(',');
        PrefabMiddle = xe.GetAttribute("PrefabMiddle").Split(',');
        Colour_Low_ID = xe.GetAttribute("Colour_Low_ID").Split(',');
        // The invariant culture makes "0.5" read as one half even where the device locale writes
        // decimals with a comma.
        Break = float.Parse(xe.GetAttribute("Break"), CultureInfo.InvariantCulture);
        Height = float.Parse(xe.GetAttribute("Height"), CultureInfo.InvariantCulture);
        BottonLight = xe.GetAttribute("BottonLight");
        EngineSound = xe.GetAttribute("EngineSound");
        Car_FLight = xe.GetAttribute("Car_FLight").Split(',');
        No2Effect = xe.GetAttribute("No2Effect").Split(',');
        Colour_ID = xe.GetAttribute("Colour_ID").Split(',');
        // The cost lists go through OtherTool with the same ',' separator as the string lists.
        CostType = OtherTool.SplitToInt(xe.GetAttribute("CostType"), ',');
        CostValue = OtherTool.SplitToInt(xe.GetAttribute("CostValue"), ',');
        GreenHand_Cost_Type = XmlConvert.ToUInt32(xe.GetAttribute("GreenHand_Cost_Type"));
        GreenHand_Cost_Value = XmlConvert.ToUInt32(xe.GetAttribute("GreenHand_Cost_Value"));
        // The field name differs from its attribute: it is read from Shop_ID.
        mShopID = XmlConvert.ToUInt32(xe.GetAttribute("Shop_ID"));
        Order = XmlConvert.ToInt32(xe.GetAttribute("Order"));
        Audio_ID = xe.GetAttribute("Audio_ID");
        UnlockType = XmlConvert.ToUInt32(xe.GetAttribute("UnlockType"));
        UnlockValue = XmlConvert.ToUInt32(xe.GetAttribute("UnlockValue"));
        Honor_Shop_ID = XmlConvert.ToUInt32(xe.GetAttribute("Honor_Shop_ID"));
        MainUnit = OtherTool.SplitToUInt(xe.GetAttribute("MainUnit"), ',');
        SubUnit = OtherTool.SplitToUInt(xe.GetAttribute("SubUnit"), ',');
        // The array is filled from the SubUnit_Open attribute and kept as raw strings.
        SubUnit_OpenArr = xe.GetAttribute("SubUnit_Open").Split(',');
        // Paths are separated by '|' and the items inside a path by ','. "1,2|3" gives
        // {{"1","2"},{"3"}}, and an empty attribute gives one path holding one empty string.
        foreach (string path in xe.GetAttribute("SubUnit_Path_Unlock").Split('|'))
        {
            SubUnit_Path_Unlock_List.Add(path.Split(','));
        }
        // XmlConvert is used here as well, so an empty attribute throws rather than reading zero.
        SubUnit_Unlock = XmlConvert.ToUInt32(xe.GetAttribute("SubUnit_Unlock"));
        MainUnit_Level_Rang = XmlConvert.ToInt32(xe.GetAttribute("MainUnit_Level_Rang"));
        AI_Attribute = OtherTool.SplitToUInt(xe.GetAttribute("AI_Attribute"), ',');

        Acceleration = float.Parse(xe.GetAttribute("Acceleration"), CultureInfo.InvariantCulture);
        AccelerationDecay = float.Parse(xe.GetAttribute("AccelerationDecay"), CultureInfo.InvariantCulture);
        N2OAccelerationUp = float.Parse(xe.GetAttribute("N2OAccelerationUp"), CultureInfo.InvariantCulture);
        N2OMaxSpeedUp = float.Parse(xe.GetAttribute("N2OMaxSpeedUp"), CultureInfo.InvariantCulture);
        N2O = float.Parse(xe.GetAttribute("N2O"), CultureInfo.InvariantCulture);
        N2O_Recover = float.Parse(xe.GetAttribute("N2O_Recover"), CultureInfo.InvariantCulture);
        N2O_Recover_Rang = float.Parse(xe.GetAttribute("N2O_Recover_Rang"), CultureInfo.InvariantCulture);
        N2O_Time = float.Parse(xe.GetAttribute("N2O_Time"), CultureInfo.InvariantCulture);
        N2O_Wastage = float.Parse(xe.GetAttribute("N2O_Wastage"), CultureInfo.InvariantCulture);
        N2O_OPCarry = float.Parse(xe.GetAttribute("N2O_OPCarry"), CultureInfo.InvariantCulture);
        Hp = float.Parse(xe.GetAttribute("Hp"), CultureInfo.InvariantCulture);
        Maxspeed = float.Parse(xe.GetAttribute("Maxspeed"), CultureInfo.InvariantCulture);
        MaxAcc = float.Parse(xe.GetAttribute("MaxAcc"), CultureInfo.InvariantCulture);
        MaxHP = float.Parse(xe.GetAttribute("MaxHP"), CultureInfo.InvariantCulture);
        MaxN2O = float.Parse(xe.GetAttribute("MaxN2O"), CultureInfo.InvariantCulture);
        MaxN2OAcc = float.Parse(xe.GetAttribute("MaxN2OAcc"), CultureInfo.InvariantCulture);
        MaxN2OMaxSpeedUp = float.Parse(xe.GetAttribute("MaxN2OMaxSpeedUp"), CultureInfo.InvariantCulture);
        AccRatio_1 = float.Parse(xe.GetAttribute("AccRatio_1"), CultureInfo.InvariantCulture);
        Morale = float.Parse(xe.GetAttribute("Morale"), CultureInfo.InvariantCulture);
        Morale_Ratio = float.Parse(xe.GetAttribute("Morale_Ratio"), CultureInfo.InvariantCulture);
        Overtake_Reward = float.Parse(xe.GetAttribute("Overtake_Reward"), CultureInfo.InvariantCulture);
        // Gear_Num is parsed on its own, and the gear arrays below take whatever count their own
        // lists have.
        Gear_Num = int.Parse(xe.GetAttribute("Gear_Num"));
        Gear = OtherTool.SplitToFloat(xe.GetAttribute("Gear"), ',');
        Gear_LowRadio = OtherTool.SplitToFloat(xe.GetAttribute("Gear_LowRadio"), ',');
        Gear_HighRadio = OtherTool.SplitToFloat(xe.GetAttribute("Gear_HighRadio"), ',');
        Ex_N2O_MaxSp = OtherTool.SplitToFloat(xe.GetAttribute("Ex_N2O_MaxSp"), ',');
        Ex_N2O_MaxSp_Rang = OtherTool.SplitToFloat(xe.GetAttribute("Ex_N2O_MaxSp_Rang"), ',');
        Ope_Param = OtherTool.SplitToFloat(xe.GetAttribute("Ope_Param"), ',');
        // A single float, unlike the Ope_Param list read just above.
        Ope_Param_Rang = float.Parse(xe.GetAttribute("Ope_Param_Rang"), CultureInfo.InvariantCulture);
    }
}
