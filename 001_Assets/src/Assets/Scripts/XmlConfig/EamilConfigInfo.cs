using System.Xml;

public class EamilConfigInfo
{
    /// <summary> 邮件类型 </summary>
    public uint ID;
    /// <summary> 0为关闭后删除 </summary>
    public uint AutoDelete;
    /// <summary> 消息中心里的标题, 简介, 正文 (|name| 为发送者, |num| 为数量) 与按钮文字 </summary>
    public string Title;
    public string Intro;
    public string Content;
    public string Button;
    /// <summary> 领取后弹出的提示，空或"0"为不弹 </summary>
    public string Content_1;
    public string Button_1;

    public EamilConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        AutoDelete = XmlConvert.ToUInt32(xe.GetAttribute("AutoDelete"));
        Title = xe.GetAttribute("Title");
        Intro = xe.GetAttribute("Intro");
        Content = xe.GetAttribute("Content");
        Button = xe.GetAttribute("Button");
        Content_1 = xe.GetAttribute("Content_1");
        Button_1 = xe.GetAttribute("Button_1");
    }
}
