using UnityEngine;
using System;
using System.Collections.Generic;

public class UITagList : MonoBehaviour
{
    public float m_space;
    public int m_group;

    public UIGrid m_grid;

    public RegistFunction m_activationFun;

    public UITagItem ItemPrefab;

    public List<UITagInfo> m_tag_arr = new List<UITagInfo>();
    public Dictionary<int, UITagItem> m_tagDic = new Dictionary<int, UITagItem>();

    #region 初始化
    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {
        HideList();
    }

    public void ShowList()
    {
        if (m_tag_arr == null || m_tag_arr.Count == 0) return;
        {
            UITagItem tag = null;
            for(int i=0; i<m_tag_arr.Count; i++)
            {
                if(!m_tagDic.TryGetValue(i,out tag))
                {
                    tag = CreateTag(i);
                }
                tag.gameObject.SetActive(true);
                tag.group = m_group;
                tag.ShowTag(m_tag_arr[i]);
                if (m_activationFun != null) tag.m_activation_fun = m_activationFun;
                m_tagDic[i] = tag;
            }
        }

        m_grid.cellWidth = m_space;
        m_grid.Reposition();
    }

    public int select
    {
        set
        {
            if (m_tagDic.ContainsKey(value))
            {
                m_tagDic[value].select = true;
            }
        }
    }

    private UITagItem CreateTag(int index)
    {
        UITagItem tag = (UITagItem)UnityEngine.Object.Instantiate((UnityEngine.Object)ItemPrefab);
        tag.transform.parent = m_grid.transform;
        NGUITools.SetLayer(tag.gameObject, m_grid.gameObject.layer);
        GameObjectTool.AttachToFatherWithRestore(tag.gameObject, m_grid.gameObject);
        return tag;
    }
    #endregion

    public void HideList()
    {
        foreach (UITagItem tag in m_tagDic.Values)
        {
            if (tag == null || tag.m_uiTog == null) continue;
            UIToggledObjects tar = tag.m_uiTog.GetComponentInChildren<UIToggledObjects>();
            if (tar != null)
            {
                tar.activate[0].SetActive(false);
            }
            tag.select = false;
            tag.gameObject.SetActive(false);
        }

    }

}
