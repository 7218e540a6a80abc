/*
 * Loads model configuration rows from a Model XML node and indexes them several ways: by ID, by a
 * derived main ID, as ID-sorted lists, and as one representative row per main ID. ModelConfigInfo
 * parses one element and treats every attribute as optional. It packages its level-up and
 * activation costs as RewardElemInfo values. DataConfigModel is a singleton component attached
 * lazily. It builds all its collections in a single OnReadNode pass that runs only once per
 * instance, and its index and ID lookups only return rows after that pass.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using zenvodor.app.item;


public class ModelConfigInfo
{


    public uint ID;
    public uint MainID;
    public uint MainType;
    public uint SubType;
    public uint Level;
    public string Name;
    public string Intro;
    public string Intro2;
    public string Icon;
    public string Prefab;

    public uint skill_Type;
    public float skill_Value;

    public uint ShopID;

    public uint LevelupType;
    public uint LevelupID;
    public uint LevelupValue;

    public uint ActiveType;
    public uint ActiveID;
    public uint ActiveValue;

    

    public uint NextModelID;
    public uint UnlockModelID;
    public uint UnlockCopyID;
    public uint UnlockCopyIDStar;

    public RewardElemInfo upInfo = new RewardElemInfo();
    public RewardElemInfo activeInfo = new RewardElemInfo();

    /// <summary>
    /// Any attribute absent from the element leaves its field at zero or null. With no element at
    /// all, upInfo and activeInfo also stay as freshly constructed.
    /// </summary>
    public ModelConfigInfo(XmlElement xe = null)
    {


        if (xe == null)
            return;

        if (xe.HasAttribute("Id"))
        {
            ID = XmlConvert.ToUInt32(xe.GetAttribute("Id"));
        }

        // A six-digit ID carries its main ID in its first four digits: 123405 gives MainID 1234,
        // while 1234 or 12345 keep MainID equal to ID. A missing Id leaves both ID and MainID at
        // 0.
        string id = ID.ToString();
        if (id.Length == 6)
        {
            MainID = uint.Parse(ID.ToString().Substring(0, 4));
        }
        else
        {
            MainID = ID;
        }

        if (xe.HasAttribute("Level"))
        {
            Level = XmlConvert.ToUInt32(xe.GetAttribute("Level"));
        }
        if (xe.HasAttribute("Name"))
        {
            Name = xe.GetAttribute("Name");
        }
        if (xe.HasAttribute("MainType"))
        {
            this.MainType = XmlConvert.ToUInt32(xe.GetAttribute("MainType"));
        }
        if (xe.HasAttribute("SubType"))
        {
            SubType = XmlConvert.ToUInt32(xe.GetAttribute("SubType"));
        }

        if (xe.HasAttribute("skill_Type"))
        {
            skill_Type = XmlConvert.ToUInt32(xe.GetAttribute("skill_Type"));
        }
        if (xe.HasAttribute("skill_Value"))
        {
            skill_Value = float.Parse(xe.GetAttribute("skill_Value"), System.Globalization.CultureInfo.InvariantCulture);
        }


        if (xe.HasAttribute("Icon"))
        {
            Icon = xe.GetAttribute("Icon");
        }
        if (xe.HasAttribute("Prefab"))
        {
            Prefab = xe.GetAttribute("Prefab");
        }
        if (xe.HasAttribute("LevelupType"))
        {
            LevelupType = XmlConvert.ToUInt32(xe.GetAttribute("LevelupType"));
        }
        if (xe.HasAttribute("LevelupID"))
        {
            LevelupID = XmlConvert.ToUInt32(xe.GetAttribute("LevelupID"));
        }
        if (xe.HasAttribute("LevelupValue"))
        {
            LevelupValue = XmlConvert.ToUInt32(xe.GetAttribute("LevelupValue"));
        }
        if (xe.HasAttribute("ActiveType"))
        {
            ActiveType = XmlConvert.ToUInt32(xe.GetAttribute("ActiveType"));
        }
        if (xe.HasAttribute("ActiveID"))
        {
            ActiveID = XmlConvert.ToUInt32(xe.GetAttribute("ActiveID"));
        }
        if (xe.HasAttribute("ActiveValue"))
        {
            ActiveValue = XmlConvert.ToUInt32(xe.GetAttribute("ActiveValue"));
        }

        if (xe.HasAttribute("NextModelID"))
        {
            NextModelID = XmlConvert.ToUInt32(xe.GetAttribute("NextModelID"));
        }
        if (xe.HasAttribute("UnlockModelID"))
        {
            UnlockModelID = XmlConvert.ToUInt32(xe.GetAttribute("UnlockModelID"));
        }
        // The XML names UnlockInsID, UnlockStar and Intro_2 map onto differently named fields.
        if (xe.HasAttribute("UnlockInsID"))
        {
            UnlockCopyID = XmlConvert.ToUInt32(xe.GetAttribute("UnlockInsID"));
        }
        if (xe.HasAttribute("UnlockStar"))
        {

            UnlockCopyIDStar =  XmlConvert.ToUInt32(xe.GetAttribute("UnlockStar"));
        }
        if (xe.HasAttribute("ShopID"))
        {

            ShopID = XmlConvert.ToUInt32(xe.GetAttribute("ShopID"));
        }
        if (xe.HasAttribute("Intro"))
        {
            Intro = xe.GetAttribute("Intro");
        }
        if (xe.HasAttribute("Intro_2"))
        {
            Intro2 = xe.GetAttribute("Intro_2");
        }

        // Runs after all attributes are read, so both reward pairs use the parsed level-up and
        // activation values. The stored numeric type is converted through
        // AwardHandle.GetRewardType.
        upInfo.type = AwardHandle.GetRewardType((ConfigRewardType)LevelupType);
        upInfo.id = LevelupID;
        upInfo.value = LevelupValue;

        activeInfo.type = AwardHandle.GetRewardType((ConfigRewardType)ActiveType);
        activeInfo.id = ActiveID;
        activeInfo.value = ActiveValue;
    }
}

public class DataConfigModel : DataConfigBase
{
    private static DataConfigModel m_Instance;
    private Dictionary<uint, ModelConfigInfo> infoDic = new Dictionary<uint, ModelConfigInfo>();
    private Dictionary<uint, ModelConfigInfo> info2Dic = new Dictionary<uint, ModelConfigInfo>();
    public List<ModelConfigInfo> m_InfoList;
    public List<ModelConfigInfo> m_AvailableList = new List<ModelConfigInfo>();
    public List<ModelConfigInfo> m_typeList = new List<ModelConfigInfo>();
    /// <summary>
    /// Set to false by the first OnReadNode, which makes any later call a no-op.
    /// </summary>
    private bool m_Frist = true;

    public static DataConfigModel Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigModel>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        if (m_Frist == false)
            return;

        m_Frist = false;

        XmlNodeList itemList = xmlDoc.SelectSingleNode("Model").ChildNodes;

        foreach (XmlElement xmlNode in itemList)
        {


            ModelConfigInfo info = new ModelConfigInfo(xmlNode);
            
            // Add throws on a repeated Id, so every Id in the node must be unique. This also keeps
            // the ID sort free of ties.
            infoDic.Add(info.ID, info);

            // Rows with ID 0 stay reachable by ID and in m_InfoList, but they are left out of
            // m_AvailableList and m_typeList.
            if (info.ID != 0)
            {
                m_AvailableList.Add(info);
            }

            ModelConfigInfo temp;
            // Only the first row seen for each MainID, in document order, is kept in info2Dic. It
            // also goes into m_typeList when its ID is nonzero, and later levels of the same main
            // ID are skipped.
            if (!info2Dic.TryGetValue(info.MainID, out temp))
            {
                info2Dic[info.MainID] = info;
                if (info.ID != 0)
                {
                    m_typeList.Add(info);
                }
            }

            
        }

        // m_InfoList stays null until this line runs, so GetModelConfig needs OnReadNode to have
        // run first.
        m_InfoList = new List<ModelConfigInfo>(infoDic.Values);
        m_InfoList.Sort(new ModelConfigInfoSort());
        m_AvailableList.Sort(new ModelConfigInfoSort());
    }

    public ModelConfigInfo GetModelConfigInfo(uint ID)
    {
        ModelConfigInfo result;
        if (infoDic.TryGetValue(ID, out result))
            return result;
        else return null;
    }

    public ModelConfigInfo GetModelConfig(int index)
    {
        if (index >= m_InfoList.Count || index < 0)
            return null;
        return m_InfoList[index];
    }

    /// <summary>
    /// Clears only the ID dictionary; the lists and info2Dic keep their rows.
    /// </summary>
    public override void Purge()
    {
        infoDic.Clear();
    }
}
public class ModelConfigInfoSort : IComparer<ModelConfigInfo>
{
    public int Compare(ModelConfigInfo x, ModelConfigInfo y)
    {
        // Unsigned subtraction wraps and the cast restores the sign: 5 - 7 wraps to 4294967294,
        // which becomes -2. The sign is right as long as two IDs differ by less than 2^31.
        return (int)(x.ID - y.ID);
    }
}
