/*
 * Parses one level's low-star tip row into parallel arrays. Weights and values are split on
 * commas; display texts and target screen names are split on '|', so the texts may contain commas.
 */
using System.Xml;

public class CareerTipConfigInfo
{
    /// <summary> 关卡ID </summary>
    public uint ID;
    /// <summary> 少星提示弹出的星数上限：拿到的星少于它才提示 </summary>
    public uint ShowStarLimit;
    /// <summary> 以下各项按关卡的5条星级规则排列 </summary>
    public string[] StarsWeight_arr;
    public string[] StarsContent_Value;
    public string[] Titles;
    public string[] ActionTips;
    public string[] ButtonNames;
    /// <summary> 点按钮后去的界面 </summary>
    public string[] UINames;
    public string RewardTips;

    public CareerTipConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        ShowStarLimit = XmlConvert.ToUInt32(xe.GetAttribute("ShowStarLimit"));
        // There is no empty check here: an empty attribute gives a one-element array holding "",
        // not an empty array.
        StarsWeight_arr = xe.GetAttribute("StarsWeight").Split(',');
        StarsContent_Value = xe.GetAttribute("StarsContent_Value").Split(',');
        Titles = xe.GetAttribute("Titles").Split('|');
        ActionTips = xe.GetAttribute("ActionTips").Split('|');
        ButtonNames = xe.GetAttribute("ButtonNames").Split('|');
        UINames = xe.GetAttribute("UINames").Split('|');
        // Kept whole, not split.
        RewardTips = xe.GetAttribute("RewardTips");
    }
}
