/*
 * Fills a page of four texture cells from a list of CarGraphConfigInfo, reusing cells and marking
 * the one whose ID equals selectID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// UITextureGrid, 喷漆列表里的一页贴图(主题图案), 与 UIColorGrid 对应.
/// </summary>
public class UITextureGrid : MonoBehaviour {

	public GameObject ItemPrefab;
	public int Page;
	public GameObject m_Grid;
	public Alin_Type m_alin_type = Alin_Type.Alin_Type_Left;
	public RegistFunction callBackFun;
	ArrayList m_list;

	private List<GameObject> itemList = new List<GameObject>();

	public void initData(int page,ArrayList list,uint selectID = 0)
	{
		// An empty or null list returns early and leaves the previous page shown.
		if (list == null || list.Count < 1)
			return;

		Page = page;
		m_list = list;

		CarGraphConfigInfo info;
		GameObject item;
		// Exactly four cells per page; items past the fourth are not shown.
		for(int i = 0 ; i < 4 ; i++)
		{
			if(itemList.Count > i)
			{
				item = itemList[i];
			}
			else
			{
				item = CreateItem(i);
				itemList.Add(item);
			}
			if(m_list.Count > i)
			{
				info = m_list[i] as CarGraphConfigInfo;
				item.GetComponent<UITextureItem>().setInfo(info,m_alin_type,selectID);
				// The callback is set only on filled cells.
				item.GetComponent<UITextureItem>().callBackFun = callBackFun;
			}
			else
			{
				// Cells without an item get null, which hides them.
				item.GetComponent<UITextureItem>().setInfo(null,m_alin_type,0);
			}
		}
		m_Grid.GetComponent<UIGrid>().Reposition();
	}

	private GameObject CreateItem(int index)
	{
		GameObject Item = (GameObject)Instantiate(ItemPrefab);
		OtherTool.FixTransformParent(m_Grid.transform,Item.transform);
		Item.name = "Item_" + index;
		return Item;
	}
}
