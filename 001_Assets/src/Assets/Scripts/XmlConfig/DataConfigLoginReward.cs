/*
 * Reads login rewards under the LoginReward root into a public ID-keyed dictionary. Callers can
 * enumerate it directly as well as query it through GetInfo.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigLoginReward : DataConfigBase
{
    private static DataConfigLoginReward m_Instance;
    public Dictionary<uint, LoginRewardConfigInfo> infoDic = new Dictionary<uint, LoginRewardConfigInfo>();

    public static DataConfigLoginReward Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigLoginReward>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("LoginReward").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            LoginRewardConfigInfo cfgItem = new LoginRewardConfigInfo(xmlNode);
            infoDic[cfgItem.ID] = cfgItem;
        }
    }

    public LoginRewardConfigInfo GetInfo(uint vID)
    {
        LoginRewardConfigInfo info;
        // TryGetValue leaves info null when vID is not in the table, so callers must check the
        // result.
        infoDic.TryGetValue(vID, out info);
        return info;
    }

    public override void Purge()
    {
        infoDic.Clear();
    }
}
