/*
 * Shows the fleet points ranking as horizontal pages of seven rows, with one page centred at a
 * time in a scroll view. On enable, Init reads the list from FleetDataManager, works out the page
 * count, passes it to the page indicator and lays out one page object per page. A list-update
 * event reruns Init. Dragging and the indicator are kept in step both ways: a centring change
 * reads the page index from the centred object's name, and an indicator click centres the child at
 * that index.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFleet2PointRank : Controller
{
    public UIFleet2PointRankPage m_pagePrefab;
    public UIScrollView m_scrollView;
    public ShowCurrentPagePointsControl m_showPagePanel;
    private int m_pageCount = 0;
    private UICenterOnChild m_CenterOnChild;
    private int m_curPage = 0;

    private List<FleetPointInfo> m_fleetPointList = new List<FleetPointInfo>();
    private Dictionary<int, UIFleet2PointRankPage> m_itemDic = new Dictionary<int, UIFleet2PointRankPage>();

    /// <summary>
    /// Rows per page. UIFleet2PointRankPage keeps its own value of 7 for slicing, so the two must
    /// stay equal or page ranges won't match the page count.
    /// </summary>
    public static int item_num = 7;


    void Start()
    {
        
    }


    /// <summary>
    /// m_pageCount is still 0 here; Init sets the real count. Both callbacks are wired once for the
    /// life of the object.
    /// </summary>
    void Awake()
    {
        m_curPage = 0;
        m_showPagePanel.PageCount = m_pageCount;
        m_showPagePanel.ChangePage = new ShowCurrentPagePointsControl.ChangePageFunction(OnClickChangePage);
        m_showPagePanel.ShowSwitchButton = true;
        m_showPagePanel.toggleSpan = 100f;
        m_CenterOnChild = m_scrollView.GetComponent<UICenterOnChild>();
        m_CenterOnChild.OnCenterChanged = new UICenterOnChild.OnCenterChangedDelegate(OnChangePage);
    }

    void OnEnable()
    {
        Init();
        RegistEvent(GameEvent.EventFleet.EVENT_FLEET_POINT_LIST_UPDATE, OnHandleCarTeamList);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_POINT_LIST_UPDATE, OnHandleCarTeamList);
        HideList();
    }

    private void Init()
    {
        // 选择第一页
        m_curPage = 0;

        // 获取信息
        m_fleetPointList = FleetDataManager.Instance.fleetPointList;
        // Ceiling division: 15 entries give ceil(15/7) = 3 pages, and the last page holds one
        // entry. An empty list gives 0 pages and ShowList returns early.
        m_pageCount = Mathf.CeilToInt((float)m_fleetPointList.Count / item_num);
        m_showPagePanel.PageCount = m_pageCount;

        ShowList();
    }

    /// <summary>
    /// 显示列表
    /// </summary>
    void ShowList()
    {
        if (m_pageCount == 0)
            return;

        UIFleet2PointRankPage ui = null;
        for (int i = 0; i < m_pageCount; i++)
        {
            // Pages are cached by index, so repeated Init calls reuse objects and only create
            // pages for indices not seen before.
            if (!m_itemDic.TryGetValue(i, out ui))
            {
                ui = CreateNewGrid(i);
            }
            ui.gameObject.SetActive(true);
            ui.m_page = i;
            ui.Show(m_fleetPointList);
            m_itemDic[i] = ui;
        }

        // 默认显示第一页
        m_CenterOnChild = m_scrollView.GetComponent<UICenterOnChild>();
        m_CenterOnChild.Recenter();
        // Centres on the scroll view's first child to match m_curPage, which Init reset to 0.
        m_CenterOnChild.CenterOn(m_scrollView.transform.GetChild(0));
    }

    UIFleet2PointRankPage CreateNewGrid(int index)
    {
        UIFleet2PointRankPage m = Instantiate(m_pagePrefab) as UIFleet2PointRankPage;
        GameObjectTool.AttachToFatherWithRestore(m.gameObject, m_scrollView.gameObject);
        NGUITools.SetLayer(m.gameObject, m_scrollView.gameObject.layer);
        // Each page sits 2048 units right of the previous one at a fixed height of 375, so page 2
        // is placed at x = 4096.
        m.transform.localPosition = new Vector3((0 + 2048 * index) * 1, 375, 0);
        // OnChangePage strips this "Page" prefix to recover the index.
        m.name = "Page" + index;
        return m;
    }

    void HideList()
    {
        foreach (var m in m_itemDic.Values)
        {
            m.gameObject.SetActive(false);
        }
    }

    // UI滑动到某一页
    void OnChangePage(GameObject arg)
    {
        // Substring(4) skips the four letters of "Page", so "Page3" yields 3. A centred child
        // named any other way would make int.Parse throw.
        int pages = int.Parse(arg.name.Substring(4));
        // Re-centring on the current page skips the indicator update.
        if (pages == m_curPage)
        {
            return;
        }
        m_curPage = pages;
        // 改变页码
        m_showPagePanel.CurrentPage = m_curPage;
    }

    // 点击翻页按钮翻页
    void OnClickChangePage(int m_Page)
    {
        m_curPage = m_Page;
        // m_curPage is stored even when there are no pages. GetChild uses sibling order, so the
        // index must be below the child count.
        if (m_scrollView.transform.childCount <= 0)
        {
            return;
        }
        // 滑动至选定页
        m_CenterOnChild.CenterOn(m_scrollView.transform.GetChild(m_curPage));
    }

    /// <summary>
    /// List-update handler: rebuilds every page through Init, which also resets the view to the
    /// first page.
    /// </summary>
    object OnHandleCarTeamList(object pSender)
    {
        Init();
        return null;
    }
}
