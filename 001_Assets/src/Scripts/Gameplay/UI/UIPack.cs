/*
 * Runs the inventory screen. A tab row picks an item category, the matching items are fetched from
 * the user's item manager, and they are shown six per page on pages placed 2500 units apart in a
 * scroll view that UICenterOnChild keeps centred. Page objects are reused rather than made one per
 * page: CreatePage builds at most the first three, UpdateList rebuilds a window around the current
 * page after a data refresh, and CheckPage moves the page left behind to the far side as the user
 * swipes. When opened with a ShowPackAndBackInfo naming both an item type and a part type, the
 * screen becomes a part picker: tabs lock, clicking a part sends an equip request, and a later
 * car-part operation result returns to the caller's screen. Server replies arrive through events
 * registered while the screen is enabled.
 */
using UnityEngine;
using zenvodor.app;
using zenvodor.app.item;
using System.Collections.Generic;
using zenvodor.app.unit;
using zenvodor.app.car;
using zenvodor.protocol;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.award;

public class UIPack: UIBase {

    /// <summary>
    /// Items per page. It also sizes the page window: PAGE_SHOW_NUM / 2 = 3 page objects in
    /// CreatePage and UpdateList, and -PAGE_SHOW_NUM / 4 = -1 (integer division) as UpdateList's
    /// backward offset.
    /// </summary>
    public const int PAGE_SHOW_NUM = 6;     
    private const int MAX_COL = 2;
    private const int MAX_ROW = 4;

    //界面组件
    public GameObject m_scrollView;         //显示内容的滚动节点
    public UIPackPage PagePrefab;

    public GameObject m_nothingTip;         //没有道具提示
    public UILabel m_txtItemNum;            //道具数量
    public ShowCurrentPagePointsControl m_showPageScript;   //页数显示，控制翻页
    public UIToggle[] m_togList;

    //查看信息
    private uint m_mainType;          //查看哪类道具
    private uint m_subType;           //查看哪类道具
    /// <summary>
    /// Category the list is filtered by; set from the clicked tab, or in part-picker mode from the
    /// first matching item config's ParamType in Start.
    /// </summary>
    private uint m_sort;                //只显示该种道具
    /// <summary>
    /// Page count, ceil(m_itemCount / PAGE_SHOW_NUM), recomputed in CheckShow.
    /// </summary>
    private int m_maxPage;              //页数
    private int m_curPage;
    /// <summary>
    /// Page that was centred when CheckPage last ran; comparing it with m_curPage tells CheckPage
    /// which way the user moved.
    /// </summary>
    private int m_beforePage;
    private UICenterOnChild m_CenterOnChild;

    private int m_itemCount;
    private ShowPackAndBackInfo m_saveInfo;
    private DataItemInfo m_curInfo;
    private List<DataItemInfo> m_itemList = new List<DataItemInfo>();

    /// <summary>
    /// Reusable page objects. CreatePage and UpdateList key them by position in the visible window
    /// (0 to 2), while CheckPage stores newly created pages under their page number.
    /// </summary>
    private Dictionary<int, UIPackPage> m_pageDic = new Dictionary<int, UIPackPage>();
    /// <summary>
    /// Tab toggles keyed by category, filled in OnEnable so Start can switch on the tab for m_sort.
    /// </summary>
    private Dictionary<uint, UIToggle> m_togDic = new Dictionary<uint, UIToggle>();

    /// <summary>
    /// Set by ShowUI when opened as a part picker; makes Start derive m_sort from item config and
    /// lock the tabs.
    /// </summary>
    private bool isSift = false;

    private UIToggle m_curUIToggle;
	/// <summary>
	/// Set when CheckShow clamps m_curPage after the page count shrinks; UpdateList consumes it to
	/// recentre on the clamped page.
	/// </summary>
	private bool changeCurPage;
    
