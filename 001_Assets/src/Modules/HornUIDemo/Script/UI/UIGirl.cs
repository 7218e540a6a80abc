/*
 * Shows the model config list from DataConfigModel as a strip of reusable UIGirlItem2 views in a
 * grid inside a scroll view. Awake takes the list. OnEnable and regaining focus build or reuse one
 * item per entry, lay out the grid and scroll to the offset that ShowUI worked out from a model
 * ID. The first Update measures the clip region once to set the item spacing and centre the grid,
 * unless a UIStretch on the scroll view is enabled. OnDisable hides the items but keeps them for
 * reuse.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static zenvodor.protocol.ss2c;



public class UIGirl : UIBase
{
    public UIGrid m_myGrid;
    public UIScrollView m_scrollView;
    public UIGirlItem2 m_ItemPrefab;

    private List<ModelConfigInfo> m_girlList = new List<ModelConfigInfo>();
    /// <summary>
    /// Keyed by index into m_girlList, so each item is made once and then reused.
    /// </summary>
    private Dictionary<int, UIGirlItem2> m_itemDic = new Dictionary<int, UIGirlItem2>();
    private int m_pageCount;
    private bool needCheck = true;
    private int pageShowCount = 3; //页面每次运行的数目
    private int scrollTo; //每次点击到的看哪个
    private float itemW, itemSpace;

    public static int item_num = 3;

    void Start()
    {
        SetTitle("女郎");
        ModelSpeakConfigInfo info = DataConfigModelSpeak.Singleton().GetRandomInfo(1);
        if (info != null)
        {
            SoundManager.Singleton().m_SoundGirls.Play(info.File);
        }
    }

    void Awake()
    {
        m_girlList = DataConfigModel.Singleton().m_typeList;
        // Whole pages of item_num entries, rounded up: 7 entries give 3 pages.
        m_pageCount = Mathf.CeilToInt((float)m_girlList.Count / item_num);
    }

    void Update()
    {
        if (!needCheck)
            return;
        // Cleared before the stretch test, so measuring is tried only on the first Update,
        // whatever the result.
        needCheck = false;
        if (!m_scrollView.GetComponent<UIStretch>().enabled)
        {
            m_scrollView.ResetPosition();
            m_scrollView.ResetPosToBegin();
            GetPageShowCount();
        }
    }

    void GetPageShowCount()
    {
        if (m_scrollView.panel == null)
            return;
        Vector4 ClipRgn = m_scrollView.panel.baseClipRegion;
        float widthReal = ClipRgn.z;
        // itemW comes from the first child's m_base width; with no children it keeps its old
        // value.
        if (m_myGrid.transform.childCount > 0)
        {
            Transform tran = m_myGrid.transform.GetChild(0);
            if (tran != null)
            {
                itemW = tran.GetComponent<UIGirlItem2>().m_base.width;
            }
        }
        int tranChildCount = m_myGrid.transform.childCount;  
        pageShowCount = 0;
        // Counts children from index 0 up to the first one whose local x is past the clip width.
        for (int i = 0; i < tranChildCount; i++)
        {
            Transform tran = m_myGrid.transform.GetChild(i);
            if (tran == null)
                break;
            if (tran.localPosition.x > ClipRgn.z)
                break;
            pageShowCount++;
        }
        // The leftover width is spread over the gaps between visible items. Max(1, …) stops a
        // divide by zero when one or no item is visible. Example: clip width 900, itemW 200, 4
        // visible items gives (900 − 800) / 3 ≈ 33.3.
        itemSpace = (widthReal - pageShowCount * itemW) / Mathf.Max(1, pageShowCount - 1);
        m_myGrid.cellWidth = (itemSpace + itemW);
        LogManager.Log("<color=yellow>item space ==== :" + itemSpace + "</color>");
        float gridRealWidth = itemW * pageShowCount + itemSpace * Mathf.Max(0, pageShowCount - 1);
        // Following the same example, the grid spans 900, so it moves left by 450 − 100 = 350 to
        // centre the row.
        float moveLeft = gridRealWidth / 2 - itemW / 2;
        m_myGrid.transform.localPosition = new Vector3(-moveLeft, 0, 0);
    }

    public override void ShowUI(object pSender)
    {
        if (pSender is UInt32)
        {
            UInt32 modelID = (UInt32)pSender;
            var config = DataConfigModel.Singleton().GetModelConfigInfo(modelID);
            if (config != null)
            {
                int index = DataConfigModel.Singleton().m_typeList.IndexOf(config);
                // Gives a zero-or-negative offset for ShowList. With pageShowCount 3, index 5
                // gives −3, while index 1 gives 1, which is capped at 0.
                scrollTo = Mathf.Min(-index + pageShowCount - 1, 0);
            }
        }
    }

    void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.kMSGIDX_CAR_GIRL_LIST, OnHandleReceiveGirlList);
        SoundManager.Singleton().m_SoundBackground.PlayGrilSoundBackground();
        ShowList();
        // Invoke calls by method name after 0.2 s, so the names must match the methods below.
        Invoke("initButtonMess", 0.2f);
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            ShowList();
            Invoke("ResetScrollview", 0.2f);
        }
    }

    void ResetScrollview()
    {
        m_scrollView.ResetPosition();
    }

    void initButtonMess()
    {
        InitButtonMessage(transform);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_CAR_GIRL_LIST, OnHandleReceiveGirlList);
        HideList();
    }
    void ShowList()
    {
        UIGirlItem2 item;
        for (int i = 0; i < m_girlList.Count; i++)
        {
            if (!m_itemDic.TryGetValue(i, out item))
            {
                item = CreateNewItem(i);
                item.name = "Girl" + i;
                m_itemDic[i] = item;
            }
            item.gameObject.SetActive(true);
            item.ShowInfo(m_girlList[i]);
            UIButtonMessage up = item.m_btnUp.GetComponent<UIButtonMessage>();
            if (up != null)
            {
                // Adding a string and a char joins them as text, so i = 3 gives "GirlItem_upgrade
                // _3".
                up.ButtonID = "GirlItem_upgrade" + ' ' + '_' + i;
            }
        }

        m_myGrid.Reposition();
        // Uses the scrollTo set by ShowUI, or 0 if none was set.
        m_scrollView.ScrollTo(scrollTo, false);

    }

    void HideList()
    {
        foreach (UIGirlItem2 item in m_itemDic.Values)
        {
            item.gameObject.SetActive(false);
        }
    }

    private UIGirlItem2 CreateNewItem(int index)
    {
        UIGirlItem2 item = (UIGirlItem2)UnityEngine.Object.Instantiate(m_ItemPrefab);
        // Parenting to the grid and copying its layer lets Reposition and the panel treat the new
        // item like the rest.
        GameObjectTool.AttachToFatherWithRestore(item.gameObject, m_myGrid.gameObject);
        NGUITools.SetLayer(item.gameObject, m_myGrid.gameObject.layer);
        return item;
    }

    void OnClickReturn()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIGirl");
        SoundManager.Singleton().m_SoundBackground.PlaySoundBackground(1000);
    }

    private object OnHandleReceiveGirlList(object pSender)
    {
        NotifyCarGirlList nofity = pSender as NotifyCarGirlList;
        // Reads each of the notification's amount entries by a ushort index; the method returns
        // null.
        for (int i = 0; i < nofity.amount; i++)
        {
            SCarGirlInfoClient element = nofity.Get((ushort)i);
        }
        return null;
    }
}
