/*
 * Loads the CarPaint table keyed by row ID and finds a car's paint slot by car ID and slot type.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigCarPaint : DataConfigBase
{
    private static DataConfigCarPaint m_Instance;
    private Dictionary<uint, CarPaintConfigInfo> infoDic = new Dictionary<uint, CarPaintConfigInfo>();

    public static DataConfigCarPaint Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigCarPaint>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("CarPaint").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            CarPaintConfigInfo cfgItem = new CarPaintConfigInfo(xmlNode);
            infoDic[cfgItem.ID] = cfgItem;
        }
    }

    /// <summary> 某辆车某个部位的涂装配置 </summary>
    public CarPaintConfigInfo getInfoByCarIdAndPathType(uint vCarID, uint vPathType)
    {
        // A linear scan over all rows that returns the first match. If several rows share the same
        // car and slot, which one comes back depends on dictionary enumeration order. Returns null
        // when nothing matches.
        foreach (CarPaintConfigInfo info in infoDic.Values)
        {
            if (info.Car_ID == vCarID && info.Path_Type == vPathType)
                return info;
        }
        return null;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
