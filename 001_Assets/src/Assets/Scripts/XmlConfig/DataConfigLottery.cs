/*
 * Holds lottery cells from the Indiana XML root in an ID dictionary and in a list in XML order, so
 * a cell can be fetched by ID or by position. getBaseItemConfig turns a cell into a display name
 * and icon. It pulls car or item data from the car and item config singletons and textures from
 * ResourcesManager.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigLottery : DataConfigBase
{
    private static DataConfigLottery m_Instance;
    private Dictionary<uint, LotteryConfigInfo> infoDic = new Dictionary<uint, LotteryConfigInfo>();
    private List<LotteryConfigInfo> m_InfoList = new List<LotteryConfigInfo>();

    public static DataConfigLottery Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigLottery>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("Indiana").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            LotteryConfigInfo cfgItem = new LotteryConfigInfo(xmlNode);
            infoDic[cfgItem.ID] = cfgItem;
            m_InfoList.Add(cfgItem);
        }
    }

    public LotteryConfigInfo GetLotteryConfigInfo(uint vID)
    {
        LotteryConfigInfo info;
        infoDic.TryGetValue(vID, out info);
        return info;
    }

    /// <summary> 按表中顺序取第vIndex个格子 </summary>
    public LotteryConfigInfo GetConfigByIndex(int vIndex)
    {
        // Out-of-range positions give null instead of throwing.
        if (vIndex < 0 || vIndex >= m_InfoList.Count)
            return null;
        return m_InfoList[vIndex];
    }

    public LotteryConfigInfo GetConfigByIndex(uint vIndex)
    {
        // In an unchecked context, a value above int.MaxValue turns negative here, and the call
        // then returns null.
        return GetConfigByIndex((int)vIndex);
    }

    /// <summary> 格子上奖励的名字和图标 </summary>
    public BaseItemConfigInfo getBaseItemConfig(LotteryConfigInfo vInfo)
    {
        BaseItemConfigInfo result = new BaseItemConfigInfo();
        if (vInfo.isCar)
        {
            CarConfigInfo car = DataConfigCar.Singleton().getCarConfigInfo(vInfo.Item_ID);
            result.Name = car != null ? car.Name : string.Empty;
            // Car and coin icons are looked up by the Item_ID text, while plain items use their
            // Icon field.
            result.texture = ResourcesManager.Singleton().LoadIconCarTexture(vInfo.Item_ID.ToString(), true);
        }
        else if (vInfo.isCoin)
        {
            // A coin cell shows its type name and amount; for example, an Item_Value of 500 ends
            // the name with " x500".
            result.Name = AwardTool.GetTypeName(vInfo.Item_ID) + " x" + vInfo.Item_Value;
            result.texture = ResourcesManager.Singleton().LoadIconAttrTexture(vInfo.Item_ID.ToString(), true);
        }
        else
        {
            ItemConfigInfo item = DataConfigItem.Singleton().getItemConfigInfo(vInfo.Item_ID);
            result.Name = item != null ? item.Name : string.Empty;
            // When the item ID is unknown, the name is empty and the texture is null, so callers
            // should allow for a blank cell.
            result.texture = item != null ? ResourcesManager.Singleton().LoadIconItemTexture(item.Icon, true) : null;
        }
        return result;
    }

    public override void Purge()
    {
        infoDic.Clear();
        m_InfoList.Clear();
    }
}
