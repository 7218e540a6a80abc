/*
 * Fills one page of material cells, reusing cells made for earlier pages and creating more when
 * the list is longer.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// PartPagePane, 部件升级材料列表的一页: 按页填充 PartItemPane.
/// </summary>
public class PartPagePane : MonoBehaviour
{
    public GameObject ItemPrefab;
    public GameObject m_Grid;
    public int Page;
    public RegistFunction ClickFun;

    private List<PartItemPane> itemList = new List<PartItemPane>();

    public void initData(int page, List<DataItemInfo> list, GameCarSubUnit unit)
    {
        Page = page;
        PartItemPane item;
        // Covers old cells too: with 8 cells and 5 items, cells 5 to 7 get null and hide.
        int count = Mathf.Max(list.Count, itemList.Count);
        for (int i = 0; i < count; i++)
        {
            if (itemList.Count > i)
            {
                item = itemList[i];
            }
            else
            {
                item = CreateItem(i);
                itemList.Add(item);
            }
            // Every cell gets the page's current ClickFun, so set it before initData.
            item.ClickFun = ClickFun;
            item.setInfo(list.Count > i ? list[i] : null, unit);
        }
        // Re-lays out the grid after cells were shown or hidden.
        m_Grid.GetComponent<UIGrid>().Reposition();
    }

    private PartItemPane CreateItem(int index)
    {
        GameObject item = (GameObject)Instantiate(ItemPrefab);
        OtherTool.FixTransformParent(m_Grid.transform, item.transform);
        item.name = "Item_" + index;
        return item.GetComponent<PartItemPane>();
    }
}
