/*
 * Shows a tip panel that lists material items. ShowUI takes the item list, and fillInfo sizes the
 * background to the item count, clears the grid, adds one prefab copy per item filled from its
 * entry, and then lays the grid out. The close button sends a hide-UI event for this panel.
 */
using UnityEngine;
using System.Collections.Generic;
using zenvodor.app.item;
using zenvodor.app;

public class UIPartMaterTip : UIBase
{
    #region 初始化组件
    public GameObject m_upObj;
    public UIGrid m_grid;
    public UISprite m_bg;
    public UILabel m_title_label;

    //预制体
    public GameObject m_itemPrefab;
    #endregion

    private List<ItemConfigInfo> m_materList;

    // Use this for initialization

    void Start()
    {
    }

    void OnEnable()
    {
        InitButtonMessage(transform);
        RegistFunctionWithButtonID(ButtonID.UIPartBtnID.MaterTipCloseBtn, CloseButtonOnClick);
    }

    void OnDisable()
    {
        RegistFunctionWithButtonID(ButtonID.UIPartBtnID.MaterTipCloseBtn, CloseButtonOnClick);
    }

    object CloseButtonOnClick(object arg)
    {
        LogManager.Log("关闭！");
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIPartMaterTip");
        return null;
    }


    private void fillInfo()
    {
        int item_num = m_materList.Count;

        // Each item adds 320 to the background height and 160 to the top part's y position, so
        // with 2 items the background is 780 high and the top part sits at y 328.
        m_bg.height = 140 + 320*item_num;
        m_upObj.transform.localPosition = new Vector3(0,8+160*item_num,0);
        GameObject itemGo;
        ItemConfigInfo info;
        // Walks backward so that removing a child doesn't shift the indices still to visit.
        // Detaching before Destroy keeps the deferred-destroyed objects out of Reposition.
        for (int c = m_grid.transform.childCount - 1; c >= 0; c--)
        {
            Transform child = m_grid.transform.GetChild(c);
            child.parent = null;
            Destroy(child.gameObject);
        }
        //创建道具
        for (int i = 0; i < item_num; i++)
        {
            itemGo = CreateItem(i);
            info = m_materList[i];
            itemGo.GetComponent<PartMaterItem>().fillInfo(info);
        }
        m_grid.Reposition();
        
    }

    private GameObject CreateItem(int index)
    {
        GameObject go = (GameObject)Instantiate(m_itemPrefab);
        go.transform.parent = m_grid.transform;
        NGUITools.SetLayer(go, m_grid.gameObject.layer);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
        // fillInfo reads Count from this list, so pSender has to be a List<ItemConfigInfo>.
        m_materList = pSender as List<ItemConfigInfo>;
        fillInfo();
    }

    public override void HideUI(string Name)
    {
        base.HideUI(Name);
    }
}
