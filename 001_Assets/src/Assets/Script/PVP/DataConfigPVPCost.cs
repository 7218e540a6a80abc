/*
 * Loads PVP cost rows from a "PVPCost" XML document and indexes them by Quality, so a caller can
 * look up the cost type and cost value for a quality.
 */
using System.Xml;
using System.Collections.Generic;
using UnityEngine;


public class PVPCostConfigInfo
{


    public uint Quality;

    public uint CostType;
    public uint CostValue;

    public PVPCostConfigInfo(XmlElement xe = null)
    {


        if (xe == null)
            return;


        // All three attributes are required. For an absent attribute GetAttribute returns an empty
        // string, which XmlConvert.ToUInt32 rejects with a FormatException.
        Quality = XmlConvert.ToUInt32(xe.GetAttribute("Quality"));
        CostType = XmlConvert.ToUInt32(xe.GetAttribute("CostType"));
        CostValue = XmlConvert.ToUInt32(xe.GetAttribute("CostValue"));

    }
}

public class DataConfigPVPCost : DataConfigBase
{
    private static DataConfigPVPCost m_Instance;
    private Dictionary<uint, PVPCostConfigInfo> infoDic = new Dictionary<uint, PVPCostConfigInfo>();

    public static DataConfigPVPCost Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigPVPCost>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("PVPCost").ChildNodes;

        foreach (XmlElement xmlNode in itemList)
        {
            PVPCostConfigInfo cfgItem = new PVPCostConfigInfo(xmlNode);
            // Assigning through the indexer means a repeated Quality replaces the earlier row, so
            // the last row wins.
            infoDic[cfgItem.Quality] = cfgItem;
        }
    }

    public PVPCostConfigInfo GetPVPCostConfigInfo(uint quality)
    {
        PVPCostConfigInfo result;
        // Returns null for a quality with no row.
        if (infoDic.TryGetValue(quality, out result))
            return result;
        else return null;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
