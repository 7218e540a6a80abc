/*
 * Shows the fleet level ranking as horizontally swiped pages. Init runs on enable and on
 * EVENT_FLEET_LEVEL_LIST_UPDATE: it reads FleetDataManager.Instance.fleetLvList, computes the page
 * count at item_num rows per page, and ShowList creates or reuses one page object per index and
 * hands each the full list. The page-dot panel and UICenterOnChild are kept in step both ways: a
 * swipe updates the current dot from the centered page's name, and a dot click centers the
 * matching child. Disabling hides the cached pages.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIFleet2LvRank : Controller 
{
    public UIFleet2LvRankPage m_pagePrefab;
    public UIScrollView m_scrollView;
    /// <summary>
    /// Rows per page; UIFleet2LvRankPage keeps its own item_num of 7, and the two must agree for
    /// the page maths to line up.
    /// </summary>
    public static int item_num = 7;
    public ShowCurrentPagePointsControl m_showPagePanel;

    private int m_pageCount;
    private UICenterOnChild m_CenterOnChild;
    private int m_curPage;
    private List<FleetLvInfo> m_fleetLvList = new List<FleetLvInfo>();
    /// <summary>
    /// Pages are cached by page index and reused across refreshes instead of being recreated.
    /// </summary>
    private Dictionary<int, UIFleet2LvRankPage> m_itemDic = new Dictionary<int, UIFleet2LvRankPage>();

    // Use this for initialization
    void Start()
    {

    }

    void Awake()
    {
        m_curPage = 0;
        // m_pageCount is still 0 here; the real count is set by Init on enable.
        m_showPagePanel.PageCount = m_pageCount;
        m_showPagePanel.ChangePage = OnClickChangePage;
        m_showPagePanel.ShowSwitchButton = true;
        m_showPagePanel.toggleSpan = 100f;
        m_CenterOnChild = m_scrollView.GetComponent<UICenterOnChild>();
        m_CenterOnChild.OnCenterChanged = OnChangePage;
    }

    private void OnEnable()
    {
        Init();
        RegistEvent(GameEvent.EventFleet.EVENT_FLEET_LEVEL_LIST_UPDATE, OnHandleCarTeamList);
    }

    private void OnDisable()
    {
        UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_LEVEL_LIST_UPDATE, OnHandleCarTeamList);
        HideList();
    }

    //初始化
    private void Init()
    {
        m_curPage = 0;
        m_fleetLvList = FleetDataManager.Instance.fleetLvList;
        // Example: 15 entries / 7 = 2.14, rounded up to 3 pages; an empty list gives 0 and
        // ShowList returns at once.
        m_pageCount = Mathf.CeilToInt((float)m_fleetLvList.Count / (float)item_num);
        m_showPagePanel.PageCount = m_pageCount;
        ShowList();
    }

    private void ShowList()
    {
        if (m_pageCount == 0)
            return;
        UIFleet2LvRankPage item_temp;
        for (int i = 0; i < m_pageCount; i++)
        {
            if (!m_itemDic.TryGetValue(i, out item_temp))
            {
                item_temp = CreateNewGrid(i);
            }

            item_temp.gameObject.SetActive(true);
            item_temp.m_page = i;
            item_temp.Show(FleetDataManager.Instance.fleetLvList);
            m_itemDic[i] = item_temp;
        }
        m_CenterOnChild = m_scrollView.GetComponent<UICenterOnChild>();
        m_CenterOnChild.Recenter();
        // Centers the scroll view's first child, which is page 0 because pages are attached in
        // creation order.
        m_CenterOnChild.CenterOn(m_scrollView.transform.GetChild(0));
    }

    private UIFleet2LvRankPage CreateNewGrid(int index)
    {
        var item = (UIFleet2LvRankPage)Instantiate(m_pagePrefab);
        GameObjectTool.AttachToFatherWithRestore(item.gameObject, m_scrollView.gameObject);
        NGUITools.SetLayer(item.gameObject, m_scrollView.gameObject.layer);
        // Pages sit side by side 2048 units apart on x, all at y 375.
        item.transform.localPosition = new Vector3(0 + 2048 * index * 1, 375f, 0f);
        // The "Page" prefix plus the index is what OnChangePage parses back.
        item.name = "Page" + index;
        return item;
    }

    void HideList()
    {
        foreach (var i in m_itemDic.Values)
        {
            i.gameObject.SetActive(false);
        }
    }

    private void OnChangePage(GameObject arg)
    {
        // Substring(4) drops the 4-character "Page" prefix, e.g. "Page2" gives 2.
        int num = int.Parse(arg.name.Substring(4));
        if (num == m_curPage)
            return;
        m_curPage = num;
        m_showPagePanel.CurrentPage = m_curPage;
    }

    private void OnClickChangePage(int m_Page)
    {
        m_curPage = m_Page;
        if (m_scrollView.transform.childCount <= 0)
            return;
        // Relies on child index equalling page index, which holds because pages are created in
        // order.
        m_CenterOnChild.CenterOn(m_scrollView.transform.GetChild(m_curPage));
    }

    //event call back
    private object OnHandleCarTeamList(object pSender)
    {
        Init();

        return null;
    }
}
