/*
 * Defines plain data rows for a shop. One is a tab id and title pair. The other is a shop entry
 * parsed from one XML element, with required price and reward fields and several optional
 * platform, limit and slot fields.
 */
using System.Xml;
using UnityEngine;

public class TitleTabInfo
{
    public int id;  //标题的ID
    public string title;  //标题
}

public class ShopConfigInfo
{
    public uint ID;
    public uint Exchange_Type;                  // 0 – 道具商店 ; 1 – 鱼币商店
    public string Icon;                          // 图片ID  （参考图集：Common/UI/UIBackground/ItemsBg.unity3d ）
    public uint Flag;                           // 角标ID  （参考第第二列， 这里填的是序列ID）
    public uint Buy_Resource_Type;              // 购买资源类型 (填的是：DT_ResourceTypeInfo.ID )
    public uint Buy_Resource_Value;             // 购买资源值
    public uint Gain_Resource_Type;             // 获得资源类型 (填的是：DT_ResourceTypeInfo.ID )
    public uint Gain_Resource_Value;            // 获得资源值
    public string ShopName;               // 商品名称

    public int PlatID;                         //商城商品购买对应的ID
    public int PlatID_Baidu;
    public string Flag_Intro;                          // 角标说明
    public uint Change_ID;                      // 通用道具切换ID    字段与Gain_Resource_Type、Gain_Resource_Value共用  不算兑换服务器和本地都用 兑换的给这个ID 赠送的给Gain_Resource_Value
    public uint Buy_Count;                      //每日限购购买次数
    public int Slot;                             //购买商品在礼包中的位置
    /// <summary>
    /// A null element leaves every field at its default.
    /// </summary>
    public ShopConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }

        // These XmlConvert reads are required and throw FormatException when the attribute is
        // missing. Icon, Flag_Intro and the name read as empty strings instead.
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        Exchange_Type = XmlConvert.ToUInt32(xe.GetAttribute("Exchange_Type"));
        Icon = xe.GetAttribute("Icon");
        Flag = XmlConvert.ToUInt32(xe.GetAttribute("Flag"));
        Buy_Resource_Type = XmlConvert.ToUInt32(xe.GetAttribute("Buy_Resource_Type"));
        Buy_Resource_Value = XmlConvert.ToUInt32(xe.GetAttribute("Buy_Resource_Value"));
        Gain_Resource_Type = XmlConvert.ToUInt32(xe.GetAttribute("Gain_Resource_Type"));
        Gain_Resource_Value = XmlConvert.ToUInt32(xe.GetAttribute("Gain_Resource_Value"));
        // The display name comes from the "Name" attribute.
        ShopName = xe.GetAttribute("Name");
        // Optional fields keep 0 when absent. When present, int.Parse and uint.Parse use the
        // current culture and throw on text that is not a number.
        if (xe.HasAttribute("PlatID"))
        {
            PlatID = int.Parse(xe.GetAttribute("PlatID"));
        }

        if (xe.HasAttribute("PlatID_Baidu"))
        {
            PlatID_Baidu = int.Parse(xe.GetAttribute("PlatID_Baidu"));
        }
        Flag_Intro = xe.GetAttribute("Flag_Intro");
        if (xe.HasAttribute("Change_ID"))
            Change_ID = uint.Parse(xe.GetAttribute("Change_ID"));
        if (xe.HasAttribute("Buy_Count"))
            Buy_Count = uint.Parse(xe.GetAttribute("Buy_Count"));
        // The slot is read from the Index_ID attribute.
        if (xe.HasAttribute("Index_ID"))
            Slot = int.Parse(xe.GetAttribute("Index_ID"));
    }
}
