/*
 * Loads the Car table into a dictionary keyed by TypeId. Offers lookup by ID, filtering by quality
 * digits, counting by main type, and a list of buyable cars. The filters enumerate all values, so
 * their results follow dictionary enumeration order rather than a sorted order.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigCar : DataConfigBase
{
    private static DataConfigCar m_Instance;
    public Dictionary<uint, CarConfigInfo> infoDic = new Dictionary<uint, CarConfigInfo>();

    public static DataConfigCar Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigCar>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("Car").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            CarConfigInfo cfgItem = new CarConfigInfo(xmlNode);
            // Keyed by TypeId; a repeated TypeId keeps the last row.
            infoDic[cfgItem.TypeId] = cfgItem;
        }
    }

    public CarConfigInfo getCarConfigInfo(uint ID)
    {
        CarConfigInfo result;
        if (infoDic.TryGetValue(ID, out result))
            return result;
        return null;
    }

    /// <summary> 品质按位组合，如456表示品质4、5、6；0表示全部 </summary>
    public List<CarConfigInfo> GetCarConfigsWithQuality(int quality)
    {
        List<CarConfigInfo> result = new List<CarConfigInfo>();
        // Each car's quality is tested as a substring of this decimal text. For example, 456 keeps
        // cars with quality 4, 5 or 6 and drops quality 3; 0 skips the test and keeps every car.
        string qualityStr = quality.ToString();
        foreach (CarConfigInfo info in infoDic.Values)
        {
            if (quality == 0 || qualityStr.Contains(info.Quality.ToString()))
            {
                result.Add(info);
            }
        }
        return result;
    }

    public int GetCarCountWithMainType(byte MainType)
    {
        int count = 0;
        foreach (CarConfigInfo info in infoDic.Values)
        {
            if (info.MainType == MainType)
                count++;
        }
        return count;
    }

    /// <summary> 可购买的车辆（有购买消耗的） </summary>
    public List<uint> GetCouldBuyCaList()
    {
        List<uint> result = new List<uint>();
        foreach (CarConfigInfo info in infoDic.Values)
        {
            // A car is buyable when its first cost type is nonzero; a car with an empty cost list
            // is not buyable.
            if (info.CostType.Length > 0 && info.CostType[0] != 0)
                result.Add(info.TypeId);
        }
        return result;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
