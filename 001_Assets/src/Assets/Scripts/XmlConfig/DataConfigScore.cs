/*
 * Reads a "Score" XML table into a list of entries, each mapping a zero-based rank to a score, and
 * finds entries by main and extra type. The singleton component is added to the scene object
 * "UserDataConfigInfo" on first access. OnReadNode refills the list, and Purge empties it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using zenvodor.app.scene;

public class DataConfigScoreInfo
{
    public CompetitionType MainType;
    public InstanceRuleType ExType;
    public Int32[] Rank;
    public Single[] Score;
    public DataConfigScoreInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        // Attributes are parsed as int and narrowed to byte before the enum cast, so "3" becomes
        // enum value 3.
        MainType = (CompetitionType)(byte)XmlConvert.ToInt32(xe.GetAttribute("MainType"));
        ExType = (InstanceRuleType)(byte)XmlConvert.ToInt32(xe.GetAttribute("ExType"));
        String strRank = xe.GetAttribute("Rank");//1,2,3
        // "1,2,3" gives three ranks. An empty attribute splits into one empty string, which
        // Int32.Parse rejects.
        String[] arrayRank = strRank.Split(',');
        Rank = new Int32[arrayRank.Length];
        for (int i = 0; i < arrayRank.Length; i++)
        {
            Rank[i] = Int32.Parse(arrayRank[i]);
        }

        String strScore = xe.GetAttribute("Score");
        String[] arrayScore= strScore.Split(',');
        Score = new Single[arrayScore.Length];
        for (int i = 0; i < arrayScore.Length; i++)
        {
            // Invariant culture makes "1.5" parse with a dot whatever the device locale.
            Score[i] = Single.Parse(arrayScore[i], System.Globalization.CultureInfo.InvariantCulture);
        }
    }
    /// <summary>
    /// 通过rank名次 来获取score分数
    /// </summary>
    /// <param name="vRank">名次0开始</param>
    /// <returns>分数</returns>
    public Single ScoreByRank(Int32 vRank)
    {
        Single score;
        // Any out-of-range rank, negative included, falls back to the last score. With Score
        // {10,5,2}, rank 7 returns 2.
        try
        {
            score = Score[vRank];
        }
        catch (Exception)
        {
            score = Score[Score.Length - 1];
        }
        return score;
    }
}
public class DataConfigScore : DataConfigBase
{
    private static DataConfigScore m_Instance;

    private List<DataConfigScoreInfo> m_ListInfo = new List<DataConfigScoreInfo>();
    public static DataConfigScore Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigScore>();
        }
        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        // Clearing first makes a reload replace the entries rather than append duplicates.
        m_ListInfo.Clear();
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("Score").ChildNodes;

        // The foreach casts every child to XmlElement, so a non-element child such as an XML
        // comment throws InvalidCastException.
        foreach (XmlElement xe1 in nodeList)
        {
            DataConfigScoreInfo childNode = new DataConfigScoreInfo(xe1);
            m_ListInfo.Add(childNode);
        }
    }
    public DataConfigScoreInfo GetDataConfigScoreInfo(CompetitionType vMainType, InstanceRuleType vSubType)
    {
        // Returns the first match in file order, or null when no entry matches.
        DataConfigScoreInfo info = m_ListInfo.Find(p => p.MainType == vMainType && p.ExType == vSubType );
        return info;
    }
    public override void Purge()
    {
        m_ListInfo.Clear();
    }
}
