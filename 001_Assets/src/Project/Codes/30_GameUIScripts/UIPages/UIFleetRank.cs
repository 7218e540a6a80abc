/*
 * Shows the fleet ranking as horizontally paged rank pages inside a scroll view, with a page
 * indicator kept in step. Each enable, and each rank-list event while enabled, runs Init. Init
 * reads the rank list, works out the page count, builds or reuses one page object per page,
 * scrolls to the page holding the player's fleet, and writes the last refresh time. Swiping
 * updates the indicator through the centering callback, and the indicator buttons scroll the view
 * through OnClickChangePage.
 */
using UnityEngine;
using System.Collections.Generic;
using static zenvodor.protocol.ss2c;
using static zenvodor.protocol.c2ss;

public class UIFleetRank : Controller {

    public UIFleetRankPage m_pagePrefab;
    public UIScrollView m_scrollView;
    public ShowCurrentPagePointsControl m_showPagePanel;

    public UILabel m_txtRankResfreshTime;

    public static int item_num = 5;
    int m_pageCount = 0;

    List<FleetRankInfo> m_elems = new List<FleetRankInfo>();
    Dictionary<int, UIFleetRankPage> m_itemDic = new Dictionary<int, UIFleetRankPage>();

    UICenterOnChild m_CenterOnChild;
    int m_curPage = 0;
    uint rankRefreshTime;

    #region logic
    void Start()
    { 
    }

    void Awake()
    {
        m_curPage = 0;
        m_showPagePanel.PageCount = m_pageCount;
        m_showPagePanel.ChangePage = OnClickChangePage;
        m_showPagePanel.ShowSwitchButton = true;
        m_CenterOnChild = m_scrollView.GetComponent<UICenterOnChild>();
        m_CenterOnChild.OnCenterChanged = OnChangePage;
    }

    void OnEnable()
    {
        Init();
        RegistEvent(GameEvent.EventFleet.EVENT_FLEET_RANK_LIST, OnHandleCarTeamList);
    }
    void OnDisable()
    {
        UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_RANK_LIST, OnHandleCarTeamList);
        HideList();
    }

    void Init()
    {
        m_curPage = 0;

        m_elems = CarTeamDataManager.Instance.GetCarTeamRankList();

        // The count is five entries per page, rounded up: 12 entries give 3 pages, and 0 entries
        // give 0 pages, so ShowList draws nothing.
        m_pageCount = Mathf.CeilToInt((float)m_elems.Count / item_num);
        m_showPagePanel.PageCount = m_pageCount;

        ShowList();
        GoMyRankInPage();
        m_txtRankResfreshTime.text = "排行榜上次更新时间: " + (CarTeamDataManager.Instance.rankRefreshTime == 0 ? "未更新" : TimeUtils.GetTimeSince2009(CarTeamDataManager.Instance.rankRefreshTime));
    }

    void ShowList()
    {
        if (m_pageCount == 0)
        {
            return;
        }
        UIFleetRankPage itemGrid;
        for (int i = 0; i < m_pageCount; i++)
        {
            if (!m_itemDic.TryGetValue(i, out itemGrid))
            {
                itemGrid = CreateNewGrid(i);
            }
            itemGrid.gameObject.SetActive(true);
            itemGrid.m_page = i;
            // Every page gets the full data list and slices out its own entries using m_page.
            itemGrid.Show(CarTeamDataManager.Instance.m_RankDataList);
            m_itemDic[i] = itemGrid;
        }

        //重新设置centerChild
        m_CenterOnChild = m_scrollView.GetComponent<UICenterOnChild>();
        m_CenterOnChild.Recenter();
        // After re-centering, the view snaps to the first page; GoMyRankInPage then moves it to
        // the player's page.
        m_CenterOnChild.CenterOn(m_scrollView.transform.GetChild(0));
    }

    UIFleetRankPage CreateNewGrid(int index)
    {
        UIFleetRankPage go = (UIFleetRankPage)Instantiate(m_pagePrefab);
        GameObjectTool.AttachToFatherWithRestore(go.gameObject, m_scrollView.gameObject);
        NGUITools.SetLayer(go.gameObject, m_scrollView.gameObject.layer);
        // Pages sit 2048 units apart on x at a fixed y of 315, so page 2 is at x 4096.
        go.transform.localPosition = new Vector3(0 + 2048 * index*1, 315, 0);
        // OnChangePage parses the index back from this name after the four-character prefix, so
        // the name format must stay as it is.
        go.name = "Page" + index.ToString();
        return go;
    }

    void HideList()
    {
        foreach (var go in m_itemDic.Values)
        {
            go.gameObject.SetActive(false);
        }
    }

    //滑动后调整界面
    void OnChangePage(GameObject arg)
    {
        int index = int.Parse(arg.name.Substring(4));
        if (index == m_curPage)
        {
            return;
        }
        m_curPage = index;
        m_showPagePanel.CurrentPage = m_curPage;
    }
    //翻页按钮回调函数
    void OnClickChangePage(int m_Page)
    {
        m_curPage = m_Page;
        if (m_scrollView.transform.childCount <= 0)
        {
            return;
        }
        m_CenterOnChild.CenterOn(m_scrollView.transform.GetChild(m_curPage));
    }

    //计算自己在哪页
    int GetMyInHowPage()
    {
        int i= (int)(FleetMyData.Instance().rank - CarTeamDataManager.Instance.m_CarTeamRankOffset) + 1;
        // Rank 13 with offset 0 gives i = 14 and page ceil(14/5) = 3, counted from 1. An i equal
        // to 0 maps to the last page, and any page above the count is clamped to it.
        int page = i == 0 ? m_pageCount : Mathf.CeilToInt((float)i / item_num);

        if (page > m_pageCount)
        {
            page = m_pageCount;
        }
        return page;
    }

    //移动到自己所在页
    void GoMyRankInPage()
    {
        // Converts to a zero-based index and keeps it at 0 or above, for example when there are no
        // pages.
        int myInPage = Mathf.Max(0, GetMyInHowPage()-1);
        OnClickChangePage(myInPage);
        m_showPagePanel.CurrentPage = myInPage;
    }
    #endregion

    #region net
    object OnHandleCarTeamList(object pSender)
    {
        Init();
        return null;
    }

    #endregion
}
