/*
 * Loads scene rows (numeric ID, scene id string, display name) from the "Scene" element into a
 * dictionary keyed by ID, and maps a scene id string to its name.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;


public class SceneConfigInfo
{
    public uint ID;  //ID
    public string SceneId;  //Scene Id
    public string Name; //场景名字

    /// <summary>
    /// A null element leaves ID at 0 and both strings null.
    /// </summary>
    public SceneConfigInfo(XmlElement xe = null)
    {
        if (xe == null)
        {
            return;
        }
        ID = XmlConvert.ToUInt32(xe.GetAttribute("ID"));
        SceneId = xe.GetAttribute("SceneId");
        Name = xe.GetAttribute("Name");
    }
}

public class DataConfigScene : DataConfigBase
{

    private static DataConfigScene m_Instance;
    private Dictionary<uint, SceneConfigInfo> dicInfo = new Dictionary<uint, SceneConfigInfo>();

    public static DataConfigScene Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigScene>();
        }
        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("Scene").ChildNodes;

        foreach (XmlElement xe1 in nodeList)
        {
            SceneConfigInfo childNode = new SceneConfigInfo(xe1);
            // The indexer lets a later row with the same ID replace an earlier one.
            dicInfo[childNode.ID] = childNode;
        }

    }

    /// <summary>
    /// 获取场景的名字通过场景ID来
    /// </summary>
    /// <param name="sceneID">场景ID</param>
    /// <returns></returns>
    public string GetTargetSceneName(string sceneID)
    {
        // A null or empty id returns an empty string without scanning, the same value used when no
        // row matches.
        if (string.IsNullOrEmpty(sceneID))
        {
            return string.Empty;
        }
        foreach (var info in dicInfo.Values)
        {
            // String == is an ordinal, case-sensitive comparison, so "Level1" does not match
            // "level1".
            if (info.SceneId == sceneID)
            {
                return info.Name;
            }
        }
        return string.Empty;
    }

    public override void Purge()
    {
        dicInfo.Clear();
    }
}
