/*
 * Loads player-name fragments from the "PlayerDate" element, keyed by the FID attribute, and sorts
 * each non-empty fragment into one of six pools: surnames, connectors, and male and female given
 * names, each with an extra part. GetRandomName assembles a random name from these pools. The
 * other methods look up a row by ID or by sorted position, or pass player-name lookups to
 * FriendsDataManager. Only the first OnReadNode call loads data, and lookups by position need it
 * to have run, because m_InfoList is built there.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class PlayerConfigInfo
{
    public uint ID;                 // 类型ID
    public string FName;            // 姓名库 （姓）
    public string SignName;         // 姓名库 （连接姓与名）
    public string MMName;           // 姓名库 （男生名）
    public string MLName;           // 姓名库 （男生名_l）
    public string FMName;           // 姓名库 （女生名）
    public string FMLName;          // 姓名库 （女生名_l）
    public string Name;
    /// <summary>
    /// Every attribute is optional: a missing FID leaves ID at 0 and a missing name part stays
    /// null.
    /// </summary>
    public PlayerConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        if (xe.HasAttribute("FID"))
            ID = XmlConvert.ToUInt32(xe.GetAttribute("FID"));
        if (xe.HasAttribute("FName"))
            FName = xe.GetAttribute("FName");
        if (xe.HasAttribute("SignName"))
            SignName = xe.GetAttribute("SignName");
        if (xe.HasAttribute("MMName"))
            MMName = xe.GetAttribute("MMName");
        if (xe.HasAttribute("MLName"))
            MLName = xe.GetAttribute("MLName");
        if (xe.HasAttribute("FMName"))
            FMName = xe.GetAttribute("FMName");
        if (xe.HasAttribute("FMLName"))
            FMLName = xe.GetAttribute("FMLName");
    }
}

public class PlayerConfigInfoSort : IComparer<PlayerConfigInfo>
{
    public int Compare(PlayerConfigInfo x, PlayerConfigInfo y)
    {
        // Same wrap-and-cast ordering as an ascending sort by ID, so 3 versus 5 gives -2.
        return (int)(x.ID - y.ID);
    }
}

public class DataConfigPlayer : DataConfigBase
{
    private static DataConfigPlayer m_Instance;
    private Dictionary<uint, PlayerConfigInfo> infoDic = new Dictionary<uint, PlayerConfigInfo>();
    public List<PlayerConfigInfo> m_InfoList;

    public List<string> m_FNameList = new List<string>();
    public List<string> m_SignNameList = new List<string>();
    public List<string> m_MMNameList = new List<string>();
    public List<string> m_MLNameList = new List<string>();
    public List<string> m_FMNameList = new List<string>();
    public List<string> m_FMLNameList = new List<string>();

    private bool m_Frist = true;
    public static DataConfigPlayer Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigPlayer>();
        }
        return m_Instance;
    }
    public override void OnReadNode(XmlDocument xmlDoc)
    {
        if (!m_Frist)
            return;
        m_Frist = false;
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("PlayerDate").ChildNodes;
        foreach (XmlElement xe1 in nodeList)
        {
            PlayerConfigInfo childNode = new PlayerConfigInfo(xe1);
            // Add throws ArgumentException on a repeated FID, including two rows that both omit
            // it.
            infoDic.Add(childNode.ID, childNode);
            // A part is pooled only if it is non-empty and not the literal "0", so a row can fill
            // some pools and skip others.
            if (!string.IsNullOrEmpty(childNode.FName) && childNode.FName != "0")
            {
                m_FNameList.Add(childNode.FName);
            }
            if (!string.IsNullOrEmpty(childNode.SignName) && childNode.SignName != "0")
            {
                m_SignNameList.Add(childNode.SignName);
            }
            if (!string.IsNullOrEmpty(childNode.MMName) && childNode.MMName != "0")
            {
                m_MMNameList.Add(childNode.MMName);
            }
            if (!string.IsNullOrEmpty(childNode.MLName) && childNode.MLName != "0")
            {
                m_MLNameList.Add(childNode.MLName);
            }
            if (!string.IsNullOrEmpty(childNode.FMName) && childNode.FMName != "0")
            {
                m_FMNameList.Add(childNode.FMName);
            }
            if (!string.IsNullOrEmpty(childNode.FMLName) && childNode.FMLName != "0")
            {
                m_FMLNameList.Add(childNode.FMLName);
            }

        }
        // The sorted copy backs GetConfigInfo, where index 0 is the lowest ID.
        m_InfoList = new List<PlayerConfigInfo>(infoDic.Values);
        m_InfoList.Sort(new PlayerConfigInfoSort());
    }

    public PlayerConfigInfo GetPlayerConfigInfo(uint ID)
    {
        PlayerConfigInfo result = null;
        if (infoDic.TryGetValue(ID, out result))
        {
            return result;
        }
        return null;
    }

    /// <summary>
    /// Falls back to "YW-" followed by the id when no row has it, so id 12 gives "YW-12".
    /// </summary>
    public string GetDataConfigName(uint id)
    {

        PlayerConfigInfo info = GetPlayerConfigInfo(id);

        if (info != null)
        {
            return info.Name;
        }

        return "YW-" + id;
    }


    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so Range(0, 10) yields 0–9 and each
    /// "&gt;= 5" test passes half the time. The surname is always present. The male branch is taken
    /// on 5–9 and the female branch otherwise. Coin draws of 3, 2 and 6 give surname + female name
    /// + female extra part. Every pool drawn from must be non-empty, since index 0 into an empty
    /// list throws.
    /// </summary>
    public string GetRandomName
    {
        get
        {
            string name = string.Empty;
            int random = 0;

            name = m_FNameList[UnityEngine.Random.Range(0, m_FNameList.Count)];

            random = UnityEngine.Random.Range(0, 10);
            if (random >= 5)
            {
                name += m_SignNameList[UnityEngine.Random.Range(0, m_SignNameList.Count)];
            }

            random = UnityEngine.Random.Range(0, 10);
            if (random >= 5)
            {
                name += m_MMNameList[UnityEngine.Random.Range(0, m_MMNameList.Count)];

                random = UnityEngine.Random.Range(0, 10);
                if (random >= 5)
                {
                    name += m_MLNameList[UnityEngine.Random.Range(0, m_MLNameList.Count)];
                }
            }
            else
            {
                name += m_FMNameList[UnityEngine.Random.Range(0, m_FMNameList.Count)];

                random = UnityEngine.Random.Range(0, 10);
                if (random >= 5)
                {
                    name += m_FMLNameList[UnityEngine.Random.Range(0, m_FMLNameList.Count)];
                }
            }

            return name;
        }
    }

    public string GetPlayerName(uint id)
    {
        return FriendsDataManager.Instance.GetPlayerName(id);
    }

    /// <summary>
    /// A null or empty vName falls back to the lookup by id; otherwise vName is returned unchanged.
    /// </summary>
    public string GetPlayerName(string vName, uint id)
    {
        if (string.IsNullOrEmpty(vName))
        {
            return FriendsDataManager.Instance.GetPlayerName(id);
        }
        return vName;
    }
    public PlayerConfigInfo GetConfigInfo(int index)
    {
        // Out-of-range indexes, negative or past the end, give null instead of throwing.
        if (index >= m_InfoList.Count || index < 0)
        {
            return null;
        }
        return m_InfoList[index];
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
