/*
 * Holds one task definition read from XML. Target values and rewards come from pipe-separated
 * attributes. Rewards are built from three parallel lists of type, id and count that are matched
 * by position. The guide, effect and event fields are read as plain numbers, except ShowEffect,
 * which is true only when it is "1".
 */
using System.Collections.Generic;
using System.Xml;

public class TaskConfigInfo
{
    public uint ID;
    /// <summary> 0主线 1支线 </summary>
    public uint MainType;
    public string Name;
    public string Target;
    public string Intro;
    /// <summary> 各个目标的目标值 </summary>
    public uint[] targetValue = new uint[0];
    /// <summary> 奖励 </summary>
    public List<RewardElemInfo> rewardList = new List<RewardElemInfo>();
    public bool needGuide;
    public uint guideID;
    /// <summary> 完成后要引导的ID，0为没有 </summary>
    public uint EndGuide;
    public bool needShowEffect;
    /// <summary> 1为完成后开启宝马（活动） </summary>
    public uint open_Bmw;
    /// <summary> 完成后要弹出的活动标签，0为没有 </summary>
    public uint act_tagID;

    public int rewardCount
    {
        get { return rewardList.Count; }
    }

    public TaskConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        MainType = XmlConvert.ToUInt32(xe.GetAttribute("MainType"));
        Name = xe.GetAttribute("Name");
        Target = xe.GetAttribute("Target");
        Intro = xe.GetAttribute("Intro");
        // An empty attribute splits into one empty piece, which XmlConvert rejects, so every task
        // needs at least one target value.
        string[] values = xe.GetAttribute("TargetValue").Split('|');
        targetValue = new uint[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            targetValue[i] = XmlConvert.ToUInt32(values[i]);
        }
        string[] types = xe.GetAttribute("RewardType").Split('|');
        string[] ids = xe.GetAttribute("RewardID").Split('|');
        string[] counts = xe.GetAttribute("RewardValue").Split('|');
        // The loop stops at the shortest of the three lists. For example, types "3|3", ids
        // "101|102|103" and counts "5|0" give at most two slots.
        for (int i = 0; i < types.Length && i < ids.Length && i < counts.Length; i++)
        {
            // Slots with an empty type or a count of exactly "0" are skipped. In the example the
            // second slot is dropped, which leaves one reward.
            if (types[i].Length == 0 || counts[i] == "0")
                continue;
            RewardElemInfo reward = new RewardElemInfo();
            // The type number is cast directly to RewardType, with no mapping.
            reward.type = (RewardType)XmlConvert.ToInt32(types[i]);
            reward.id = XmlConvert.ToUInt32(ids[i]);
            reward.value = XmlConvert.ToUInt32(counts[i]);
            reward.showNum = true;
            rewardList.Add(reward);
        }
        guideID = XmlConvert.ToUInt32(xe.GetAttribute("GuideID"));
        // needGuide depends only on GuideID being nonzero.
        needGuide = guideID != 0;
        EndGuide = XmlConvert.ToUInt32(xe.GetAttribute("EndGuide"));
        // Only the exact text "1" sets the flag; any other value, or a missing attribute, leaves
        // it false.
        needShowEffect = xe.GetAttribute("ShowEffect") == "1";
        open_Bmw = XmlConvert.ToUInt32(xe.GetAttribute("Open_Bmw"));
        act_tagID = XmlConvert.ToUInt32(xe.GetAttribute("Act_TagID"));
    }
}
