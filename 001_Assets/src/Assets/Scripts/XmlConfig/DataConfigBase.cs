/*
 * Base component for config tables. InitWithName is a coroutine that loads the named XML text,
 * parses it, and passes the document to the subclass's OnReadNode. m_IsLoaded tells callers when
 * parsing has finished.
 */
using System.Collections;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// 配置表基类：按名字读取XML（本地资源或下载到本地的文件），交给子类OnReadNode解析
/// </summary>
public class DataConfigBase : MonoBehaviour
{
    public string m_Name;
    public bool m_IsLoaded = false;

    /// <summary>
    /// 读取名为vName的配置；vIsLocal为false时先读下载目录里的同名文件，没有再读包内资源
    /// </summary>
    public IEnumerator InitWithName(string vName, bool vIsLocal = true)
    {
        m_Name = vName;
        // Cleared at the start and set only after OnReadNode returns, so it stays false if the
        // text is missing or parsing throws.
        m_IsLoaded = false;

        string _Text = null;
        if (!vIsLocal)
        {
            string _Path = Application.persistentDataPath + "/" + vName + ".xml";
            if (File.Exists(_Path))
            {
                _Text = File.ReadAllText(_Path);
            }
        }
        if (_Text == null)
        {
            // Resources.Load takes the asset path without the .xml extension.
            TextAsset _Asset = Resources.Load<TextAsset>(vName);
            if (_Asset != null)
            {
                _Text = _Asset.text;
            }
        }
        // Waits one frame between reading the text and parsing it.
        yield return null;

        if (string.IsNullOrEmpty(_Text))
        {
            Debug.LogError("DataConfig not found: " + vName);
            yield break;
        }

        XmlDocument _XmlDoc = new XmlDocument();
        // Malformed XML throws here, which ends the coroutine with m_IsLoaded still false.
        _XmlDoc.LoadXml(_Text);
        OnReadNode(_XmlDoc);
        m_IsLoaded = true;
    }

    public virtual void OnReadNode(XmlDocument xmlDoc)
    {
    }

    public virtual void Purge()
    {
    }
}
