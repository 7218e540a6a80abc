/*
 * Loads level definitions from an XML document whose root element is Instance, turning each child
 * element into a LevelDataInfo kept in document order. LevelDataInfo parses every attribute in its
 * constructor, expanding comma- or pipe-separated text into arrays and an Accounts list, so most
 * attributes must be present and well formed or construction throws. DataConfigLevel is attached
 * to a scene object by Singleton, filled by OnReadNode, emptied by Purge and queried by ID,
 * chapter or competition type.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using zenvodor.app.scene;
using UnityEngine;

public class LevelDataInfo
{
    public UInt32       ID;
    public CompetitionType MainType;
    public UInt32       ExType;
    public UInt32       SubType;
    public string       Name;
    public string       Intro;
    public string       RuleIntro;
    public string[]     StarsRule;
    public UInt32[]     StarsContent;
    public UInt32[]     StarsContent_Value;
    public string       MapPrefab;
    public UInt32       Unlock_Stars;
    public UInt32       Unlock_CarsID;
    public UInt32       Reward_Type;
    public UInt32[]     RewardResource_Type;
    public UInt32[]     RewardResource_Value;
    public UInt32       RewardParam_Type;
    public UInt32       RewardParam_Value;
    public UInt32[]     EntryFee_Type;
    public UInt32[]     EntryFee_Value;
    public UInt32[]     EntryFee_Type2;
    public UInt32[]     EntryFee_Value2;
    public UInt32[]     MatchParam_Type;
    public UInt32[]     MatchParam_Value;
    public UInt32       NPC_Count;
    public float        NPC_Acceleration;
    public float        NPC_AccelerationDecay;
    public float        NPC_N2OAccelerationUp;
    public float        NPC_N2OMaxSpeedUp;
    public float        NPC_Hp;
    public float        NPC_N2O;
    public float        NPC_Decay;
    public UInt32[]     NPC_Model;
    public UInt32       NPC_React;
    public UInt32       NPC_DriveTec;
    public UInt32       NPC_DriftTec;
    public UInt32       NextID;
    public UInt32       Require_Type;
    public bool         _PathDirector;
    public float        PathDirectorFix;
    public float        Require_Value;
    public Vector3      position;
    public UInt32[]     Reward_Intro;
    public string[]     Unlock_Intro;
    public float[]      NPC_AI;
    public int          AI_Mode;
    public float[]      AI_Mode_Value;
    public UInt32       ExRW_Type;
    public UInt32       ExRW_ID;
    public UInt32       ExRW_Value;

    public List<Accounts> m_AccoutList;

    public class Accounts
    {
        public string m_Description;
        public int m_Max;
        public int _DirectRatio;
        public int m_Type;

        /// <summary>
        /// All three numeric arguments go through int.Parse, so a non-integer field throws
        /// FormatException and aborts the whole LevelDataInfo construction.
        /// </summary>
        public Accounts(string vDescription, string vMax, string vDirectRatio,string vType)
        {
            m_Description = vDescription;
            m_Max = int.Parse(vMax);
            _DirectRatio = int.Parse(vDirectRatio);
            m_Type = int.Parse(vType);
        }
        /// <summary>
        /// Only the exact value 1 reads as true; 0, 2 or any other number reads as false.
        /// </summary>
        public bool m_DirectRatio
        {
            get { return _DirectRatio == 1; }            
        }
    }

    public LevelDataInfo(XmlElement xe)
    {
        m_AccoutList = new List<Accounts>();

        // A null element yields an object whose scalar fields keep their defaults (ID 0) and whose
        // arrays stay null; only the empty account list is set.
        if (xe == null)
        {
            return;
        }
        
        // GetAttribute returns an empty string for a missing attribute, and XmlConvert.ToUInt32
        // throws on empty or non-numeric text, so ID and the other numeric attributes without a
        // HasAttribute guard are required.
        ID                  = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        // Enum.Parse accepts a member name or its numeric value and throws if the text matches
        // neither.
        MainType            = (CompetitionType)Enum.Parse(typeof(CompetitionType), xe.GetAttribute("MainType"));
        ExType              = XmlConvert.ToUInt32(xe.GetAttribute("ExType"));
        SubType             = XmlConvert.ToUInt32(xe.GetAttribute("SubType"));
        Name                = xe.GetAttribute("Name");
        Intro               = xe.GetAttribute("Intro");
        RuleIntro           = xe.GetAttribute("RuleIntro");
        StarsRule           = GetTargetStringData(xe.GetAttribute("StarsRule"), '|');
        StarsContent        = OtherTool.SplitToUInt(xe.GetAttribute("StarsContent"),',');
        StarsContent_Value  = OtherTool.SplitToUInt(xe.GetAttribute("StarsContent_Value"),',');

        MapPrefab           = xe.GetAttribute("MapPrefab");
        Unlock_Stars        = XmlConvert.ToUInt32(xe.GetAttribute("Unlock_Stars"));
        Unlock_CarsID       = XmlConvert.ToUInt32(xe.GetAttribute("Unlock_CarsID"));
        Reward_Type         = XmlConvert.ToUInt32(xe.GetAttribute("Reward_Type"));
        RewardResource_Type = GetTargetIntData(xe.GetAttribute("RewardResource_Type"));
        RewardResource_Value= GetTargetIntData(xe.GetAttribute("RewardResource_Value"));
        RewardParam_Type    = XmlConvert.ToUInt32(xe.GetAttribute("RewardParam_Type"));
        RewardParam_Value   = XmlConvert.ToUInt32(xe.GetAttribute("RewardParam_Value"));
        EntryFee_Type       = GetTargetIntData(xe.GetAttribute("EntryFee_Type"));
        EntryFee_Value      = GetTargetIntData(xe.GetAttribute("EntryFee_Value"));
        EntryFee_Type2      = GetTargetIntData(xe.GetAttribute("EntryFee_Type2"));
        EntryFee_Value2      = GetTargetIntData(xe.GetAttribute("EntryFee_Value2"));
        MatchParam_Type     = GetTargetIntData(xe.GetAttribute("MatchParam_Type"));
        MatchParam_Value    = GetTargetIntData(xe.GetAttribute("MatchParam_Value"));
        NPC_Count           = XmlConvert.ToUInt32(xe.GetAttribute("NPC_Count"));
        NPC_Acceleration    = (float)XmlConvert.ToDouble(xe.GetAttribute("NPC_Acceleration"));
        NPC_AccelerationDecay = (float)XmlConvert.ToDouble(xe.GetAttribute("NPC_AccelerationDecay"));
        NPC_N2OAccelerationUp = (float)XmlConvert.ToDouble(xe.GetAttribute("NPC_N2OAccelerationUp"));
        NPC_N2OMaxSpeedUp   = (float)XmlConvert.ToDouble(xe.GetAttribute("NPC_N2OMaxSpeedUp"));
        NPC_Hp              = (float)XmlConvert.ToDouble(xe.GetAttribute("NPC_Hp"));
        NPC_N2O             = (float)XmlConvert.ToDouble(xe.GetAttribute("NPC_N2O"));
        NPC_Decay           = (float)XmlConvert.ToDouble(xe.GetAttribute("NPC_Decay"));
        NPC_Model           = GetTargetIntData(xe.GetAttribute("NPC_Model"));
        NPC_React           = XmlConvert.ToUInt32(xe.GetAttribute("NPC_React"));
        NPC_DriveTec        = XmlConvert.ToUInt32(xe.GetAttribute("NPC_DriveTec"));
        NPC_DriftTec        = XmlConvert.ToUInt32(xe.GetAttribute("NPC_DriftTec"));
        NextID              = XmlConvert.ToUInt32(xe.GetAttribute("NextID"));
        Require_Type        = XmlConvert.ToUInt32(xe.GetAttribute("Require_Type"));
        Require_Value       = (float)XmlConvert.ToDouble(xe.GetAttribute("Require_Value"));

        // PathDirector must hold at least two comma-separated numbers: a first value above 0.5
        // turns the flag on and the second is the fix value, so "1,0.25" gives true and 0.25. With
        // fewer than two values the second index fails.
        _PathDirector       = OtherTool.SplitToFloat(xe.GetAttribute("PathDirector"),',')[0] > 0.5f;
        PathDirectorFix     = OtherTool.SplitToFloat(xe.GetAttribute("PathDirector"),',')[1];
        Unlock_Intro        = GetTargetStringData(xe.GetAttribute("Unlock_Intro"), '|');
        // Accounts is a comma-separated list of records, each with four '|'-separated fields:
        // description, max, direct-ratio flag and type. "Win|3|1|2" gives Max 3, m_DirectRatio
        // true and Type 2; empty pieces such as a trailing comma are skipped, and records with
        // another field count are dropped without error.
        string[] temp = xe.GetAttribute("Accounts").Split(new char[] { ',' });
        foreach (string item in temp)
        {
            if(string.IsNullOrEmpty(item))
            {
                continue;
            }


            string[] temp2 = item.Split(new char[] { '|' });
            if(temp != null && temp2.Length == 4)
            {
                m_AccoutList.Add(new Accounts(temp2[0], temp2[1], temp2[2], temp2[3]));
            }
        }
        position            = OtherTool.SplitToVector3(xe.GetAttribute("Position"), ',');
        Reward_Intro        = OtherTool.SplitToUInt(xe.GetAttribute("Reward_Intro"),'|');
        NPC_AI              = OtherTool.SplitToFloat(xe.GetAttribute("NPC_AI"), ',');
        AI_Mode             = XmlConvert.ToInt32(xe.GetAttribute("AI_Mode"));
        AI_Mode_Value       = OtherTool.SplitToFloat(xe.GetAttribute("AI_Mode_Value"), ',');
        // The three ExRW attributes are optional: each is parsed only when present, and otherwise
        // its field stays 0.
        if (xe.HasAttribute("ExRW_Type"))
        {
            ExRW_Type       = XmlConvert.ToUInt32(xe.GetAttribute("ExRW_Type"));
        }
        if (xe.HasAttribute("ExRW_ID"))
        {
            ExRW_ID         = XmlConvert.ToUInt32(xe.GetAttribute("ExRW_ID"));
        }
        if (xe.HasAttribute("ExRW_Value"))
        {
            ExRW_Value      = XmlConvert.ToUInt32(xe.GetAttribute("ExRW_Value"));
        }
    }
    public bool PathDirector
    {
        get 
        {
            // When the debug auto-drive switch is on, every level reports path direction as
            // enabled, whatever its configured value.
            DebugTimeScale backurl = DebugTimeScale.Singleton();
            if (backurl != null && backurl.m_AutoDrive)
            {
                return true;
            }

            return _PathDirector; 
        }
    }
    /// <summary>
    /// ExType 0 to 3 each pick their own label, and any value above 3 falls back to the label used
    /// for 3.
    /// </summary>
    public string WantedLevelByExtype//通过赛事等级获取悬赏等级图片
    {
        get
        {
            string str;
            switch (ExType)
            {
                case 0:
                    str = "C级通缉令";
                    break;
                case 1:
                    str = "B级通缉令";
                    break;
                case 2:
                    str = "A级通缉令";
                    break;
                case 3:
                    str = "S级通缉令";
                    break;
                default:
                    str = "S级通缉令";
                    break;
            }

            return str;
        }
    }
    /// <summary>
    /// Converts every comma-separated piece with Convert.ToUInt32, so "1,20,3" becomes [1, 20, 3].
    /// An empty attribute splits to [""] and throws FormatException; a negative or oversized number
    /// throws OverflowException.
    /// </summary>
    private UInt32[] GetTargetIntData(string temp)
    {
        List<UInt32> vDic = new List<UInt32>();
        string[] tempData = temp.Split(',');
        for (int i = 0; i < tempData.Length; i++)
            vDic.Add(Convert.ToUInt32(tempData[i]));
        return vDic.ToArray();
    }

    private string[] GetTargetStringData(string temp, char pp)
    {
        return temp.Split(pp);
    }
}

public class DataConfigLevel : DataConfigBase
{
    static DataConfigLevel m_Instance;
    /// <summary>
    /// Holds parsed levels in document order; it is a list, so each lookup scans it from the start.
    /// </summary>
    public List<LevelDataInfo> infoDic = new List<LevelDataInfo>();
    public DataConfigLevel()
    { }

    /// <summary>
    /// The first call finds the scene object named UserDataConfigInfo and adds this component to
    /// it. GameObject.Find returns null when no active object has that name, so that object must
    /// exist before the first call; later calls return the cached component.
    /// </summary>
    public static DataConfigLevel Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigLevel>();
        }

        return m_Instance;
    }

    /// <summary>
    /// A document without a top-level Instance element leaves root null. The foreach casts each
    /// child to XmlElement, so a comment or text node among them throws InvalidCastException.
    /// Entries are appended, so a second load without Purge duplicates every level.
    /// </summary>
    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNode root     = xmlDoc.SelectSingleNode("Instance");
        XmlNodeList list = root.ChildNodes;

        foreach (XmlElement node in list)
        {
            LevelDataInfo info = new LevelDataInfo(node);
            infoDic.Add(info);
        }
    }

    /// <summary>
    /// Returns the first level with a matching ID, or null when none matches; with duplicate IDs
    /// the earliest entry wins.
    /// </summary>
    public LevelDataInfo GetLevelInfoByID(UInt32 ID)
    {
        foreach (LevelDataInfo item in infoDic)
        {
            if (item.ID == ID)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Only Campaign levels count as chapter members, matched on SubType; other competition types
    /// with the same SubType are excluded.
    /// </summary>
    public List<LevelDataInfo> GetLevelInfoByChapterID(UInt32 chapterID)
    {
        List<LevelDataInfo> list = new List<LevelDataInfo>();
        foreach (LevelDataInfo item in infoDic)
        {
            if (item.MainType == CompetitionType.Campaign && item.SubType == chapterID)
            {
                list.Add(item);
            }
        }
        return list;
    }
    /// <summary>
    /// Asking for Campaign also returns Practice levels. An exType of 0 turns the ExType filter
    /// off, so levels with ExType 0 can't be selected on their own.
    /// </summary>
    public List<LevelDataInfo> GetTargetRaceInfo(CompetitionType MainType, UInt32 exType = 0)
    {
        List<LevelDataInfo> list = new List<LevelDataInfo>();

        foreach (LevelDataInfo item in infoDic)
        {
            if (item.MainType == MainType || (MainType == CompetitionType.Campaign && item.MainType == CompetitionType.Practice))
            {
                if (exType != 0 && item.ExType != exType)
                {
                    continue;
                }
                list.Add(item);
            }
        }

        // Challenge results are bubble-sorted by ExType in ascending order. A swap happens only
        // when the left value is strictly greater, so levels with equal ExType keep their XML
        // order: ExTypes 2, 0, 2, 1 come out as 0, 1, 2, 2.
        if (MainType == CompetitionType.Challenge)
        {
            int i = 0, j = 0;
            LevelDataInfo temp;
            for (i = 0; i < list.Count - 1; i++)
            {
                for (j = 0; j < list.Count - 1 - i; j++)
                {
                    if (list[j].ExType > list[j + 1].ExType)
                    {
                        temp = list[j];
                        list[j] = list[j + 1];
                        list[j + 1] = temp;
                    }
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Clears the parsed levels so the next OnReadNode starts from an empty list; the component and
    /// its Singleton reference stay in place.
    /// </summary>
    public override void Purge()
    {
        infoDic.Clear();
    }
}
