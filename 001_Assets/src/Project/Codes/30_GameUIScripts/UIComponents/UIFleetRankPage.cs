/*
 * Renders one page of the fleet ranking as a UIGrid of five rank rows. Show takes the whole list
 * and picks the slice for m_page. It reuses row objects cached by slot number, creates missing
 * ones from the prefab, and then has the grid lay them out again. Disabling the page deactivates
 * every cached row, and the next Show reactivates all five slots.
 */
using UnityEngine;
using System.Collections.Generic;
using static zenvodor.protocol.c2ss;

public class UIFleetRankPage : MonoBehaviour {

    public int m_page;
    public UIFleetRankItem m_ItemPrefab;

    /// <summary>
    /// Rows per page, which is also the number of slots Show fills on every call.
    /// </summary>
    int item_num = 5;//一页显示5个
    UIGrid m_myGrid;

    Dictionary<int, UIFleetRankItem> m_itemDic = new Dictionary<int, UIFleetRankItem>();

    #region logic
    void Start()
    { 
    }
    void Update()
    { 
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
        HideList();
    }

    void Awake()
    {
        // The UIGrid must sit on the same object, because Show and CreateItem both use it.
        m_myGrid = GetComponent<UIGrid>();
    }

    public void Show(List<FleetRankInfo> list)
    {
        UIFleetRankItem itemGrid;
        FleetRankInfo elem = null;
        int count = list.Count;
        for (int i = 0; i < item_num; i++)
        {
            // Page 2, slot 3 gives index 2*5+3 = 13. An index past the list end gives a null
            // entry, which the row shows as blank.
            int index = i + m_page * item_num;//计算当前的真实索引
            if (index < count)
                elem = list[index];
            else
                elem = null;
            if (!m_itemDic.TryGetValue(i, out itemGrid))
            {
                itemGrid = CreateItem();
            }
            itemGrid.gameObject.SetActive(true);

            itemGrid.name = "rank" + index;
            // Even slots show the first background and odd slots the second, so the shading
            // alternates within the page.
            itemGrid.m_bg.gameObject.SetActive(i % 2 == 0);
            itemGrid.m_bg2.gameObject.SetActive(!(i % 2 == 0));

            itemGrid.ShowInfo(elem);
            m_itemDic[i] = itemGrid;
        }
        m_myGrid.Reposition();
    }

    /// <summary>
    /// 专门用于冠军榜页面的显示
    /// </summary>
    /// <param name="list"></param>
    public void Show(List<FleetChampionInfo> list)
    {
        // Uses the same slot logic as the rank-list overload, applied to champion entries.
        UIFleetRankItem itemGrid;
        FleetChampionInfo elem = null;
        int count = list.Count;
        for (int i = 0; i < item_num; i++)
        {
            int index = i + m_page * item_num;//计算当前的真实索引
            if (index < count)
                elem = list[index];
            else
                elem = null;
            if (!m_itemDic.TryGetValue(i, out itemGrid))
            {
                itemGrid = CreateItem();
            }
            itemGrid.gameObject.SetActive(true);

            itemGrid.name = "rank" + index;
            itemGrid.m_bg.gameObject.SetActive(i % 2 == 0);
            itemGrid.m_bg2.gameObject.SetActive(!(i % 2 == 0));

            itemGrid.ShowInfo(elem);
            m_itemDic[i] = itemGrid;
        }
        m_myGrid.Reposition();
    }

    void HideList()
    {
        foreach (var go in m_itemDic.Values)
        {
            go.gameObject.SetActive(false);
        }
    }

    UIFleetRankItem CreateItem()
    {
        UIFleetRankItem go = (UIFleetRankItem)Instantiate(m_ItemPrefab);
        GameObjectTool.AttachToFatherWithRestore(go.gameObject, m_myGrid.gameObject);
        NGUITools.SetLayer(go.gameObject, m_myGrid.gameObject.layer);
        return go;
    }
    #endregion

}
