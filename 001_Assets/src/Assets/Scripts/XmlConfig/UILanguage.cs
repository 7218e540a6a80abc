/*
 * Loads the Language table of Key and Text pairs into a dictionary and passes it to Localization
 * under the name "Language". The singleton is added as a component to the scene object
 * "UserDataConfigInfo" on first access.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// 界面文字表：读取Language表（Key -> Text），交给Localization
/// </summary>
public class UILanguage : DataConfigBase
{
    private static UILanguage m_Instance;
    private Dictionary<string, string> m_TextDic = new Dictionary<string, string>();

    public static UILanguage Singleton()
    {
        if (m_Instance == null)
        {
            // That object must exist before the first call, because GameObject.Find returns null
            // when no object has the name.
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<UILanguage>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("Language").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            // Assigning through the indexer means a repeated Key keeps the later Text instead of
            // throwing.
            m_TextDic[xmlNode.GetAttribute("Key")] = xmlNode.GetAttribute("Text");
        }
        Localization.Set("Language", m_TextDic);
    }

    public override void Purge()
    {
        // Assigns a new dictionary, so the dictionary passed earlier to Localization.Set is not
        // emptied by this call.
        m_TextDic = new Dictionary<string, string>();
    }
}
