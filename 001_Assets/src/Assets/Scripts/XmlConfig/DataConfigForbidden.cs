/*
 * Keeps a list of forbidden words read from the Str attributes under ForbiddenStr and checks text
 * against it. One overload only reports a hit; the other also masks each hit with asterisks.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// 屏蔽字库
/// </summary>
public class DataConfigForbidden : DataConfigBase
{
    private static DataConfigForbidden m_Instance;
    private List<string> m_WordList = new List<string>();

    public static DataConfigForbidden Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigForbidden>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("ForbiddenStr").ChildNodes;
        foreach (XmlElement xmlNode in itemList)
        {
            string word = xmlNode.GetAttribute("Str");
            // Empty or missing Str values are skipped, since an empty word would be contained in
            // every text.
            if (!string.IsNullOrEmpty(word))
                m_WordList.Add(word);
        }
    }

    public bool ContainForbiddenWords(string vText)
    {
        for (int i = 0; i < m_WordList.Count; i++)
        {
            // Ordinal, case-sensitive substring test that stops at the first listed word found.
            if (vText.Contains(m_WordList[i]))
                return true;
        }
        return false;
    }

    /// <summary> 是否含屏蔽字，并把屏蔽字替换成* </summary>
    public bool ContainForbiddenWords(string vText, out string vReplaced)
    {
        bool contain = false;
        vReplaced = vText;
        for (int i = 0; i < m_WordList.Count; i++)
        {
            // Words are tried in list order against the already masked text, so an earlier word
            // can hide a later one. With "ab" listed before "bc", the text "abc" becomes "**c" and
            // "bc" no longer matches.
            if (vReplaced.Contains(m_WordList[i]))
            {
                contain = true;
                vReplaced = vReplaced.Replace(m_WordList[i], new string('*', m_WordList[i].Length));
            }
        }
        return contain;
    }

    public override void Purge()
    {
        m_WordList.Clear();
    }
}
