/*
 * Builds the classic race selection screen as horizontal pages of up to four race buttons each,
 * with one UIGrid per page under the scroll view. Start loads the race list and the player's cup
 * count, builds the pages, then wires a page-dot control and a UICenterOnChild. Swiping and dot
 * clicks keep currentPage in sync through OnCenterChanged and ChangePage. Clicking a race opens
 * the level screen with that race's RaceDataInfo, which is found from the button's name.
 */
using UnityEngine;
using System.Collections.Generic;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.scene;

/// <summary>
/// 经典赛
/// </summary>
public class UIClassicRaceSelectionInterface : UIBase
{
    public Object gridPrefab;

    public Object itemPrefab;

    public Object item_AlphaPrefab;

    public GameObject m_ShowPagePanel;

    public UIScrollView scrollView;

    /// <summary>
    /// Screen aspect ratio relative to 4:3, used to space the pages horizontally.
    /// </summary>
    private float scale_x;

    private int gridCount = 0;

    private uint totalCup;

    /// <summary>
    /// Index of the centred page; the page grids are named by this index.
    /// </summary>
    private int currentPage;

    private List<RaceDataInfo> allRaceInfo;

    private UICenterOnChild centerScript;

    private ShowCurrentPagePointsControl showPageScript;

    /// <summary>
    /// Items per grid, which also decides when a new grid starts.
    /// </summary>
    private int m_ColumnLimit = 4;

    private void Start()
    {

        //设置标题
        RaceDataInfo targetInfo = DataConfigRace.Singleton().GetTargetRace((uint)CompetitionType.CT_CLASSICAL, MainType.None);
        if (targetInfo != null)
        {
            SetTitle(targetInfo.Name);
        }
        else
        {
            SetTitle("经典赛");
        }
       
        // Computed before the pages are built, because CreateNewGrid uses it for each page's x
        // position.
        scale_x = GetCurrentZoom();

        //初始化赛事信息
        allRaceInfo = DataConfigRace.Singleton().GetAllRaceInfo(MainType.ClassicRace);
        totalCup = DataUserManager.Singleton().GetUserInfo().cup;

        //初始显示集合
        InitScrollViewItem();
 

        //初始化页码信息
        if (m_ShowPagePanel != null)
        {
            showPageScript = m_ShowPagePanel.GetComponent<ShowCurrentPagePointsControl>();

            // Each page is one grid child of the scroll view, so the child count is the page
            // count.
            showPageScript.PageCount = scrollView.transform.childCount;

            showPageScript.CurrentPage = currentPage;

            showPageScript.ShowSwitchButton = true;

            showPageScript.ChangePage = new ShowCurrentPagePointsControl.ChangePageFunction(ChangePage);
        }

        //自动定位
        centerScript = scrollView.GetComponent<UICenterOnChild>();

        centerScript.Recenter();

        // Centres on the grid at currentPage before OnCenterChanged is subscribed below.
        centerScript.CenterOn(scrollView.transform.GetChild(currentPage));

        centerScript.OnCenterChanged += OnCenterChanged;

        centerScript.mSelectIndex = currentPage;

        LogManager.Log("赛事选择当前页：" + currentPage);

        InitButtonMessage(transform);
    }

