/*
 * Builds one achievement's configuration record from the attributes of an XML element. Each field
 * is set only when its attribute is present, so absent attributes leave the field at its default
 * (0 for numbers, null for strings).
 */
using System.Xml;

/// <summary>
/// 新成就系统配置信息
/// </summary>
public class AchievementConfigInfo
{
    /// <summary>
    /// 成就ID
    /// </summary>
    public int ID;

    /// <summary>
    /// 下一个成就ID
    /// </summary>
    public uint NextID;

    /// <summary>
    /// 主类型
    /// </summary>
    public uint MainType;

    /// <summary>
    /// 进度条
    /// </summary>
    public uint Progress;

    /// <summary>
    /// 图片
    /// </summary>
    public string Icon;

    /// <summary>
    /// 成就标题
    /// </summary>
    public string Title;

    /// <summary>
    /// 成就简介
    /// </summary>
    public string Intro;

    /// <summary>
    /// 玩家完成成就的目标值
    /// </summary>
    public uint TargetValue;

    /// <summary>
    /// 成就奖励类型
    /// </summary>
    public uint RewardType;

    /// <summary>
    /// 奖励数值
    /// </summary>
    public uint RewardValue;
    public AchievementConfigInfo(XmlElement xe = null)
    {
        // With no element, every field keeps its default, which also makes this usable as a
        // parameterless constructor.
        if (xe == null)
            return;

        // Parsed as unsigned, then cast to int; XmlConvert.ToUInt32 throws on negative,
        // non-numeric or too-large text.
        if (xe.HasAttribute("ID"))
            ID = (int)XmlConvert.ToUInt32(xe.GetAttribute("ID"));

        if (xe.HasAttribute("NextID"))
            NextID = XmlConvert.ToUInt32(xe.GetAttribute("NextID"));

        if (xe.HasAttribute("MainType"))
            MainType = XmlConvert.ToUInt32(xe.GetAttribute("MainType"));

        if (xe.HasAttribute("Progress"))
            Progress = XmlConvert.ToUInt32(xe.GetAttribute("Progress"));

        // Text attributes are stored as written; an attribute that is present but empty gives an
        // empty string, not null.
        if (xe.HasAttribute("Icon"))
            Icon = xe.GetAttribute("Icon");

        if (xe.HasAttribute("Title"))
            Title = xe.GetAttribute("Title");

        if (xe.HasAttribute("Intro"))
            Intro = xe.GetAttribute("Intro");

        if (xe.HasAttribute("TargetValue"))
            TargetValue = XmlConvert.ToUInt32(xe.GetAttribute("TargetValue"));

        if (xe.HasAttribute("RewardType"))
            RewardType = XmlConvert.ToUInt32(xe.GetAttribute("RewardType"));

        if (xe.HasAttribute("RewardValue"))
            RewardValue = XmlConvert.ToUInt32(xe.GetAttribute("RewardValue"));
    }
}
