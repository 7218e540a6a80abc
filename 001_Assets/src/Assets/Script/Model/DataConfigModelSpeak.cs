/*
 * Reads model speech entries from a "ModelSpeak" XML document and groups them by their Type value.
 * Callers can then fetch every entry of a type or pick one at random. GetRandomInfo relies on each
 * stored list being non-empty, which holds because a list is only created when an entry is about
 * to be added to it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;


public class ModelSpeakConfigInfo
{


    public string File;

    public uint Type;

    public uint Model;


    public enum SpeakType
    {
        Speak_Type_Into = 1,
        Speak_Type_Into_Upgrade = 2,
        Speak_Type_Send_Flower = 3,
        Speak_Type_Model_Upgrade = 4,
    }

    /// <summary>
    /// A missing Type or Model stays 0, so entries without Type are grouped under key 0.
    /// </summary>
    public ModelSpeakConfigInfo(XmlElement xe = null)
    {


        if (xe == null)
            return;

        if (xe.HasAttribute("File"))
        {
            File = xe.GetAttribute("File");
        }

        if (xe.HasAttribute("Type"))
        {
            Type = XmlConvert.ToUInt32(xe.GetAttribute("Type"));
        }
        if (xe.HasAttribute("Model"))
        {
            Model = XmlConvert.ToUInt32(xe.GetAttribute("Model"));
        }



    }
}

public class DataConfigModelSpeak : DataConfigBase
{
    private static DataConfigModelSpeak m_Instance;
    private Dictionary<uint, List<ModelSpeakConfigInfo>> infoDic = new Dictionary<uint, List<ModelSpeakConfigInfo>>();
    public List<ModelSpeakConfigInfo> m_typeList = new List<ModelSpeakConfigInfo>();

    public static DataConfigModelSpeak Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigModelSpeak>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        XmlNodeList itemList = xmlDoc.SelectSingleNode("ModelSpeak").ChildNodes;

        foreach (XmlElement xmlNode in itemList)
        {

            ModelSpeakConfigInfo info = new ModelSpeakConfigInfo(xmlNode);
            List<ModelSpeakConfigInfo> tempList;
            // The list is created the first time a type is seen; later entries of that type are
            // appended in file order.
            if (!infoDic.TryGetValue(info.Type, out tempList))
            {
                infoDic[info.Type] = new List<ModelSpeakConfigInfo>();
            }
            infoDic[info.Type].Add(info);
        }
    }

    public List<ModelSpeakConfigInfo> GetModelSpeakConfigInfo(uint ID)
    {
        List<ModelSpeakConfigInfo> result;
        if (infoDic.TryGetValue(ID, out result))
            return result;
        else
            return null;
    }

    public ModelSpeakConfigInfo GetRandomInfo(uint type)
    {
        // This returns the stored list itself, so anything a caller changes in it shows up in
        // later lookups.
        List<ModelSpeakConfigInfo> tempList = GetModelSpeakConfigInfo(type);
        if (tempList != null)
        {
            var count = tempList.Count;
            // Random.Range with int arguments excludes the upper bound, so with count 3 the index
            // is 0, 1 or 2.
            return tempList[UnityEngine.Random.Range(0, count)];
        }

        // Returns null for a type that has no entries.
        return null;
    }
    
    
    public override void Purge()
    {
        infoDic.Clear();
    }
}
