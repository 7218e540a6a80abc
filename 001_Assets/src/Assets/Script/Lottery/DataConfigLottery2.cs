/*
 * Loads lottery reward rows from a "Tiger" XML document, where one row lists several lottery IDs
 * together with parallel comma-separated arrays of reward type, reward ID and reward value, plus a
 * second "extra" set of the same arrays. OnReadNode expands each row into one LotteryConfigInfo2
 * per lottery ID. For each index it loads that index of every array into the scalar reward fields,
 * builds reward objects with CreateRewardInfo and snapshots the result with Copy. The snapshots
 * are looked up by lottery ID, while the original row objects are kept in file order for
 * index-based display.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using zenvodor.app.item;


public class LotteryConfigInfo2
{


    public uint ID;
    public uint[] LotID;
    public string Icon;
    public uint[] TypeArr;
    public uint[] IDArr;
    public uint[] ValueArr;
    /// <summary>
    /// These scalar fields are not set by the constructor; OnReadNode fills them from one index of
    /// TypeArr, IDArr and ValueArr, and CreateRewardInfo reads them.
    /// </summary>
    public uint rewardType;
    public uint rewardID;
    public uint rewardValue;

    public uint[] Ex_TypeArr;
    public uint[] Ex_IDArr;
    public uint[] Ex_ValueArr;
    public uint[] EX_newIDArr;
    public uint Ex_rewardType;
    public uint Ex_rewardID;
    public uint Ex_rewardValue;
    public uint Ex_ID;

    public RewardElemInfo reward = new RewardElemInfo();
    public RewardElemInfo Ex_reward = new RewardElemInfo();

    /// <summary>
    /// Every attribute is optional, so a missing one leaves its array null or its number zero. List
    /// attributes are split on commas, so "3,5,7" becomes {3, 5, 7}.
    /// </summary>
    public LotteryConfigInfo2(XmlElement xe = null)
    {


        if (xe == null)
            return;

        if (xe.HasAttribute("ID"))
        {
            ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        }


        string theStrParam;
        if (xe.HasAttribute("LotID"))
        {
            theStrParam = xe.GetAttribute("LotID");
            LotID = CommonFunction.Split<uint>(theStrParam, ',').ToArray();
        }

        if (xe.HasAttribute("Icon"))
        {
            Icon = xe.GetAttribute("Icon");
        }

        if (xe.HasAttribute("Item_Type"))
        {
            theStrParam = xe.GetAttribute("Item_Type");
            TypeArr = CommonFunction.Split<uint>(theStrParam, ',').ToArray();
        }

        if (xe.HasAttribute("Item_ID"))
        {
            theStrParam = xe.GetAttribute("Item_ID");
            IDArr = CommonFunction.Split<uint>(theStrParam, ',').ToArray();
        }

        if (xe.HasAttribute("Item_Value"))
        {
            theStrParam = xe.GetAttribute("Item_Value");
            ValueArr = CommonFunction.Split<uint>(theStrParam, ',').ToArray();
        }

        if (xe.HasAttribute("EX_Item_Type"))
        {
            theStrParam = xe.GetAttribute("EX_Item_Type");
            Ex_TypeArr = CommonFunction.Split<uint>(theStrParam, ',').ToArray();
        }

        if (xe.HasAttribute("EX_Item_ID"))
        {
            theStrParam = xe.GetAttribute("EX_Item_ID");
            Ex_IDArr = CommonFunction.Split<uint>(theStrParam, ',').ToArray();
        }

        if (xe.HasAttribute("EX_Item_Value"))
        {
            theStrParam = xe.GetAttribute("EX_Item_Value");
            Ex_ValueArr = CommonFunction.Split<uint>(theStrParam, ',').ToArray();
        }

        if (xe.HasAttribute("EX_ID"))
        {
            theStrParam = xe.GetAttribute("EX_ID");
            EX_newIDArr = CommonFunction.Split<uint>(theStrParam, ',').ToArray();
        }

    }

    //拷贝
    public void Copy(LotteryConfigInfo2 info)
    {
        // Every field is assigned by reference, so the arrays and both RewardElemInfo objects are
        // shared with the source. A null source leaves this object unchanged.
        if (info == null)
            return;
        ID = info.ID;
        LotID = info.LotID;
        Icon = info.Icon;
        TypeArr = info.TypeArr;
        IDArr = info.IDArr;
        ValueArr = info.ValueArr;

        Ex_TypeArr = info.Ex_TypeArr;
        Ex_IDArr = info.Ex_IDArr;
        Ex_ValueArr = info.Ex_ValueArr;

        EX_newIDArr = info.EX_newIDArr;

        reward = info.reward;
        rewardType = info.rewardType;
        rewardID = info.rewardID;
        rewardValue = info.rewardValue;

        Ex_reward = info.Ex_reward;
        Ex_rewardType = info.Ex_rewardType;
        Ex_rewardID = info.Ex_rewardID;
        Ex_rewardValue = info.Ex_rewardValue;
        Ex_ID = info.Ex_ID;
    }

    /// <summary>
    /// Fresh reward objects are allocated instead of mutating the existing ones. Without this,
    /// snapshots already made by Copy would change when the same row is rebuilt for the next index.
    /// </summary>
    public void CreateRewardInfo()
    {
        reward = new RewardElemInfo();
        reward.type = AwardHandle.GetRewardType((ConfigRewardType)rewardType);
        reward.id = rewardID;
        reward.value = rewardValue;

        Ex_reward = new RewardElemInfo();
        Ex_reward.type = AwardHandle.GetRewardType((ConfigRewardType)Ex_rewardType);
        Ex_reward.id = Ex_rewardID;
        Ex_reward.value = Ex_rewardValue;
    }
}

public class DataConfigLottery2 : DataConfigBase
{
    private static DataConfigLottery2 m_Instance;
    /// <summary>
    /// Keyed by each individual lottery ID, not by the row ID.
    /// </summary>
    private Dictionary<uint, LotteryConfigInfo2> infoDic = new Dictionary<uint, LotteryConfigInfo2>();
    public List<LotteryConfigInfo2> m_InfoList = new List<LotteryConfigInfo2>();
    /// <summary>
    /// Holds one entry per XML row, in file order; GetConfigByIndex reads from it.
    /// </summary>
    public List<LotteryConfigInfo2> m_showList = new List<LotteryConfigInfo2>();
    /// <summary>
    /// Counts the XML rows read by OnReadNode.
    /// </summary>
    public int awardCount = 0;

    public static DataConfigLottery2 Singleton()
    {
        if (m_Instance == null)
        {
            // Requires a GameObject named UserDataConfigInfo in the scene; otherwise
            // GameObject.Find returns null and the AddComponent call throws.
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigLottery2>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("Tiger").ChildNodes;

        foreach (XmlElement xmlNode in itemList)
        {

            LotteryConfigInfo2 cfgItem = new LotteryConfigInfo2(xmlNode);

            // Every list attribute must be present and hold at least LotID.Length entries. For
            // example, LotID "101,102" with Item_Type "1,2" yields an entry for 101 with type 1
            // and an entry for 102 with type 2.
            for (int i = 0; i < cfgItem.LotID.Length; i++)
            {
                cfgItem.rewardType = cfgItem.TypeArr[i];
                cfgItem.rewardID = cfgItem.IDArr[i];
                cfgItem.rewardValue = cfgItem.ValueArr[i];
                cfgItem.Ex_rewardType = cfgItem.Ex_TypeArr[i];
                cfgItem.Ex_rewardID = cfgItem.Ex_IDArr[i];
                cfgItem.Ex_rewardValue = cfgItem.Ex_ValueArr[i];
                cfgItem.Ex_ID = cfgItem.EX_newIDArr[i];
                cfgItem.CreateRewardInfo();
                LotteryConfigInfo2 newItem = new LotteryConfigInfo2();
                newItem.Copy(cfgItem);
                // Dictionary.Add throws if the same lottery ID appears twice anywhere in the file.
                infoDic.Add(newItem.LotID[i], newItem);
            }

            awardCount++;
            // The row object itself keeps the scalar reward fields and reward objects from the
            // last index processed.
            m_showList.Add(cfgItem);

        }
        m_InfoList = new List<LotteryConfigInfo2>(infoDic.Values);
        // Entries expanded from one row share that row's ID, so sorting groups them by row ID.
        m_InfoList.Sort(new LotteryConfigInfoSort2());
    }

    public LotteryConfigInfo2 GetConfigInfo(uint ID)
    {
        LotteryConfigInfo2 result;
        if (infoDic.TryGetValue(ID, out result))
            return result;
        else return null;
    }

    public LotteryConfigInfo2 GetConfigByIndex(int index)
    {
        if (index >= m_showList.Count || index < 0)
            return null;
        return m_showList[index];
    }

    public override void Purge()
    {
        // Clears only the lookup by lottery ID.
        infoDic.Clear();
    }
}
public class LotteryConfigInfoSort2 : IComparer<LotteryConfigInfo2>
{
    public int Compare(LotteryConfigInfo2 x, LotteryConfigInfo2 y)
    {
        // The subtraction is unsigned and the result is cast to int. For example, ID 3 against 5
        // gives 4294967294, which becomes -2.
        return (int)(x.ID - y.ID);
    }
}
