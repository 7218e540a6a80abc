/*
 * Lays out the champion list from CarTeamDataManager as horizontally spaced pages in a scroll
 * view, with item_num entries per page. Init computes the page count, updates the page indicator
 * and builds or reuses pages; the fleet champion-list event re-runs Init. Centering and page
 * buttons are linked both ways: UICenterOnChild reports the centered page to the indicator, and
 * indicator clicks center the matching child. Pages are hidden on disable and reused by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIFleetChampion : Controller
{

    public UIFleetRankPage m_pagePrefab;

    public UIScrollView m_scrollView;

    public ShowCurrentPagePointsControl m_showPagePanel;

    /// <summary>
    /// Static, so changing it affects every instance; with 12 entries, CeilToInt(12/5f) gives 3
    /// pages.
    /// </summary>
    public static int item_num = 5;

    private int m_pageCount;

    private UICenterOnChild m_CenterOnChild;

    private int m_curPage;

    List<FleetChampionInfo> m_elems = new List<FleetChampionInfo>();

    Dictionary<int, UIFleetRankPage> m_itemDic = new Dictionary<int, UIFleetRankPage>();

    void Start()
    {

    }

    void Update()
    {

    }

    void Awake()
    {
        m_curPage = 0;
        // m_pageCount is still 0 at this point; Init sets the real count on enable.
        m_showPagePanel.PageCount = m_pageCount;
        m_showPagePanel.ChangePage = OnClickChangePage;
        m_showPagePanel.ShowSwitchButton = true;
        m_CenterOnChild = m_scrollView.GetComponent<UICenterOnChild>();
        m_CenterOnChild.OnCenterChanged = OnChangePage;
    }

    void OnEnable()
    {
        Init();
        // Registered after Init, so the event refreshes pages that are already built.
        RegistEvent(GameEvent.EventFleet.EVENT_FLEET_CHAMPION_LIST,OnHandleCarTeamChampionList);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_CHAMPION_LIST, OnHandleCarTeamChampionList);
        HideList();
    }

    void Init()
    {
        m_elems = CarTeamDataManager.Instance.m_championDataList;
        m_pageCount = Mathf.CeilToInt(m_elems.Count/(float)item_num);
        m_showPagePanel.PageCount = m_pageCount;
        ShowList();
    }


    void ShowList()
    {
        // With an empty list no page is shown, and pages left over from before stay hidden by
        // OnDisable.
        if (m_pageCount == 0)
        {
            return;
        }

        UIFleetRankPage rankPage;
        for (int i = 0; i < m_pageCount; i++)
        {
            if (!m_itemDic.TryGetValue(i, out rankPage))
            {
                rankPage = CreateNewGrid(i);
            }
            rankPage.gameObject.SetActive(true);
            rankPage.m_page = i;
            // Each page gets the full list together with its m_page index.
            rankPage.Show(CarTeamDataManager.Instance.m_championDataList);
            m_itemDic[i] = rankPage;
        }
        m_CenterOnChild = m_scrollView.GetComponent<UICenterOnChild>();
        m_CenterOnChild.Recenter();
        m_CenterOnChild.CenterOn(m_scrollView.transform.GetChild(0));

    }

    UIFleetRankPage CreateNewGrid(int index)
    {
        UIFleetRankPage go = Instantiate(m_pagePrefab) as UIFleetRankPage;
        go.name = "Page" + index.ToString();
        go.gameObject.AttachToFatherWithRestore(m_scrollView.gameObject);
        NGUITools.SetLayer(go.gameObject, m_scrollView.gameObject.layer);
        // Pages are 2048 units apart; page 2 sits at x = -610 + 4096 = 3486.
        go.transform.localPosition = new Vector3(-610 + 2048 * index, 326, 0);
        return go;
    }

    void HideList()
    {
        foreach (UIFleetRankPage item in m_itemDic.Values)
        {
            item.gameObject.SetActive(false);
        }
    }

    void OnChangePage(GameObject arg)
    {
        // Depends on the "Page" + index name from CreateNewGrid: "Page3" gives 3. A child with any
        // other name makes int.Parse throw.
        int curPage = int.Parse(arg.name.Substring(4));
        if (curPage == m_curPage)
        {
            return;
        }
        m_curPage = curPage;
        m_showPagePanel.CurrentPage = m_curPage;
    }


    //点击页码切换
    void OnClickChangePage(int m_Page)
    {

        m_curPage = m_Page;

        //安全检查
        if (m_scrollView.transform.childCount <= 0)
            return;
        //居中到目标页
        m_CenterOnChild.CenterOn(m_scrollView.transform.GetChild(m_curPage));
    }

    object OnHandleCarTeamChampionList(object pSender)
    {
        Init();
        return null;
    }
}
