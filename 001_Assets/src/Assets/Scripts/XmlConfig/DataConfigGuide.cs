/*
 * Builds guide steps straight from the attributes under the Guide root, keyed by ID. Each step
 * names a screen, a button and texts, plus the ID of the step that follows.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigGuide : DataConfigBase
{
    private static DataConfigGuide m_Instance;
    public static DataConfigGuide Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigGuide>();
        }

        return m_Instance;
    }

    private Dictionary<uint, GuideInfo> infoDic = new Dictionary<uint, GuideInfo>();

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("Guide").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            GuideInfo info = new GuideInfo();
            // GetAttribute returns an empty string for a missing attribute, and
            // XmlConvert.ToUInt32 throws a FormatException on it. Both ID and NextID must
            // therefore be present as numbers.
            info.id = XmlConvert.ToUInt32(xmlNode.GetAttribute("ID"));
            info.screenId = xmlNode.GetAttribute("ScreenID");
            info.btnName = xmlNode.GetAttribute("BtnName");
            info.txt = xmlNode.GetAttribute("Txt");
            info.btnTxt = xmlNode.GetAttribute("BtnTxt");
            // Only the exact text "1" sets isForce; "true" or a missing attribute gives false.
            info.isForce = xmlNode.GetAttribute("IsForce") == "1";
            info.nextId = XmlConvert.ToUInt32(xmlNode.GetAttribute("NextID"));
            infoDic[info.id] = info;
        }
    }

    public GuideInfo GetGuideInfo(uint vID)
    {
        GuideInfo info;
        // For an unknown vID, info is left at its default.
        infoDic.TryGetValue(vID, out info);
        return info;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
