/*
 * Loads notice texts from a "Notice" XML document into NoticeConfigInfo objects keyed by ID.
 * Callers can then fetch the title, intro, tips, content and button text of one notice by its ID.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using zenvodor.app.item;


public class NoticeConfigInfo
{


    public uint ID;
    public string Intro;

    public string Title;
    public string Tips;
    public string Content;
    public string Button;


    public NoticeConfigInfo(XmlElement xe = null)
    {


        if (xe == null)
            return;


        // ID is required and must be numeric. The text attributes, when absent, become empty
        // strings rather than null, because GetAttribute returns an empty string.
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        Title = xe.GetAttribute("Title");
        Intro = xe.GetAttribute("Intro");
        Tips = xe.GetAttribute("Tips");
        Content = xe.GetAttribute("Content");
        Button = xe.GetAttribute("Button");

    }

}

public class DataConfigNotice : DataConfigBase
{
    private static DataConfigNotice m_Instance;
    private Dictionary<uint, NoticeConfigInfo> infoDic = new Dictionary<uint, NoticeConfigInfo>();


    public static DataConfigNotice Singleton()
    {
        if (m_Instance == null)
        {
            // Requires the UserDataConfigInfo GameObject to exist on first call.
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigNotice>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {

        XmlNodeList itemList = xmlDoc.SelectSingleNode("Notice").ChildNodes;

        foreach (XmlElement xmlNode in itemList)
        {

            NoticeConfigInfo info = new NoticeConfigInfo(xmlNode);
            // Dictionary.Add throws on a repeated ID, which aborts reading of the remaining
            // notices.
            infoDic.Add(info.ID, info);
        }

    }

    public NoticeConfigInfo GetInfo(uint ID)
    {
        NoticeConfigInfo result;
        // Returns null when no notice has this ID.
        if (infoDic.TryGetValue(ID, out result))
            return result;
        else return null;
    }

   
    public override void Purge()
    {
        infoDic.Clear();
    }
}
