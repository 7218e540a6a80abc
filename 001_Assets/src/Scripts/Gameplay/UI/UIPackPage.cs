/*
 * Fills one page of the pack grid from the shared item list. Show takes the slice starting at
 * m_page * PAGE_SHOW_NUM, e.g. page 2 shows indices 12 to 17. Indices past the list get null and
 * draw as blank cells, so every page keeps six slots. Cells are cached by slot index and reused,
 * then the UIGrid repositions them; disabling the page hides its cells.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPackPage : Controller
{
    public int m_page;
    public RegistFunction m_clickFun;
    public UIPackItem ItemPrefab;

    private UIGrid m_grid;
    public List<DataItemInfo> m_itemList = new List<DataItemInfo>();
    //缓存 显示item
    private Dictionary<int,UIPackItem> m_itemDic = new Dictionary<int, UIPackItem>();

    void Star()
    { 
    }
    void Awake()
    {
        m_grid = gameObject.GetComponent<UIGrid>();
    }
    void OnEnable()
    {
		
    }
    void OnDisable()
    {
        HideList();
    }
    public void Show()
    {
        int pageNum = UIPack.PAGE_SHOW_NUM;
        for (int i = 0; i < pageNum; i++)
        {
            int index = m_page * pageNum + i;
            DataItemInfo info = null;
            if (index < m_itemList.Count)
            {
                info = m_itemList[index];
            }
            UIPackItem itme;
            if(!m_itemDic.TryGetValue(i,out itme))
            {
                itme = CreateItem();
            }
            itme.gameObject.SetActive(true);
            itme.name = "item" + i;
			itme.initData(info);
			itme.ClickFun = m_clickFun;
            m_itemDic[i] = itme;
        }
        m_grid.Reposition();
    }
    private void HideList()
    {
		foreach(UIPackItem itme in m_itemDic.Values)
		{
			itme.gameObject.SetActive(false);
		}
    }

    public void ChangePage()
    {
        // Simulates a click on the grid's first child cell, including the sound and the callback.
        if(m_grid.transform.childCount == 0)
        {
            return;
        }
        Transform child = m_grid.transform.GetChild(0);
        if (child != null)
        {
            child.GetComponent<UIPackItem>().OnClickItem();
        }
    }

    private UIPackItem CreateItem()
    {
        UIPackItem go = (UIPackItem)Instantiate(ItemPrefab);
        GameObjectTool.AttachToFatherWithRestore(go.gameObject, m_grid.gameObject);
        NGUITools.SetLayer(go.gameObject, m_grid.gameObject.layer);
        return go;
    }
}
