/*
 * Reads one active-task row from an XML element; a null element leaves every field at its default.
 */
using System.Xml;

public class ActiveConfigInfo
{
    public uint ID;
    /// <summary> 活跃任务的类型（ActiveType） </summary>
    public uint Type;
    public string Intro;
    /// <summary> 进度文字：未做完时、做完时（{0}为当前值） </summary>
    public string[] Target;
    /// <summary> 各阶段要达到的值 </summary>
    public int[] Target_Num;
    /// <summary> 各阶段得到的活跃度，比Target_Num多一个（第0阶段） </summary>
    public int[] Act_Point;
    public uint guideID;

    public ActiveConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        // Missing numeric attributes read as empty text and make XmlConvert throw, so each must be
        // present.
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        Type = XmlConvert.ToUInt32(xe.GetAttribute("Type"));
        Intro = xe.GetAttribute("Intro");
        // Split on |, so the text itself cannot contain |.
        Target = xe.GetAttribute("Target").Split('|');
        Target_Num = ToIntArray(xe.GetAttribute("Target_Num"));
        Act_Point = ToIntArray(xe.GetAttribute("Act_Point"));
        guideID = XmlConvert.ToUInt32(xe.GetAttribute("GuideID"));
    }

    private static int[] ToIntArray(string vText)
    {
        // Comma-separated integers, e.g. "10,20,30" gives {10, 20, 30}.
        string[] values = vText.Split(',');
        int[] result = new int[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            result[i] = XmlConvert.ToInt32(values[i]);
        }
        return result;
    }
}
