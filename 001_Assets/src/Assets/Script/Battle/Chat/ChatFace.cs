/*
 * Fills one page of eight face slots from a list of face ids. Slot objects are reused from earlier
 * calls, and new ones are instantiated under the grid only when needed. Each slot's pane receives
 * its id and this grid's click callback. Slots past the end of the list get id 0, which hides
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatFaceGrid : Controller
{
    public int Page;

    public RegistFunction ClickFun;

    public GameObject m_Grid = null;

    public GameObject ItemPrefab;

    List<GameObject> itemList = new List<GameObject>();

    List<int> m_list = null;

    public void initData(int page, List<int> list)
    {
        // A null or empty list returns at once, so Page and the slots keep whatever the previous
        // call set.
        if (list == null || list.Count < 1) return;
        Page = page;
        m_list = list;
        int faceId;
        GameObject gridItem;
        // The page size is fixed at eight: ids past index 7 are ignored. With a list of 5 ids,
        // slots 0–4 show faces and slots 5–7 get 0 and are hidden.
        for (int i = 0; i < 8; i++)
        {
            if (itemList.Count > i)
            {
                gridItem = itemList[i];
            }
            else
            {
                gridItem = CreateItem(i);
                itemList.Add(gridItem);
            }
            if (m_list.Count > i)
            {
                faceId = m_list[i];
                gridItem.GetComponent<ChatFaceItemPane>().setInfo(faceId);
                gridItem.GetComponent<ChatFaceItemPane>().ClickFun = this.ClickFun;
                
            }
            else
            {
                gridItem.GetComponent<ChatFaceItemPane>().setInfo(0);
            }
        }
 
    }

    GameObject CreateItem(int index)
    {
        GameObject item = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)ItemPrefab);
        // The parent is set first, so the local position and scale reset below are relative to the
        // grid.
        item.transform.parent = m_Grid.transform;
        NGUITools.SetLayer(item, m_Grid.gameObject.layer);
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        return item;
    }
}
