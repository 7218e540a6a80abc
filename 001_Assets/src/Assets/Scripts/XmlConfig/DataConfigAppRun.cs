/*
 * Registers the Apprunconfig config component. Reading looks up the root's children but keeps
 * nothing, and purging clears nothing.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DataConfigAppRun : DataConfigBase
{
    private static DataConfigAppRun m_Instance;
    public static DataConfigAppRun Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigAppRun>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        // Without an Apprunconfig root, this line throws.
        XmlNodeList itemList = xmlDoc.SelectSingleNode("Apprunconfig").ChildNodes;
    }

    public override void Purge()
    {
    }
}