    /// <summary>
    /// False in part-picker mode; SetCanClickTog copies it onto every tab toggle's enabled flag.
    /// </summary>
    private bool CanClickTog = true;
    /// <summary>
    /// Visible page transforms in left-to-right order, handed to UICenterOnChild.mTrans; CheckPage
    /// moves entries to the front or back as pages are recycled.
    /// </summary>
    private List<Transform> m_transPage = new List<Transform>();
    /// <summary>
    /// Category per tab, in the same order as m_togList: OnEnable pairs m_togList[t] with
    /// m_togKey[t], so m_togList must hold at most these five toggles.
    /// </summary>
    private List<uint> m_togKey = new List<uint>();
    private void Awake()
    {
        m_togKey.Add((uint)ItemDataManager.Category.kItem_ALL);
        m_togKey.Add((uint)ItemDataManager.Category.KItem_US);
        m_togKey.Add((uint)ItemDataManager.Category.kItem_Chest);
        m_togKey.Add((uint)ItemDataManager.Category.kItem_SOUL);
        m_togKey.Add((uint)ItemDataManager.Category.KItem_TAG);
    }
    // Use this for initialization
    void Start() 
    {
        SetTitle("背包");
        
        //1.创建道具格子
        m_showPageScript.ChangePage = OnClickChangePage;
        m_showPageScript.ShowSwitchButton = true;
        m_showPageScript.PageCount = 0;
        // UICenterOnChild reports the page object it settles on, which OnChangePage turns back
        // into a page number.
        m_CenterOnChild = m_scrollView.GetComponent<UICenterOnChild>();
        m_CenterOnChild.OnCenterChanged = OnChangePage;

        // isSift is only set in ShowUI, so this filter applies only when ShowUI ran before Start.
        // The first item config matching the main and sub type supplies the category, and the tabs
        // are locked.
        if (isSift) 
        {
            List<ItemConfigInfo> infos = DataConfigItem.Singleton().getItemConfigInfoByType(m_mainType, m_subType);
            if(infos != null && infos.Count > 0)
            {
                ItemConfigInfo info_one = infos[0];
                if(info_one != null)
                {
                    m_sort = info_one.ParamType;
                    CanClickTog = false;
                }
            }
        }
        // 改变tog
        UIToggle ut;
        // OnEnable has already filled m_togDic. Switching this tab on fires OnToggleValueChange,
        // which loads the list and builds the pages; if m_sort has no tab, or the tab is already
        // on, nothing is loaded here.
        if (m_togDic.TryGetValue(m_sort, out ut))
        {
            ut.value = true;
        }
    }
    void OnEnable()
    {
        InitButtonMessage(gameObject.transform);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ITEM_OPERATION_RESULT, OnItemOperationResult);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CHEST_EFFECT_LIST, OnHandleReceiveChestEfeectList);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_INDIANA_RESULT, OnHandleRepIndianaResult);

        // Each enable re-adds the change listener, which OnDisable removes again, and rebuilds the
        // category lookup from m_togKey by index.
        for(int t = 0; t < m_togList.Length; t++)
        {
            UIToggle ut = m_togList[t];
            ut.GetComponentInChildren<UILabel>().color = ColorID.TAG_SELECTED;
            EventDelegate.Add(ut.onChange, new EventDelegate.Callback(this.OnToggleValueChange));
            m_togDic[m_togKey[t]] = ut;
        }
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ITEM_OPERATION_RESULT, OnItemOperationResult);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CHEST_EFFECT_LIST, OnHandleReceiveChestEfeectList);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_INDIANA_RESULT, OnHandleRepIndianaResult);

        for(int t = 0; t < m_togList.Length; t++)
        {
            UIToggle ut = m_togList[t];
            EventDelegate.Remove(ut.onChange, new EventDelegate.Callback(this.OnToggleValueChange));
        }
    }

    /// <summary>
    /// Only a ShowPackAndBackInfo is kept. It is kept even when its types are NONE, so the return
    /// button still goes back to its screen, but only a pair of real types turns on part-picker
    /// mode.
    /// </summary>
    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
        if (pSender is ShowPackAndBackInfo)
        {
            m_saveInfo = pSender as ShowPackAndBackInfo;
            if (m_saveInfo != null)
            {
                //编队界面搜索装备
                if (m_saveInfo.mainType != (int)ItemType.ItemType_NONE && m_saveInfo.subType != (int)PartType.PartType_NONE)
                {
                    m_mainType = (uint)m_saveInfo.mainType;
                    m_subType = (uint)m_saveInfo.subType;
                    isSift = true;
                }
            }
        }

    }

    /// <summary>
    /// Reloads the item list and count label, then recomputes the page count. Example: 13 items
    /// give ceil(13 / 6) = 3 pages and a dot spacing of min(100, max(30, 1600 / 3)) = 100; 60 pages
    /// would give 1600 / 60 ≈ 26.7, raised to 30. Nothing further runs if the page count is
    /// unchanged.
    /// </summary>
    private void CheckShow()
    {
        CreateItemDataList();
        ShowPackInfo();
        int page = Mathf.CeilToInt(m_itemCount / (float)PAGE_SHOW_NUM);
        if(page != m_maxPage)
        {
            m_maxPage = page;
            // Zero pages skips the spacing so there is no division by zero; m_curPage then clamps
            // to 0.
            if(m_maxPage != 0)
            {
                m_showPageScript.toggleSpan = Mathf.Min(100f,Mathf.Max(30f,1600f/m_maxPage));
            }
            m_showPageScript.PageCount = m_maxPage;
            // If the current page no longer exists, e.g. page 4 when only 3 pages remain, it moves
            // to the last page (2), and changeCurPage asks UpdateList to recentre there.
            if (m_curPage >= m_maxPage)
            {
                m_curPage = Mathf.Max(0, m_maxPage - 1);
                changeCurPage = true;
            }
            m_showPageScript.CurrentPage = m_curPage;
        }
    }

    private void CreateItemDataList()
    {
        // In part-picker mode the list comes by item and part type, otherwise by the tab category.
        // The returned list is shared with every page through m_itemList.
        if (m_saveInfo != null)
        {
            //编队界面搜索装备
            if (m_saveInfo.mainType != (int)ItemType.ItemType_NONE && m_saveInfo.subType != (int)PartType.PartType_NONE)
            {
                m_itemList = DataUserManager.Singleton().GetItemDataManager().GetItemList(m_mainType, m_subType);
            }
            else
            {
                m_itemList = DataUserManager.Singleton().GetItemDataManager().GetItemListBySort(m_sort);
            }
        }
        else
        {
            m_itemList = DataUserManager.Singleton().GetItemDataManager().GetItemListBySort(m_sort);
        }
        m_itemCount = m_itemList.Count;
    }

    private void ShowPackInfo()
    {
        // The slot text shows the filtered count, with a /100 cap only on the all-items tab, e.g.
        // 13/100. The empty hint uses the whole inventory count, so it stays hidden on an empty
        // tab while other tabs have items.
        int allcount = DataUserManager.Singleton().GetItemDataManager().GetItemCount();
        m_txtItemNum.text = "格子数 : " + m_itemCount + (m_sort == (int)ItemDataManager.Category.kItem_ALL ? "/" + 100 : string.Empty);
        m_nothingTip.SetActive(allcount == 0);
    }

    //创建前3页
    private void CreatePage()
    {
        // Hides every cached page and rebuilds pages 0 to 2 (fewer if m_maxPage is smaller) at x =
        // 0, 2500 and 5000. The "page" + number name is what OnChangePage parses and
        // OnClickChangePage looks up.
        HideList();
        m_transPage.Clear();
        if (m_maxPage <= 0)
        {
            return;
        }
        UIPackPage item = null;
        for (int i = 0; i < PAGE_SHOW_NUM / 2; i++)
        {
            if(i >= m_maxPage)
            {
                break;
            }

            if(!m_pageDic.TryGetValue(i,out item))
            {
                item = CreateNewGrid();
                m_pageDic[i] = item;
            }
            item.name = "page" + i;
            item.gameObject.SetActive(true);
            item.m_clickFun = OnClickItem;
            item.m_page = i;
            // Each page reads its six items straight from this shared list.
            item.m_itemList = m_itemList;
            item.transform.localPosition = new Vector3(2500 * i, -45, 0f);
            item.Show();
            m_transPage.Add(item.transform);
        }
		// The centring component works only on the transforms listed here, in this order.
		m_CenterOnChild.mTrans = m_transPage;
        m_CenterOnChild.Recenter();
    }

    private void HideList()
    {
        // Parks every cached page at the origin and hides it; callers then reactivate only the
        // pages they need.
        foreach (int key in m_pageDic.Keys)
        {
            m_pageDic[key].gameObject.SetActive(false);
            m_pageDic[key].transform.localPosition = new Vector3(0,0,0);
        }
    }

    // 翻页更新
    private void UpdateList()
    {
        HideList();
        m_transPage.Clear();
        if (m_maxPage <= 0)
        {
            return;
        }
        UIPackPage item = null;
        int now = 0;
        // Window start relative to the current page: -2 on the last page, 0 on the first,
        // otherwise -6 / 4 = -1. With 5 pages this shows pages 2-4 on page 4, 1-3 on page 2 and
        // 0-2 on page 0. Offsets outside 0..m_maxPage-1 are skipped, so with 2 pages, on page 1,
        // only pages 0 and 1 appear.
        int start = m_curPage + 1 == m_maxPage ? -2 : m_curPage == 0 ? 0 : -PAGE_SHOW_NUM / 4;
        for (int i = 0, j = start; i < PAGE_SHOW_NUM / 2; i++, j++)
        {
            int newPage = m_curPage + j;
            if (newPage < 0 || newPage >= m_maxPage)
            {
                continue;
            }
            // Cache slots fill in order, because now counts only pages actually shown, so skipped
            // offsets leave no gaps.
            if (!m_pageDic.TryGetValue(now, out item))
            {
                item = CreateNewGrid();
                m_pageDic[now] = item;
            }
            item.name = "page" + newPage;
            item.gameObject.SetActive(true);
            item.m_clickFun = OnClickItem;
            item.m_page = newPage;
            item.m_itemList = m_itemList;
            item.transform.localPosition = new Vector3(2500 * newPage, -45, 0f);
            item.Show();
            m_transPage.Add(item.transform);
            now++;
        }
		m_CenterOnChild.mTrans = m_transPage;
        m_CenterOnChild.Recenter();
        // Runs after the pages exist, since OnClickChangePage finds its target by child name.
        if (changeCurPage)
        {
            changeCurPage = false;
            OnClickChangePage(m_curPage);
        }
    }

    private UIPackPage CreateNewGrid()
    {
        // Instantiates a page under the scroll view and gives it the scroll view's layer.
        UIPackPage go = (UIPackPage)Instantiate(PagePrefab);
        GameObjectTool.AttachToFatherWithRestore(go.gameObject, m_scrollView.gameObject);
        NGUITools.SetLayer(go.gameObject, m_scrollView.layer);
        return go;
    }

    //道具被点击
    private object OnClickItem(object arg)
    {
        // UIPackItem passes itself as the argument; empty cells carry null info and are ignored.
        // The return value is always null.
        UIPackItem pItem = arg as UIPackItem;
        if (pItem == null || pItem.info == null)
        {
            return null;
        }

        m_curInfo = pItem.info;
        //打开道具详情--编队
        if (m_saveInfo != null)
        {
            // In part-picker mode a click only ever equips, and only parts; no detail box opens.
            if (m_saveInfo.mainType != (int)ItemType.ItemType_NONE && m_saveInfo.subType != (int)PartType.PartType_NONE)
            {
                if (m_curInfo.isPart)
                {
                    OnEquip();
                }
                return null;
            }
        }

        //使用宝箱
        if (m_curInfo.isChest)
        {
            // Chests are used one at a time straight from the bag instead of opening a detail box.
            ItemDataManager.Instance.ReqUseItem(m_curInfo, 1, true);
        }
        else
        {
            ShowUIInfo sendInfo = new ShowUIInfo();
            // Car pieces whose part type lies between Cpu and Power open the compose box when a
            // compose entry exists for the item ID; everything else opens the plain info box.
            if (m_curInfo.itemConfig.MainType == (uint)ItemType.ItemType_CARPEICE &&
                m_curInfo.itemConfig.SubType >= (uint)PartType.PartType_Cpu &&
                m_curInfo.itemConfig.SubType <= (uint)PartType.PartType_Power)
            {
                ComposeConfigInfo compose = DataConfigCompose.Singleton().getConfigInfo(m_curInfo.itemConfig.ID);
                if (compose == null)
                {
                    sendInfo.UIName = "UIItemInfoBox";
                }
                else
                {
                    sendInfo.UIName = "UIItemComposeBox";
                }
            }
            else
            {
                sendInfo.UIName = "UIItemInfoBox";
            }
            sendInfo.pSender = m_curInfo;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, sendInfo);
        }

        return null;
    }

    //滚动结束后响应
    void OnChangePage(GameObject arg)
    {
        // Page objects are named "page" + number, so Substring(4) strips the four-letter prefix:
        // "page7" gives 7. Any other name makes int.Parse throw.
        int page = int.Parse(arg.name.Substring(4));      
        // Pages beyond the count are ignored, as is re-centring on the current page.
        if(page == m_curPage || page >= m_maxPage)
        {
            return;
        }
        m_curPage = page;
        m_showPageScript.CurrentPage = m_curPage;
        CheckPage();
    }

    private void CheckPage()
    {
        // Keeps a page on each side of the current one by recycling the page object two steps
        // behind. Swiping forward from 1 to 2 with 5 pages renames page0 to page3, moves it to x =
        // 7500, refills it and moves it to the end of m_transPage. Swiping back from 3 to 2 turns
        // page4 into page1 and moves it to the front.
        if(m_beforePage == m_curPage)
        {
            return;
        }
        // Pages are found by full hierarchy path, so renaming any object along this path stops the
        // recycling.
        string pageName = "UIPack/Panel/MainPanel/ScrollView/page";
        if(m_curPage > m_beforePage)
        {
            int newPage = m_curPage + 1;
            if(newPage < m_maxPage)
            {
                GameObject beforeGo = GameObject.Find(pageName + (m_beforePage - 1));
                if (beforeGo != null)
                {
                    UIPackPage beforeItem = beforeGo.GetComponent<UIPackPage>();
                    if (beforeItem != null)
                    {
                        beforeItem.m_page = newPage;
                        AddChildToScrollView(beforeItem, newPage);
                        beforeItem.Show();

                        int ind = m_transPage.IndexOf(beforeItem.transform);
                        if (ind != -1)
                        {
                            m_transPage.RemoveAt(ind);
                            m_transPage.Add(beforeItem.transform);
                            m_CenterOnChild.mTrans = m_transPage;
                        }
                    }
                }
                // A fresh page is created only if no object already carries the new page's name.
                GameObject newGo = GameObject.Find(pageName + newPage);
                if (newGo == null)
                {
                    UIPackPage item;
                    if (!m_pageDic.TryGetValue(newPage, out item))
                    {
                        item = CreateNewGrid();
                    }
                    AddChildToScrollView(item, newPage);
                    item.gameObject.SetActive(true);
                    item.m_clickFun = OnClickItem;
                    item.m_page = newPage;
                    item.m_itemList = m_itemList;
                    item.Show();
                    m_pageDic[newPage] = item;

                    m_transPage.Add(item.transform);
                    m_CenterOnChild.mTrans = m_transPage;
                }
            }

        }
        else
        {
            int newPage = m_curPage - 1;
            if(newPage >= 0)
            {
                GameObject afterGo = GameObject.Find(pageName + (m_beforePage + 1));
                if (afterGo != null)
                {
                    UIPackPage afterItem = afterGo.GetComponent<UIPackPage>();
                    if (afterItem != null)
                    {
                        afterItem.m_page = newPage;
                        AddChildToScrollView(afterItem, newPage);
                        afterItem.Show();

                        int ind = m_transPage.IndexOf(afterItem.transform);
                        if (ind != -1)
                        {
                            m_transPage.RemoveAt(ind);
                            m_transPage.Insert(0, afterItem.transform);
                            m_CenterOnChild.mTrans = m_transPage;
                        }
                    }
                }
            }
        }
        // Updated even when nothing was recycled, so the next comparison starts from the page now
        // centred.
        m_beforePage = m_curPage;
    }

    private void AddChildToScrollView(UIPackPage ui_page,int index)
    {
        // Positions follow the page number, 2500 units apart with the same -45 y offset CreatePage
        // and UpdateList use; the name must stay "page" + number for the lookups.
        ui_page.transform.localPosition = new Vector3(2500 * index, -45, 0f);
        ui_page.name = "page" + index;
    }

	// 调用该函数可以快速定位到某一页
	private void OnClickChangePage(int m_Page)
	{
		// FindChild searches only the scroll view's direct children, where every page object
		// lives.
		Transform target_transform = m_scrollView.transform.FindChild("page" + m_Page);
		m_CenterOnChild.CenterOn(target_transform);
	}
	
    // tog 改变监听
    private void OnToggleValueChange()
    {
        UIToggle ut = UIToggle.current;
		
        // onChange fires for the toggle turning off as well as the one turning on; only the newly
        // checked one continues, and re-checking the current tab does nothing.
        if (!ut.value)
        {
            return;
        }
        if (m_curUIToggle != null && (m_curUIToggle == ut)) 
        {
            return;
        }
        if (m_curUIToggle != null)
        {
            m_curUIToggle.GetComponentInChildren<UILabel>().color = ColorID.TAG_SELECTED;
        }
        m_curUIToggle = ut;
        m_curUIToggle.GetComponentInChildren<UILabel>().color = ColorID.TAG_SELECTED;

        // 点击的是哪一个tog的判断
        switch (ut.name)
        {
            case "Tab 1":
                m_sort = (uint)ItemDataManager.Category.kItem_ALL;
                break;
            case "Tab 2":
                m_sort = (uint)ItemDataManager.Category.KItem_US;
                break;
            case "Tab 3":
                m_sort = (uint)ItemDataManager.Category.kItem_Chest;
                break;
            case "Tab 4":
                m_sort = (uint)ItemDataManager.Category.kItem_SOUL;
                break;
            case "Tab 5":
                m_sort = (uint)ItemDataManager.Category.KItem_TAG;
                break;
        }
        // Order matters: CheckShow sets m_maxPage and m_itemList before CreatePage builds pages
        // from them.
        CheckShow();
        CreatePage();
		if(m_scrollView.transform.childCount > 0)
		{
	        // Centres on the scroll view's first child in hierarchy order.
	        m_CenterOnChild.CenterOn(m_scrollView.transform.GetChild(0));
		}
        SetCanClickTog();
    }

    //点击 装备 按钮
    private void OnEquip()
    {
        LogManager.Log("按钮注册成功：点击装备按钮！");

        // Checks run in order: car, then selection, then the item must be a car part. Each failure
        // shows a two-second tip and sends nothing.
        if (m_saveInfo == null || m_saveInfo.carInfo == null)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIPTEXT, new UITipTextShowInfo("没有赛车信息", 2f));
            return;
        }

        if (m_curInfo == null)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIPTEXT, new UITipTextShowInfo("没有选中道具", 2f));
            return;
        }

        if ((ItemType)m_curInfo.itemConfig.MainType != ItemType.ItemType_CARPART)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIPTEXT, new UITipTextShowInfo("道具不可装备", 2f));
            return;
        } 

        // Moves the item from the player's generic bag slot to the car's equipment bag; the target
        // slot is SubType - 1, e.g. SubType 3 goes to slot 2.
        ItemEquip rev = new ItemEquip();
        //操作单位ID
        rev.src_unit_id = new UnitID();
        rev.src_unit_id.type = UnitType.UNIT_PLAYER;
        rev.src_unit_id.innerUnion.player.char_idx = DataUserManager.Singleton().GetUserInfo().ID;
        //操作单位源包裹
        rev.scr_group = ItemGroupID.eIGI_GENERIC;
        //操作单位包裹里的空位
        rev.scr_index = m_curInfo.elem.slot_idx;

        //目标单位ID
        rev.dst_unit_id = new UnitID();
        rev.dst_unit_id.type = UnitType.UNIT_CAR;
        rev.dst_unit_id.innerUnion.car.car_idx = m_saveInfo.carInfo.m_Data.m_UniID;
        //目标单位的包裹
        rev.dst_group = ItemGroupID.eIGI_EQUIPMENT;
        //目标包裹里的空位
        rev.dst_index = (ushort)(m_curInfo.itemConfig.SubType - 1);
        rev.ToBin();
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_EQUIP, rev);
    }

    //返回
    private void OnClickReturn()
    {
        LogManager.Log("返回！");
        // With save info, returns to the caller's screen with the car, the part position (subType
        // - 1, matching OnEquip's slot) and the tab it came from; otherwise it just hides this
        // screen. Save info is cleared either way, which ends part-picker mode for
        // CreateItemDataList and OnClickItem.
        if (m_saveInfo != null)
        {
            ShowUIInfo SendInfo = new ShowUIInfo();
            SendInfo.UIName = m_saveInfo.backScreenId;

            PartScreenParamInfo info = new PartScreenParamInfo();
            info.carInfo = m_saveInfo.carInfo;
            info.partPos = m_saveInfo.subType - 1;
            info.selectType = m_saveInfo.backTab;
            SendInfo.pSender = info;

            // 发送界面显示信息
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, SendInfo);
        }
        else
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIPack");
        }
        m_saveInfo = null;
    }

    private object OnItemOperationResult(object pSender)
    {
        // When the save info's type is car part, any item operation result closes the picker
        // through OnClickReturn; otherwise the list, page count and visible pages are rebuilt
        // around the current page.
        if (m_saveInfo != null && m_saveInfo.mainType == (int)ItemType.ItemType_CARPART)
        {
            OnClickReturn();
            return null;
        }
        CheckShow();
        UpdateList();
        return null;
    }

    // 接受到使用效果列表
    private object OnHandleReceiveChestEfeectList(object pSender)
    {
        // Each reward entry is converted by ChangeUseEffect. An item entry with value above 1 is
        // split into that many entries of value 1, e.g. value 3 becomes three single entries;
        // other entries pass through unchanged. The list then opens UIGetReward.
        RepChestEffectList info = pSender as RepChestEffectList;

        List<RewardElemInfo> awardInfo = new List<RewardElemInfo>();
        for (int i = 0; i < info.amount; i++)
        {
            RewardElemInfo elem = new RewardElemInfo();
            elem.ChangeUseEffect(info.elems[i]);
            if(elem.isItem && elem.value > 1)
            {
                for(int j = 0; j < elem.value; j++)
                {
                    RewardElemInfo item = new RewardElemInfo();
                    item.type = elem.type;
                    item.id = elem.id;
                    item.value = 1;
                    awardInfo.Add(item);
                }
            }
            else
            {
                awardInfo.Add(elem);
            }
            
        }

        ShowUIInfo SendInfo = new ShowUIInfo();
        SendInfo.UIName = "UIGetReward";
        SendInfo.pSender = awardInfo;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, SendInfo);

        return null;
    }

    // 接受到使用夺宝符结果列表
    private object OnHandleRepIndianaResult(object pSender)
    {
        // Same expansion as the chest handler, applied to the RepIndianaResultList entries.
        RepIndianaResultList info = pSender as RepIndianaResultList;

        List<RewardElemInfo> awardInfo = new List<RewardElemInfo>();
        for (int i = 0; i < info.amount; i++)
        {
            RewardElemInfo elem = new RewardElemInfo();
            elem.ChangeUseEffect(info.elems[i]);
            if (elem.isItem && elem.value > 1)
            {
                for (int j = 0; j < elem.value; j++)
                {
                    RewardElemInfo item = new RewardElemInfo();
                    item.type = elem.type;
                    item.id = elem.id;
                    item.value = 1;
                    awardInfo.Add(item);
                }
            }
            else
            {
                awardInfo.Add(elem);
            }
        }

        ShowUIInfo SendInfo = new ShowUIInfo();
        SendInfo.UIName = "UIGetReward";
        SendInfo.pSender = awardInfo;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, SendInfo);

        return null;
    }

    private void SetCanClickTog()
    {
        // In part-picker mode this disables every tab so the category chosen in Start cannot
        // change; otherwise it re-enables them.
        bool canClickTog = CanClickTog;
        for (int i = 0; i < m_togList.Length; i++ )
        {
            UIToggle ug = m_togList[i];
            ug.enabled = canClickTog;
        }
    }
}
