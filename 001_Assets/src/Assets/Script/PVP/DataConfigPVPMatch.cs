/*
 * Loads PVP match rows from a "PVPMatch" XML document into a flat list and maps a match type plus
 * car level to a scene ID by scanning that list.
 */
using System.Xml;
using System.Collections.Generic;
using UnityEngine;


public class PVPMatchInfo
{
    public uint Type;
    public uint Car_Level;
    public uint Scene;

    public PVPMatchInfo(XmlElement xe)
    {
        if (xe == null)
            return;
        // Type, Car_Level and Scene must all be present and numeric, otherwise XmlConvert.ToUInt32
        // throws.
        Type = XmlConvert.ToUInt32(xe.GetAttribute("Type"));
        Car_Level = XmlConvert.ToUInt32(xe.GetAttribute("Car_Level"));
        Scene = XmlConvert.ToUInt32(xe.GetAttribute("Scene"));
    }
}
public class DataConfigPVPMatch : DataConfigBase
{
    private static DataConfigPVPMatch m_Instance;
    public List<PVPMatchInfo> allPVPMatchInfo = new List<PVPMatchInfo>();
    
    public static DataConfigPVPMatch Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigPVPMatch>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("PVPMatch").ChildNodes;

        foreach (XmlElement xmlNode in itemList)
        {
            PVPMatchInfo cfgItem = new PVPMatchInfo(xmlNode);
            allPVPMatchInfo.Add(cfgItem);
        }
    }

    public uint GetTargetPVPSceneID(uint type,uint carLevel)
    {
        // Scans in file order, so if several rows share a type and car level, the first one wins.
        foreach(PVPMatchInfo info in allPVPMatchInfo)
        {
            if(info.Type  == type && info.Car_Level == carLevel)
            {
                return info.Scene;
            }
        }

        // 0 signals no match, so a row whose Scene is 0 cannot be told apart from a missing row.
        return 0;
    }

    public override void Purge()
    {
        allPVPMatchInfo.Clear();
    }
}
