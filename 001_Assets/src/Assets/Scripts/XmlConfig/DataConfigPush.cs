/*
 * Reads push-message rows (ID, Time, Text) from the "Push" element into a dictionary keyed by ID
 * and looks them up by ID. Only the first OnReadNode call loads data.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigPushInfo
{
    public uint ID;                 // 类型ID
    public uint Time;               // 发送时间
    public string Text;             // 提示的文字内容

    /// <summary>
    /// Every attribute is optional: a missing ID or Time stays 0 and a missing Text stays null.
    /// </summary>
    public DataConfigPushInfo(XmlElement xe = null)
    {

        if (xe == null)
        {
            return;
        }
        if (xe.HasAttribute("ID"))
            ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        if (xe.HasAttribute("Time"))
            Time = XmlConvert.ToUInt32(xe.GetAttribute("Time"));
        if (xe.HasAttribute("Text"))
            Text = xe.GetAttribute("Text");

    }
}

public class DataConfigPush : DataConfigBase
{
    private static DataConfigPush m_Instance;
    private Dictionary<uint, DataConfigPushInfo> infoDic = new Dictionary<uint, DataConfigPushInfo>();

    /// <summary>
    /// Cleared on the first OnReadNode call, so later calls return at once.
    /// </summary>
    private bool m_Frist = true;
    public static DataConfigPush Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigPush>();
        }
        return m_Instance;
    }
    public override void OnReadNode(XmlDocument xmlDoc)
    {
        if (!m_Frist)
            return;
        m_Frist = false;
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("Push").ChildNodes;

        foreach (XmlElement xe1 in nodeList)
        {
            DataConfigPushInfo childNode = new DataConfigPushInfo(xe1);
            // Add throws ArgumentException on a repeated ID, including two rows that both omit ID
            // and so both get 0.
            infoDic.Add(childNode.ID, childNode);
        }
    }

    /// <summary>
    /// Returns null when the ID is unknown.
    /// </summary>
    public DataConfigPushInfo GetPushConfigInfo(uint id)
    {
        DataConfigPushInfo result = null;
        if (infoDic.TryGetValue(id, out result))
        {
            return result;
        }
        return null;
    }

    public int GetPushCount()
    {
        return infoDic.Count;
    }
    public override void Purge()
    {
        infoDic.Clear();
    }
}
