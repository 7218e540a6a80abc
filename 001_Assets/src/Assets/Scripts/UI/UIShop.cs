/*
 * Runs the shop screen, which shows items from the shop config for the selected currency tab in
 * horizontally paged grids of three items each. For the car shop type it uses the model config
 * list instead. Start builds the tab list, wires the paging callbacks and calls showShop.
 * showShopByType filters the items, counts the pages and lets createList add or remove page
 * objects. InitTargetPage then fills only the centred page and its neighbours. Update polls the
 * title panel and rebuilds the list whenever the selected tab id differs from m_curShopType, and
 * purchase events toggle isBuyingRMB, which is passed to each page as it is filled.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using static zenvodor.protocol.ss2c;

public class UIShop : UIBase
{
    /// <summary>
    /// 最大行数
    /// </summary>
    private const uint maxRow = 1;

    public UILabel m_honor_tf, m_honor_Tip;
    public GameObject m_TitlePanel;
    public GameObject m_ItemListView;
    public GameObject m_GridPrefab;
    public GameObject m_ItemPrefab;
    public GameObject m_mask;

    UIGrid m_grid;
    /// <summary>
    /// Page count, taken as the ceiling of item count / maxCol. The button loops read gridList up
    /// to this index, which is safe because createList leaves gridList.Count equal to it.
    /// </summary>
    int gridCount = 0;
    /// <summary>
    /// Only the parameterless changePage writes this.
    /// </summary>
    int m_CurPage = 0;
    UICenterOnChild m_CenterOnChild;
    ShowCurrentPagePointsControl showPageScript;
    ShowTitlePanel showTitleScript;


    /// <summary>
    /// True between BUY_RMB_START and the end, success or not-finished events. It is handed to
    /// initData so that pages filled later show the same button state.
    /// </summary>
    bool isBuyingRMB;

    private int maxCol = 3;
    private ArrayList m_ItemList = new ArrayList();
    private List<GameObject> gridList = new List<GameObject>();
    private int m_curShopType = (int)ShopType.Shop_Gold;
    private Dictionary<uint, GameObject> m_ItemDic = new Dictionary<uint, GameObject>();

    //标题
    private ArrayList m_titleList = new ArrayList();
    /// <summary>
    /// Flat list for the current tab, holding ShopConfigInfo or ModelConfigInfo entries. Pages take
    /// consecutive slices of it by index.
    /// </summary>
    private ArrayList m_ItemInfoList = new ArrayList();

    public UISprite m_successSprite;

    int currentPage = -2;

    ShowBackInfo m_backInfo;

    /// <summary>
    /// Each handler registered here is removed in OnDisable with the same pair, so events are only
    /// handled while the screen is active.
    /// </summary>
    void OnEnable()
    {
        InitButtonMessage(this.transform);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_MARKET_RESULT, OnShopResultInfo);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_CAR_GIRL_LIST, OnHandleReceiveGirlList);

        RegistEvent(GameEvent.EventShop.BUY_RMB_START, setBtnGray);
        RegistEvent(GameEvent.EventShop.BUY_RMB_END, setBtnNomorl);
        RegistEvent(GameEvent.SysEvent.kMSGIDX_REQ_PAY_SUCCESS, setBtnNomorl);
        RegistEvent(GameEvent.SysEvent.ACT_CARD_PAY_NOT_FINISHED, setBtnNomorl);

        RegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 57u, OnHandleHonorChanged);
    }
    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_MARKET_RESULT, OnShopResultInfo);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_CAR_GIRL_LIST, OnHandleReceiveGirlList);
        UnRegistEvent(GameEvent.EventShop.BUY_RMB_START, setBtnGray);
        UnRegistEvent(GameEvent.EventShop.BUY_RMB_END, setBtnNomorl);
        UnRegistEvent(GameEvent.SysEvent.kMSGIDX_REQ_PAY_SUCCESS, setBtnNomorl);
        UnRegistEvent(GameEvent.SysEvent.ACT_CARD_PAY_NOT_FINISHED, setBtnNomorl);
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 57u, OnHandleHonorChanged);
    }

    /// <summary>
    /// Passes false to every existing page while an RMB purchase runs. setBtnNomorl passes true
    /// once it ends.
    /// </summary>
    private object setBtnGray(object obj)
    {
        isBuyingRMB = true;
        GameObject grid;
        for (int i = 0; i < gridCount; i++)
        {
            grid = gridList[i];
            if (grid != null)
            {
                grid.GetComponent<ShopPageGrid>().setBtnGray(false);
            }
        }
        return null;
    }
    private object setBtnNomorl(object obj)
    {

        isBuyingRMB = false;
        GameObject grid;
        for (int i = 0; i < gridCount; i++)
        {
            grid = gridList[i];
            if (grid != null)
            {
                grid.GetComponent<ShopPageGrid>().setBtnGray(true);
            }
        }
        return null;
    }
    /// <summary>
    /// Only while the car shop is open, this refills and recentres the current page from the page
    /// data.
    /// </summary>
    private object OnHandleReceiveGirlList(object pSender)
    {
        NotifyCarGirlList info = pSender as NotifyCarGirlList;
        if (m_curShopType == (int)ShopType.Shop_Car)
        {
            changePage(currentPage);
        }
        return null;
    }
    private object OnHandleHonorChanged(object pSender)
    {
        m_honor_tf.SlideTo((long)DataUserManager.Singleton().GetUserInfo().honor, 10f);
        return null;
    }
    /// <summary>
    /// On success this records the buy count at the config index found from info.spread. Only
    /// Shop_Mater is rebuilt at once; other tabs read the new counts the next time showShopByType
    /// runs.
    /// </summary>
    private object OnShopResultInfo(object pSender)
    {
        ShopHandleResult info = pSender as ShopHandleResult;
        string msg = string.Empty;
        zenvodor.app.shop.ShopError returnCode = info.err_type;
        switch (returnCode)
        {
            case zenvodor.app.shop.ShopError.SHOP_ERROR_SUCCESS://购买成功
                // The tween is reset before the sprite is enabled so that each success replays
                // from the start.
                m_successSprite.gameObject.GetComponent<TweenScale_Extern>().ResetToBeginning();
                m_successSprite.gameObject.SetActive(true);
                m_successSprite.gameObject.GetComponent<TweenScale_Extern>().PlayForward();
                SoundManager.Singleton().m_SoundEffect.Play("UIShopBuySuccess", -1);
                int index = DataConfigShop.Singleton().getShopConfigInfoIndex(info.spread);
                ShopDataManager.Singleton().updateBuyCount((uint)index, info.itemCount);

                if (m_curShopType == (int)ShopType.Shop_Mater)
                {
                    showShop(m_curShopType);
                }
                break;
            case zenvodor.app.shop.ShopError.SHOP_ERROR_DIAMOND_NOT_ENOUGH://钻石不足
                msg = Localization.Get("SHOP_8");
                break;
            case zenvodor.app.shop.ShopError.SHOP_ERROR_ITEM_CANT_BUY: //该物品不可购买
                msg = Localization.Get("SHOP_9");
                break;
            default:
                break;
        }
        // Result codes other than the two handled ones leave msg empty, so no tip is shown.
        if (msg != string.Empty)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIPTEXT, new UITipTextShowInfo(msg, 2.0f));
        }

        return null;
    }

    //在飘的动画结束后隐藏动画
    public void OnSuccessEffectEnd()
    {
        m_successSprite.gameObject.SetActive(false);
    }

    //返回
    private void OnClickReturn()
    {
        LogManager.Log("返回！");
        if (m_backInfo != null)
        {
            ShowUIInfo info = new ShowUIInfo();
            info.UIName = m_backInfo.backName;
            info.pSender = m_backInfo.backTab;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
        }
        else
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIShop");
        }
    }
    void Start()
    {
        SetTitle(Localization.Get("SHOP_7"));

        m_honor_Tip.text = Localization.Get("SHOP_24");
        m_honor_tf.text = DataUserManager.Singleton().GetUserInfo().honor.ToString();

        m_CenterOnChild = m_ItemListView.GetComponent<UICenterOnChild>();
        m_CenterOnChild.OnCenterChanged += OnCenterChanged; //在这儿直接初始化了

        if (showPageScript == null)
        {
            showPageScript = transform.FindChild("ShowPagePanel").GetComponent<ShowCurrentPagePointsControl>();
        }
        // The page dots call changePage(int) to jump to a page.
        showPageScript.ChangePage = changePage;

        //设定弹出标题的数据；
        getTitleInfoList();

        if (m_TitlePanel != null)
        {
            showTitleScript = m_TitlePanel.GetComponent<ShowTitlePanel>();
        }
        // The tab list must reach the title panel before showShop, which selects a tab by index
        // and reads getCurInfo.
        showTitleScript.setInfoList(m_titleList);

        showShop(m_curShopType);

        m_CenterOnChild.Recenter();
    }
    /// <summary>
    /// Maps the shop type to a tab index that follows the order in getTitleInfoList, falling back
    /// to 0 for other types. It then builds from the selected tab's id, not the type passed in. Its
    /// object signature lets pages use it as callBackFun.
    /// </summary>
    object showShop(object type)
    {
        m_curShopType = (int)type;
        switch (m_curShopType)
        {
            case (int)ShopType.Shop_Diamond:
                showTitleScript.setTabSelectedByIndex(0);
                break;
            case (int)ShopType.Shop_Gold:
                showTitleScript.setTabSelectedByIndex(1);
                break;
            case (int)ShopType.Shop_Mater:
                showTitleScript.setTabSelectedByIndex(2);
                break;
            case (int)ShopType.Shop_Yellow_Diamond:
                showTitleScript.setTabSelectedByIndex(3);
                break;
            default:
                showTitleScript.setTabSelectedByIndex(0);
                break;
        }
        showShopByType(showTitleScript.getCurInfo().id);
        return null;
    }
    private void getTitleInfoList()
    {
        if (m_titleList != null)
        {
            m_titleList = new ArrayList();
        }
        // The order of these adds defines the tab indexes used in showShop.
        m_titleList.Add(getTabInfo(ShopType.Shop_Diamond, Localization.Get("CURRENCY_DIAMOND")));
        m_titleList.Add(getTabInfo(ShopType.Shop_Gold, Localization.Get("CURRENCY_GOLD")));
        m_titleList.Add(getTabInfo(ShopType.Shop_Mater, Localization.Get("SHOP_11")));
    }
    private TitleTabInfo getTabInfo(ShopType id, string title)
    {
        TitleTabInfo info = new TitleTabInfo();
        info.id = (int)id;
        info.title = title;
        return info;
    }

    // Update is called once per frame
    void Update()
    {
        if (showTitleScript != null && showTitleScript.getCurInfo() != null)//如果是在弹出标题的动画中，可能获取的为null；
        {
            // The rebuild runs only when the selection changes, so this poll costs nothing on most
            // frames.
            if (m_curShopType != showTitleScript.getCurInfo().id) //如果弹出标题中选择的和现在的不一致，切换
            {
                m_curShopType = showTitleScript.getCurInfo().id;
                showShopByType(m_curShopType);
            }
        }
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            // Regaining focus rebuilds the current tab, so buy counts and limits are read again.
            showShopByType(m_curShopType);
        }
    }
    /// <summary>
    /// Appends every model config entry; showShopByType clears the list first, so entries are not
    /// duplicated.
    /// </summary>
    void getGirlInfoList()
    {
        {
            int count = DataConfigModel.Singleton().m_InfoList.Count;
            ModelConfigInfo info;
            for (int i = 0; i < count; i++)
            {
                info = DataConfigModel.Singleton().m_InfoList[i] as ModelConfigInfo;

                m_ItemInfoList.Add(info);
            }
        }
    }

    private void showShopByType(int type)
    {
        m_curShopType = type;
        m_ItemInfoList.Clear();

        if (m_curShopType == (int)ShopType.Shop_Car)
        {
            getGirlInfoList();
        }
        else
        {
            //从配置文件中获取数据，物品大类；
            ArrayList arrList = DataConfigShop.Singleton().getShopInfoList(m_curShopType);
            //筛选件能购买的礼包
            m_ItemInfoList = new ArrayList();
            ArrayList changeIDList = new ArrayList();
            {
                ShopConfigInfo info;
                for (int i = 0; i < arrList.Count; i++)
                {
                    info = arrList[i] as ShopConfigInfo;
                    // Entries with a Change_ID are limited: one is kept only while Buy_Count > 0
                    // and the count bought for its Slot is below Buy_Count. For example, with
                    // Buy_Count 1 it shows after 0 buys and drops after 1. Entries without a
                    // Change_ID are always kept.
                    if (info.Change_ID > 0)
                    {
                        if (info.Buy_Count > 0 && ShopDataManager.Singleton().getShopBuyCount((uint)info.Slot) < info.Buy_Count)
                        {
                            m_ItemInfoList.Add(info);
                            changeIDList.Add(info.Change_ID);
                        }
                    }
                    else
                    {
                        m_ItemInfoList.Add(info);
                    }
                }
            }

            // After filtering, each kept limited entry removes the entry whose ID equals its
            // Change_ID, so the limited one replaces it until it sells out.
            for (int i = 0; i < changeIDList.Count; i++)
            {
                checkInfoList((uint)changeIDList[i]);
            }
        }

        // Worked examples: 7 items gives 7/3 = 2 remainder 1, so 3 pages; 6 items gives 2 pages; 0
        // items gives 0 pages.
        gridCount = (m_ItemInfoList.Count % maxCol == 0) ? m_ItemInfoList.Count / maxCol : m_ItemInfoList.Count / maxCol + 1;
        showPageScript.PageCount = gridCount;

        createList();
        // Fills pages 0 and 1, or only page 0 if there is just one page.
        InitTargetPage(0);
        //不知道原因，当只有一个值得时候，内容翻到好多页。。。。
        Invoke("resizeList", 0.03f); //弄个小的延时
    }

    /// <summary>
    /// Removes only the first entry with a matching ID and does nothing if none matches.
    /// </summary>
    void checkInfoList(uint id)
    {
        {
            ShopConfigInfo info;
            for (int j = 0; j < m_ItemInfoList.Count; j++)
            {
                info = m_ItemInfoList[j] as ShopConfigInfo;
                if (info.ID == id)
                {
                    m_ItemInfoList.Remove(info);
                    break;
                }
            }
        }
    }

    void resizeList()
    {
        if (m_ItemListView.transform.childCount > 0)
        {
            m_CenterOnChild.CenterOn(m_ItemListView.transform.GetChild(0));
        }
    }

    /// <summary>
    /// Reuses existing page objects and does not fill them. Extra pages are destroyed from the end
    /// backwards so that the RemoveAt indexes stay valid; for example, going from 5 pages to 3
    /// removes 4 and then 3. Missing pages are then created.
    /// </summary>
    void createList()
    {
        if (gridList.Count > gridCount)
        {
            GameObject go;
            for (int index = gridList.Count - 1; index >= gridCount; index--)
            {
                go = gridList[index];
                UnityEngine.Object.Destroy(go.gameObject);
                go = null;
                gridList.RemoveAt(index);
            }
        }
        // With no items, trimming has already emptied gridList, so nothing is created.
        if (gridCount <= 0)
        {
            return;
        }
        GameObject obj = null;
        for (int index = 0; index < gridCount; index++)
        {
            if (gridList.Count <= index)
            {
                obj = CreateNewGrid(index);
                gridList.Add(obj);
            }
        }
    }

    /// <summary>
    /// The parameter hides the field of the same name. It fills pages max(page-1, 0) through
    /// page+1, stopping at the last page. With 3 pages, page 0 fills 0–1, page 1 fills 0–2 and page
    /// 2 fills 1–2.
    /// </summary>
    void InitTargetPage(int currentPage)
    {
        UIGrid grid = null;
        if (gridList.Count < 1)
        {
            return;
        }
        int startPage = currentPage == 0 ? 0 : currentPage - 1; //开始页数
        int endPage = currentPage + 2 > gridList.Count ? currentPage : currentPage + 1; //结束页数
        int itemOfOneGrid = (int)(maxCol * maxRow); //每个部件中的数量
        ArrayList itemResults;
        int startIndex = 0;

        GameObject go;
        ShopPageGrid scrollComponent;
        for (int i = startPage; i <= endPage; i++)
        {
            go = gridList[i];
            startIndex = i * itemOfOneGrid;
            // Every page before the last takes a full 3 items. The last takes the remainder, or 3
            // when the division is exact; for example, 7 items gives the last page index 6 and
            // count 1.
            if (i < gridCount - 1)
            {
                itemResults = m_ItemInfoList.GetRange(startIndex, itemOfOneGrid);
            }
            else
            {
                int count = m_ItemInfoList.Count % itemOfOneGrid == 0 ? itemOfOneGrid : (m_ItemInfoList.Count % itemOfOneGrid);
                itemResults = m_ItemInfoList.GetRange(startIndex, count);
            }
            scrollComponent = go.GetComponent<ShopPageGrid>();
            // Lets a page switch the shop type through showShop.
            scrollComponent.callBackFun = showShop;
            if (m_curShopType == (int)ShopType.Shop_Car)
            {
                scrollComponent.initGirlData(i, itemResults, m_curShopType);
            }
            else
            {
                scrollComponent.initData(i, itemResults, m_curShopType, isBuyingRMB);
            }
            grid = go.GetComponentInChildren<UIGrid>();
            grid.maxPerLine = maxCol;
            grid.Reposition();
        }


    }

    /// <summary>
    /// CreateNewGrid names each page object after its index, so the name parses to the page number.
    /// </summary>
    void OnCenterChanged(GameObject centerObj)
    {
        currentPage = Convert.ToInt32(centerObj.name);
        InitTargetPage(currentPage);
        showPageScript.CurrentPage = currentPage;
    }

    void changePage(int page)
    {
        LogManager.Log("翻页:" + page);
        currentPage = page;
        InitTargetPage(currentPage);
        if (m_ItemListView.transform.childCount > 0)
        {
            // This assumes the child order matches the gridList indexes.
            m_CenterOnChild.CenterOn(m_ItemListView.transform.GetChild(currentPage));
        }
    }

    GameObject CreateNewGrid(int index)
    {
        GameObject go = (GameObject)GameObject.Instantiate(m_GridPrefab);
        go.name = index.ToString();
        OtherTool.FixTransformParent(m_ItemListView.transform, go.transform);
        // Pages sit 1900 local units apart on x; for example, index 2 is placed at 3800.
        float xpos = ((int)(maxRow) * index) * 1900;
        go.transform.localPosition = new Vector3(xpos, 0f, 0f);
        return go;
    }

    /// <summary>
    /// Returns early when nothing is centred or the page is unchanged; otherwise it only stores the
    /// page in m_CurPage.
    /// </summary>
    void changePage()
    {
        if (m_CenterOnChild == null || m_CenterOnChild.centeredObject == null)
        {
            return;
        }
        int currentPage = int.Parse(m_CenterOnChild.centeredObject.name);
        if (currentPage == m_CurPage)
        {
            return;
        }
        m_CurPage = currentPage;
    }

    /// <summary>
    /// A uint payload sets the shop type directly. ShowBackInfo stores the return target and
    /// chooses Diamond when openTab is 1 and Gold otherwise. Any other payload keeps the current
    /// type. The list itself is built later from that type.
    /// </summary>
    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
        if (pSender is uint)
        {
            m_curShopType = (int)(uint)pSender;
        }
        else if (pSender is ShowBackInfo)
        {
            m_backInfo = pSender as ShowBackInfo;
            if (m_backInfo.openTab == 1)
                m_curShopType = (int)ShopType.Shop_Diamond;
            else
                m_curShopType = (int)ShopType.Shop_Gold;
        }
    }

    public override void HideUI(string Name)
    {
        base.HideUI(Name);
    }
}
