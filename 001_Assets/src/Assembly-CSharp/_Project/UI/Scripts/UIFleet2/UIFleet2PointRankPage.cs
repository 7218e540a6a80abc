/*
 * Lays out one page of the ranking as a fixed set of seven rows. The page index m_page selects the
 * slice of the shared list that the rows show, and rows past the end are shown blank rather than
 * hidden. Rows are created on first use, cached by slot, striped with two backgrounds and
 * rearranged by the grid after each Show. Disabling the page deactivates them.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFleet2PointRankPage : MonoBehaviour
{
    /// <summary>
    /// Set by UIFleet2PointRank before each Show; it picks the slice of the list.
    /// </summary>
    public int m_page;
    public UIFleet2PointRankItem m_ItemPrefab;

    private UIGrid m_myGrid;

    /// <summary>
    /// Must equal UIFleet2PointRank.item_num, which sets the page count.
    /// </summary>
    private int item_num = 7;

    private Dictionary<int, UIFleet2PointRankItem> m_itemDic = new Dictionary<int, UIFleet2PointRankItem>();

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
        // Show and CreateItem both rely on this cached grid.
        m_myGrid = this.GetComponent<UIGrid>();
    }


    public void Show(List<FleetPointInfo> list)
    {
        UIFleet2PointRankItem _item;
        FleetPointInfo elem = null;
        int count = list.Count;
        for (int i = 0; i < item_num; i++)
        {
            // Slot i of page m_page maps to list index i + m_page * 7, so page 2, slot 3 reads
            // entry 17.
            int index = i + m_page * item_num;
            if (index < count)
            {
                elem = list[index];
            }
            else
            {
                elem = null;
            }
            if (!m_itemDic.TryGetValue(i, out _item))
            {
                _item = CreateItem();
            }
            _item.gameObject.SetActive(true);
            // The row name carries the list-wide index, for example "rank17".
            _item.name = "rank" + index;
            // Even slots show m_bg and odd slots m_bg2, so the stripes restart on every page.
            _item.m_bg.gameObject.SetActive(i % 2 == 0);
            _item.m_bg2.gameObject.SetActive(i % 2 != 0);
            // 数据显示
            _item.ShowInfo(elem);
            m_itemDic[i] = _item;
        }

        // 重新排列
        m_myGrid.Reposition();
    }

    void HideList()
    {
        foreach (var m in m_itemDic.Values)
        {
            m.gameObject.SetActive(false);
        }
    }

    private UIFleet2PointRankItem CreateItem()
    {
        UIFleet2PointRankItem m = Instantiate(m_ItemPrefab) as UIFleet2PointRankItem;
        GameObjectTool.AttachToFatherWithRestore(m.gameObject, m_myGrid.gameObject);
        NGUITools.SetLayer(m.gameObject, m_myGrid.gameObject.layer);
        return m;
    }

}
