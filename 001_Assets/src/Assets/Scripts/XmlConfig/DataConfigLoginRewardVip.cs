/*
 * Component fetched through the same lazy singleton on the UserDataConfigInfo object, reading the
 * VIPLoginReward root of its XML document.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigLoginRewardVip : DataConfigBase
{
    private static DataConfigLoginRewardVip m_Instance;
    public static DataConfigLoginRewardVip Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigLoginRewardVip>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        // If that root is missing, SelectSingleNode returns null and reading ChildNodes throws.
        XmlNodeList itemList = xmlDoc.SelectSingleNode("VIPLoginReward").ChildNodes;
    }

    public override void Purge()
    {
    }
}
