/*
 * Loads race definitions from the "Race" element into a list kept in document order, turning
 * pipe-separated RGB triples into Unity colors and a numeric flag into a boolean. Lookups scan the
 * list: GetTargetRace finds the first race of a given type, optionally narrowed by MainType, and
 * GetAllRaceInfo collects every race of one MainType. Purge empties the list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class RaceDataInfo
{
    public UInt32 ID;                       //赛事ID
    public MainType MainType;               //主类别
    public string Name;                     //赛事名字
    public string Intro;                    //赛事简介
    public UInt32 RaceType;                 //赛事类别
    public UInt32 Background;               //背景图ID
    public Color[] Name_RGB;                //赛事名字颜色
    public Color[] Intro_RGB;               //赛事简介颜色
    public UInt32 Cup_Open;                 //奖杯界面是否显示
    public UInt32 TaskOpenID;               //对应活动界面ID
    public Boolean LockEver;                //赛事是否永久锁定
    public String[] Imfor;                  //赛事相关信息

    public RaceDataInfo(XmlElement xe)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        // Enum.Parse accepts a member name or a numeric string and throws when the text matches
        // neither.
        MainType = (MainType)Enum.Parse(typeof(MainType), xe.GetAttribute("MainType").ToString());
        Name = xe.GetAttribute("Name");
        Intro = xe.GetAttribute("Intro");
        RaceType = XmlConvert.ToUInt32(xe.GetAttribute("RaceType"));
        Background = XmlConvert.ToUInt32(xe.GetAttribute("Background"));
        Name_RGB = GetColorArray(OtherTool.SplitToUInt(xe.GetAttribute("Name_RGB"), '|'));
        Intro_RGB = GetColorArray(OtherTool.SplitToUInt(xe.GetAttribute("Name_RGB"), '|'));
        Cup_Open = XmlConvert.ToUInt32(xe.GetAttribute("Cup_Open"));
        TaskOpenID = XmlConvert.ToUInt32(xe.GetAttribute("TaskOpenID"));
        // Only the value 1 gives true; 0, 2 or any other number gives false.
        LockEver = XmlConvert.ToUInt32(xe.GetAttribute("LockEver")) == 1 ? true : false;
        Imfor = OtherTool.SplitToString(xe.GetAttribute("Imfor"), '|');
    }

    /// <summary>
    /// 将uint[] 转为Color[] （uint[]中的颜色值是按照 R|G|B|R|G|B 顺序排放）
    /// </summary>
    /// <param name="value">uint[]格式的颜色</param>
    /// <returns>返回 Color[]类型的颜色值</returns>
    private Color[] GetColorArray(uint[] value)
    {
        // Values come in groups of three, so a count like 4 or 5 is rejected here with a logged
        // error and a null result. A zero-length input passes and yields an empty array.
        if (value.Length % 3 != 0)
        {
            Debug.LogError("颜色的RGB值个数有误！");
            return null;
        }

        List<Color> list = new List<Color>();

        for (int i = 0; i < value.Length / 3; i++)
        {
            // Each channel is divided by 255 to fit Color's 0–1 range, so "255|0|0|0|128|255"
            // gives two colors, (1, 0, 0) and (0, 0.502, 1).
            Color clor = new Color((float)value[i * 3] / 255, (float)value[i * 3 + 1] / 255, (float)value[i * 3 + 2] / 255);
            list.Add(clor);
        }
        return list.ToArray();
    }
}

public class DataConfigRace : DataConfigBase
{
    private static DataConfigRace m_Instance;

    public List<RaceDataInfo> allRaceInfo = new List<RaceDataInfo>();

    public static DataConfigRace Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigRace>();
        }
        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("Race").ChildNodes;
        foreach (XmlElement xe1 in nodeList)
        {
            RaceDataInfo childNode = new RaceDataInfo(xe1);
            // Rows are appended without a key, so duplicates are all kept and searches see them in
            // document order.
            allRaceInfo.Add(childNode);
        }
    }

    /// <summary>
    /// 获取目标赛事的信息
    /// </summary>
    /// <param name="competitionType">赛事的类型 zenvodor.app.scene.CompetitionType</param>
    /// <returns>没有找到相应信息返回null</returns>
    public RaceDataInfo GetTargetRace(uint competitionType, MainType mainType = MainType.None)
    {
        // Returns the first race in document order whose RaceType matches. When mainType is not
        // None, races of another MainType are skipped and the search goes on.
        foreach (RaceDataInfo info in allRaceInfo)
        {
            if (info.RaceType == competitionType)
            {
                if (mainType != MainType.None && info.MainType != mainType)
                {
                    continue;
                }
                return info;
            }
        }
        return null;
    }


    /// <summary>
    /// Builds a new list on every call; it is empty when no race has that MainType.
    /// </summary>
    public List<RaceDataInfo> GetAllRaceInfo(MainType type)
    {
        List<RaceDataInfo> list = new List<RaceDataInfo>();

        foreach (var info in allRaceInfo)
        {
            if (info.MainType == type)
            {
                list.Add(info);
            }
        }

        return list;
    }

    public override void Purge()
    {
        allRaceInfo.Clear();
    }
}
