/*
 * Describes one item parsed from an XML element, including parallel arrays that pair each function
 * type with its value. FunctionValue reads those pairs, and colorName wraps Name in a color tag
 * chosen by Quality.
 */
using System.Xml;

public class ItemConfigInfo
{
    public uint ID;
    public uint MainType;
    public uint SubType;
    public uint ParamType;
    public string Name;
    public string Icon;
    public string Intro;
    public uint Level;
    public uint Stars;
    public uint Quality;
    /// <summary> 卖出的单价 </summary>
    public uint sell_value;
    /// <summary> 物品的功能（ItemFunctionType）和对应的数值 </summary>
    public uint[] Function_Type = new uint[0];
    public uint[] Function_Value = new uint[0];

    public ItemConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        MainType = XmlConvert.ToUInt32(xe.GetAttribute("MainType"));
        SubType = XmlConvert.ToUInt32(xe.GetAttribute("SubType"));
        ParamType = XmlConvert.ToUInt32(xe.GetAttribute("ParamType"));
        Name = xe.GetAttribute("Name");
        Icon = xe.GetAttribute("Icon");
        Intro = xe.GetAttribute("Intro");
        Level = XmlConvert.ToUInt32(xe.GetAttribute("Level"));
        Stars = XmlConvert.ToUInt32(xe.GetAttribute("Stars"));
        Quality = XmlConvert.ToUInt32(xe.GetAttribute("Quality"));
        sell_value = XmlConvert.ToUInt32(xe.GetAttribute("Sell_Value"));
        // Both strings are split on '|' only in this branch, so Function_Value stays empty
        // whenever Function_Type is empty.
        if (xe.GetAttribute("Function_Type").Length > 0)
        {
            Function_Type = OtherTool.SplitToUInt(xe.GetAttribute("Function_Type"), '|');
            Function_Value = OtherTool.SplitToUInt(xe.GetAttribute("Function_Value"), '|');
        }
    }

    /// <summary> 某种功能的数值，没有这种功能为0 </summary>
    public uint FunctionValue(ItemFunctionType vType)
    {
        // Stops at the end of the shorter array. For example, types "3|5" with values "10|20" give
        // 20 for type 5 and 0 for type 7.
        for (int i = 0; i < Function_Type.Length && i < Function_Value.Length; i++)
        {
            if (Function_Type[i] == (uint)vType)
                return Function_Value[i];
        }
        return 0;
    }

    /// <summary> 按品质上色的名字 </summary>
    public string colorName
    {
        get
        {
            string[] colors = { "[ffffff]", "[ffffff]", "[4cff00]", "[00b4ff]", "[d200ff]", "[ff9c00]" };
            // Qualities 0 and 1 share a tag, and any Quality of 5 or more uses the last tag; for
            // example, Quality 7 is clamped to index 5.
            return colors[Quality < colors.Length ? Quality : colors.Length - 1] + Name + "[-]";
        }
    }
}
