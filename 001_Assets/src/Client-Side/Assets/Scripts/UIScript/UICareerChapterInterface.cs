/*
 * Builds a horizontally paged chapter selector. On Start it reads the chapter list and the user's
 * total stars, creates one grid page per four chapters under the scroll view, fills the pages with
 * chapter items and pads the last page with placeholder items. It then links the centering
 * component and the page indicator in both directions: a swipe that changes the centered page
 * updates the indicator through OnCenterChanged, and an indicator button moves the view through
 * ChangePage. Clicking an enterable chapter sends a show-UI event for the map interface, carrying
 * the chapter id parsed back from the item's name.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICareerChapterInterface : UIBase
{
    public Object gridPrefab;
    public Object itemPrefab;
    public Object item_AlphaPrefab;
    public GameObject m_ShowPagePanel;
    public UIScrollView scrollView;
    /// <summary>
    /// Ratio of the screen's width-to-height to 4:3, set in Start and used to space grid pages
    /// horizontally; for example, 1024x768 gives 1.0 and 1920x1080 gives about 1.333.
    /// </summary>
    private float scale_x;

    /// <summary>
    /// Number of chapters per grid page. It is also the modulus that decides when a new page starts
    /// and the count the last page is padded up to.
    /// </summary>
    private int m_ColumnLimit = 4;
    private int gridCount = 0;

    private uint totalStar = 0;                                     // 赛场/事之总积分值
    /// <summary>
    /// Used both as the child index under the scroll view and as the grid name parsed in
    /// OnCenterChanged; these agree because CreateNewGrid names each grid after its page index.
    /// </summary>
    private int currentPage;                                        // 当前章节号（左1、右1）的索引
    private List<ChapterInfo> allChapterInfo = new List<ChapterInfo>();
    private UICenterOnChild centerScript;
    private ShowCurrentPagePointsControl showPageScript;

    // Use this for initialization
    void Start()
    {
        SetTitle("生涯赛");
        scale_x = GetCurrentZoom();
        allChapterInfo = DataConfigChapter.Singleton().allChapterInfo;
        totalStar = DataUserManager.Singleton().GetUserInstance().GetTotalStar();
        // Must run before the page count and GetChild calls below, because those rely on the grids
        // this call creates.
        InitScrollViewItem();
        if (m_ShowPagePanel != null)
        {
            showPageScript = m_ShowPagePanel.GetComponent<ShowCurrentPagePointsControl>();
            showPageScript.PageCount = scrollView.transform.childCount;
            showPageScript.CurrentPage = currentPage;
            showPageScript.ShowSwitchButton = true;
            showPageScript.ChangePage = ChangePage;
        }
        centerScript = scrollView.GetComponent<UICenterOnChild>();
        centerScript.Recenter();
        centerScript.CenterOn(scrollView.transform.GetChild(currentPage));
        centerScript.OnCenterChanged += OnCenterChanged;
        centerScript.mSelectIndex = currentPage;
        LogManager.Log("赛事选择当前页：" + currentPage);
    }
    // Update is called once per frame
    void Update()
    {

    }
    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    private void OnCenterChanged(GameObject centerObj)
    {
        // Grid names are the page indices assigned in CreateNewGrid. Convert.ToInt32 throws if a
        // centered child has a non-numeric name.
        currentPage = System.Convert.ToInt32(centerObj.name);
        showPageScript.CurrentPage = currentPage;
    }
    private void ChangePage(int m_Page)
    {
        currentPage = m_Page;
        centerScript.CenterOn(scrollView.transform.GetChild(currentPage));
    }
    private void SwitchToCarTeamInterface(int index, System.Object vObj)
    {
        LogManager.Log("切换到车队界面！");
        if (index == 0)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIFleet2");
        }
    }

    /// <summary>
    /// 点击UI界面回退按钮
    /// </summary>
    void OnClickReturn()
    {
        LogManager.Log("返回！");
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UICareerChapterInterface");
    }

    #region GRID

    /// <summary>
    /// 初始化 ScrollView 中 Grid 及其 Item
    /// </summary>
    private void InitScrollViewItem()
    {

        if (allChapterInfo.Count == 0)
        {
            Debug.LogError("Waring:NO Race Data!");
            return;
        }
        int t = 1;
        UIGrid lastGrid = null;
        foreach (ChapterInfo item in allChapterInfo)
        {
            // t counts from 1, so with four columns t % 4 == 1 holds at t = 1, 5, 9 and so on.
            // Chapters 1–4 go on page 0, chapters 5–8 on page 1, and so on.
            if (t % m_ColumnLimit == 1)
            {
                lastGrid = CreateNewGrid(gridPrefab, gridCount, scrollView.transform);
                gridCount++;
                // Resets the limit to four and sets the grid to one row of four, so the layout
                // matches the modulus above.
                m_ColumnLimit = 4;
                lastGrid.maxPerLine = 4;
                lastGrid.repositionNow = true;
            }
            // The item is named after the chapter ID because ChapterButtonOnClick parses that name
            // back into the id it sends.
            GameObject itemobj = CreateNewItem(itemPrefab, item.ID, lastGrid.transform);
            RegistNewButtonEvent(itemobj);
            UIChapterItemControl itemControl = itemobj.GetComponent<UIChapterItemControl>();
            // t is the chapter's 1-based position in the list, not its ID.
            itemControl.ShowRaceInfo(t, item, totalStar);
            t++;
        }

        // 补空站位
        if (lastGrid != null && lastGrid.transform.childCount < m_ColumnLimit)
        {
            for (int i = lastGrid.transform.childCount; i < m_ColumnLimit; i++)
            {
                // Placeholders get no click listener, so they only fill the row and do not respond
                // to taps.
                CreateNewAlphaItem(item_AlphaPrefab, lastGrid.transform);
            }
        }
    }

    private void RegistNewButtonEvent(GameObject arg)
    {
        UIEventListener.Get(arg).onClick = ChapterButtonOnClick;
    }

    private void ChapterButtonOnClick(GameObject item)
    {
        // Chapters the item control marks as not enterable ignore the click.
        if (!item.GetComponent<UIChapterItemControl>().canEntry)
        {
            return;
        }
        int chapterId = int.Parse(item.name);
        ShowUIInfo showinfo = new ShowUIInfo();
        showinfo.UIName = "UICareerMapInterface";
        showinfo.pSender = chapterId;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showinfo);
        LogManager.Log("canEntry:" + chapterId);
    }
    #endregion

    #region ~~~~~~~~工具类~~~~~~~~

    /// <summary>
    /// 生成一个Grid
    /// </summary>
    /// <returns>The new grid.</returns>
    /// <param name="gridPrefab">Grid prefab.</param>
    /// <param name="gridIndex">赋予 Grid 的 Id </param>
    /// <param name="parentTrans">父节点.</param>
    private UIGrid CreateNewGrid(Object gridPrefab, int gridIndex, Transform parentTrans)
    {
        if (gridPrefab == null)
        {
            LogManager.Log("Waring:NO Grid Prefab!");
            return null;
        }

        GameObject gridInstance = Instantiate(gridPrefab) as GameObject;
        gridInstance.name = gridIndex.ToString();
        NGUITools.SetLayer(gridInstance, parentTrans.gameObject.layer);
        gridInstance.transform.parent = parentTrans;
        gridInstance.transform.localScale = Vector3.one;
        // Each page is offset by 2200 units scaled by the aspect ratio and shifted left by 750.
        // With scale_x = 1.333, page 0 sits at x = -750 and page 1 at about 2183.
        gridInstance.transform.localPosition = new Vector3(2200 * gridIndex * scale_x - 750, -76, 0);
        return gridInstance.GetComponent<UIGrid>();
    }

    /// <summary>
    /// 生成一个Item
    /// </summary>
    /// <returns>The new item.</returns>
    /// <param name="itemPrefab">Item prefab.</param>
    /// <param name="itemID">Chapter Id.</param>
    /// <param name="parentTrans">父节点.</param>
    private GameObject CreateNewItem(Object itemPrefab, uint itemID, Transform parentTrans)
    {
        if (itemPrefab == null)
        {
            Debug.LogError("Waring:NO Item Prefab!");
            return null;
        }
        GameObject itemInstance = (GameObject)Instantiate(itemPrefab);
        itemInstance.transform.parent = parentTrans;
        NGUITools.SetLayer(itemInstance, parentTrans.gameObject.layer);
        itemInstance.transform.localPosition = Vector3.zero;
        itemInstance.transform.localScale = Vector3.one;
        itemInstance.name = itemID.ToString();
        return itemInstance;
    }
    
    private GameObject CreateNewAlphaItem(Object item_AlphaPrefab, Transform parentTrans)
    {
        if (item_AlphaPrefab == null)
        {
            LogManager.Log("Waring:NO Item_Alpha Prefab!");
            return null;
        }
        GameObject item_AlphaInstance = (GameObject)Instantiate(item_AlphaPrefab);
        item_AlphaInstance.transform.parent = parentTrans;
        NGUITools.SetLayer(item_AlphaInstance, parentTrans.gameObject.layer);
        item_AlphaInstance.transform.localPosition = Vector3.zero;
        item_AlphaInstance.transform.localScale = Vector3.one;
        item_AlphaInstance.name = "ZAlphaItem";
        return item_AlphaInstance;
    }

    private float GetCurrentZoom()
    {
        Camera FirstCamera = GameObject.Find("UICamera_0").camera;
        // Dividing the pixel aspect ratio by 4/3 gives 1.0 on a 4:3 screen and larger values on
        // wider screens.
        float WidthZoom = (float)FirstCamera.pixelWidth / (float)FirstCamera.pixelHeight / (4f / 3f);
        return WidthZoom;
    }
    #endregion
}
