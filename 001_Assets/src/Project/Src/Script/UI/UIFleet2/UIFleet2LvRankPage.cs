/*
 * Fills one page of up to seven ranking rows from the shared list. The owner sets m_page before
 * calling Show, and slot i shows entry i + m_page * 7, or a blank row past the end of the list, so
 * the last page is padded. Rows are cached by slot and reused, backgrounds alternate between even
 * and odd slots, and the UIGrid is repositioned after each fill.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFleet2LvRankPage : MonoBehaviour 
{
    public int m_page;
    public UIFleet2LvRankItem m_ItemPrefab;

    private UIGrid m_myGrid;
    /// <summary>
    /// Must match UIFleet2LvRank.item_num, which sizes the page count.
    /// </summary>
    private int item_num = 7;
    private Dictionary<int, UIFleet2LvRankItem> m_itemDic = new Dictionary<int, UIFleet2LvRankItem>();

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    void OnEnable()
    {

    }

    void OnDisable()
    {
        HideList();
    }

    void Awake()
    {
        // Requires a UIGrid on the same object; CreateItem and Show use it.
        m_myGrid = GetComponent<UIGrid>();
    }

    public void Show(List<FleetLvInfo> list) 
    {
        UIFleet2LvRankItem item_temp;
        FleetLvInfo info = null;
        int total = list.Count;
        for (int i = 0; i < item_num; i++)
        {
            // Example: page 2, slot 3 gives list index 17.
            int num = i + m_page * item_num;
            if (num < total)
            {
                info = list[num];
            }
            else
            {
                info = null;
            }
            if (!m_itemDic.TryGetValue(i, out item_temp))
            {
                item_temp = CreateItem();
            }
            item_temp.gameObject.SetActive(true);
            // Named by the overall list index, not the slot.
            item_temp.name = "rank" + num;
            // Even slots show m_bg and odd slots show m_bg2, giving striped rows.
            item_temp.m_bg.gameObject.SetActive(i % 2 == 0);
            item_temp.m_bg2.gameObject.SetActive(i % 2 != 0);
            item_temp.ShowInfo(info);
            m_itemDic[i] = item_temp;
        }
        m_myGrid.Reposition();
    }

    void HideList()
    {
        foreach (var i in m_itemDic.Values)
        {
            i.gameObject.SetActive(false);
        }
    }

    private UIFleet2LvRankItem  CreateItem()
    {
        var item = (UIFleet2LvRankItem)Instantiate(m_ItemPrefab);

        GameObjectTool.AttachToFatherWithRestore(item.gameObject, m_myGrid.gameObject);
        NGUITools.SetLayer(item.gameObject, m_myGrid.gameObject.layer);
        return item;
    }
}
