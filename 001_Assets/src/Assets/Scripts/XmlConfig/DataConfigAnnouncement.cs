/*
 * Registers the Announcement config component. Reading selects the root's children but stores
 * nothing, and purging has nothing to clear.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigAnnouncement : DataConfigBase
{
    private static DataConfigAnnouncement m_Instance;
    public static DataConfigAnnouncement Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigAnnouncement>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        // The root element must exist: without an Announcement node, this line throws.
        XmlNodeList itemList = xmlDoc.SelectSingleNode("Announcement").ChildNodes;
    }

    public override void Purge()
    {
    }
}