    private void Update()
    {
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void OnCenterChanged(GameObject centerObj)
    {
        // Grid names are their page indices, so the centred object's name parses straight to the
        // page number.
        currentPage = System.Convert.ToInt32(centerObj.name);
        showPageScript.CurrentPage = currentPage;
    }

    private void ChangePage(int m_Page)
    {
        currentPage = m_Page;

        centerScript.CenterOn(scrollView.transform.GetChild(currentPage));
    }

    private void ReturnButtonOnClick(object arg)
    {
        LogManager.Log("返回赛事界面！");
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIClassicRacingSelectionInterface");

    }

    private void OnClickReturn()
    {
        ReturnButtonOnClick(null);
    }

    private void InitScrollViewItem()
    {

        if (allRaceInfo.Count == 0)
        {

            Debug.LogError("Waring:NO Race Data!");

            return;
        }

        int itemIndex = 1;

        UIGrid currentGrid = null;

        foreach (RaceDataInfo info in allRaceInfo)
        {
            // A new grid starts on items 1, 5, 9 and so on. E.g. six races give grid 0 with items
            // 1 to 4 and grid 1 with items 5 and 6.
            if (itemIndex % m_ColumnLimit == 1)
            {
                currentGrid = CreateNewGrid(gridPrefab, gridCount, scrollView.transform);
                gridCount++;
                m_ColumnLimit = 4;
                currentGrid.maxPerLine = m_ColumnLimit;
                currentGrid.repositionNow = true;
            }

            GameObject newObject = CreateNewItem(itemPrefab, info.ID, currentGrid.transform);

            RegistNewButtonEvent(newObject);

            UIRacingTypeControl raceTypeControl = newObject.GetComponent<UIRacingTypeControl>();

            raceTypeControl.ShowRaceInfo(info);

            // ButtonID carries the race type as text, while the object name carries the race ID.
            newObject.GetComponent<UIButtonMessage>().ButtonID = info.RaceType.ToString();

            itemIndex++;
        }

        // The last page is padded with placeholder items up to four, so in the six-race example
        // grid 1 gets two placeholders. Placeholders get no click handler.
        if (currentGrid != null && currentGrid.transform.childCount < m_ColumnLimit)
        {
            for (int i = currentGrid.transform.childCount; i < m_ColumnLimit; ++i)
            {
                CreateNewAlphaItem(item_AlphaPrefab, currentGrid.transform);
            }
        }
    }

    private void RegistNewButtonEvent(GameObject arg)
    {
        UIEventListener.Get(arg).onClick = RaceButtonOnClick;
    }

    /// <summary>
    /// 进入赛道界面
    /// </summary>
    /// <param name="raceID"></param>
    private void RaceButtonOnClick(GameObject raceID)
    {

        ShowUIInfo uiInfo = new ShowUIInfo();
        uiInfo.UIName = "UIClassicRacingLevelInterface";
        // Looks up the race by the clicked object's name, which CreateNewItem set to the race ID.
        // The RaceDataInfo found becomes the sender for the level screen.
        uiInfo.pSender = allRaceInfo.Find(p => p.ID == (int.Parse(raceID.name)));

        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, uiInfo);

    }

    private UIGrid CreateNewGrid(Object gridPrefab, int gridIndex, Transform parentTrans)
    {
        if (gridPrefab == null)
        {
            LogManager.Log("Waring:NO Grid Prefab!");

            return null;
        }

        GameObject obj = Instantiate(gridPrefab) as GameObject;
        obj.name = gridIndex.ToString();
        NGUITools.SetLayer(obj, parentTrans.gameObject.layer);
        obj.transform.parent = parentTrans;
        obj.transform.localScale = Vector3.one;

        // Pages sit 2200 units apart, scaled by the aspect ratio and offset by -750. E.g. at
        // 1920x1080 scale_x is about 1.333, so grid 1 lands near x = 2183.
        obj.transform.localPosition = new Vector3(2200 * gridIndex * scale_x - 750f, 14, 0);

        return obj.GetComponent<UIGrid>();
    }

    /// <summary>
    /// 创建新item
    /// </summary>
    /// <param name="itemPrefab"></param>
    /// <param name="itemID"></param>
    /// <param name="parentTrans"></param>
    private GameObject CreateNewItem(Object itemPrefab, uint itemID, Transform parentTrans)
    {
        if (itemPrefab == null)
        {
            Debug.LogError("Waring:NO Item Prefab!");

            return null;
        }

        GameObject newObject = (GameObject)Instantiate(itemPrefab);

        newObject.transform.parent = parentTrans;
        NGUITools.SetLayer(newObject, parentTrans.gameObject.layer);
        newObject.transform.localPosition = Vector3.zero;
        newObject.transform.localScale = Vector3.one;

        newObject.name = itemID.ToString();

        return newObject;
    }

    private GameObject CreateNewAlphaItem(Object item_AlphaPrefab, Transform parentTrans)
    {
        if (item_AlphaPrefab == null)
        {
            LogManager.Log("Waring:NO Item_Alpha Prefab!");
            return null;
        }

        GameObject newObject = (GameObject)Instantiate(item_AlphaPrefab);

        newObject.transform.parent = parentTrans;
        NGUITools.SetLayer(newObject, parentTrans.gameObject.layer);
        newObject.transform.localPosition = Vector3.zero;
        newObject.transform.localScale = Vector3.one;

        newObject.name = "ZAlphaItem";

        return newObject;
    }

    private float GetCurrentZoom()
    {
        Camera uiCamera = GameObject.Find("UICamera_0").camera;

        // Width over height, divided by 4:3. E.g. 1920/1080 = 1.778, divided by 1.333 gives about
        // 1.333; a 4:3 screen gives 1.
        float ratio = (float)uiCamera.pixelWidth / (float)uiCamera.pixelHeight / 1.3333334f;

        return ratio;

    }


}
