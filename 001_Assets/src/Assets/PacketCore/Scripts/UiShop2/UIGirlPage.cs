/*
 * Fills one page of three girl slots in a grid and reuses the slot objects across calls. Show
 * creates any missing items, gives each slot its girl config or null, and tags its up button with
 * a page-and-slot id before repositioning the grid. Disabling the page only deactivates the items.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIGirlPage : MonoBehaviour
{
    public int m_page;

    public UIGirlItem2 m_ItemPrefab;
    public UIGrid m_myGrid;
    int item_num = 3;

    public List<ModelConfigInfo> m_girlList = new List<ModelConfigInfo>();

    Dictionary<int, UIGirlItem2> m_itemDic = new Dictionary<int, UIGirlItem2>();

    // Use this for initialization
    void Start()
    {
        this.Show();
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {
        HideList();
    }

    public void Show()
    {
        UIGirlItem2 value;

        int size = m_girlList.Count;
        // 每三个为一页
        for (int i = 0; i < item_num; i++)
        {
            // 全局序号
            int index = i + m_page * item_num;

            // Items are keyed by slot 0 to 2, so Show can run again without creating duplicates.
            if (!m_itemDic.TryGetValue(i, out value))
            {
                value = CreateItem();
            }

            value.gameObject.SetActive(true);
            // 直接设置alpha而不是隐藏
            value.gameObject.GetComponent<UIPanel>().alpha = (i < size ? 1 : 0);
            value.name = "rank" + index;
            value.ShowInfo(i >= size ? null : m_girlList[i]);

            UIButtonMessage message = value.m_btnUp.GetComponent<UIButtonMessage>();
            if (message != null)
            {
                message.ButtonID = "GirlItem_upgrade_" + m_page + "_" + i;
            }

            m_itemDic[i] = value;
        }

        m_myGrid.Reposition();

    }

    void HideList()
    {
        foreach (UIGirlItem2 item in m_itemDic.Values)
        {
            item.gameObject.SetActive(false);
        }
    }

    UIGirlItem2 CreateItem()
    {
        UIGirlItem2 info = (UIGirlItem2)GameObject.Instantiate(m_ItemPrefab);
        GameObjectTool.AttachToFatherWithRestore(info.gameObject, m_myGrid.gameObject);
        NGUITools.SetLayer(info.gameObject, m_myGrid.gameObject.layer);

        return info;
    }


}
