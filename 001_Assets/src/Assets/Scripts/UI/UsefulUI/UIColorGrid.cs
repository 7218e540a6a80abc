/*
 * Fills one page of color items. It reuses up to eight item objects, creating them on demand under
 * m_Grid, and then asks UIGrid to lay them out. Slots beyond the given list are reset with null
 * info rather than removed. GetFreeObject and ReuseObject form a pool: it returns an inactive
 * object whose name contains the given text, or instantiates and records a new one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIColorGrid : MonoBehaviour {

	public GameObject ItemPrefab;
	public int Page;
	public GameObject m_Grid;
	public Alin_Type m_alin_type = Alin_Type.Alin_Type_Right;
	public RegistFunction callBackFun;
	ArrayList m_list;

	private List<GameObject> itemList = new List<GameObject>();
	public Transform UnUseNode;
	public List<GameObject>  cacheShopPool = new List<GameObject>(); 

	public void initData(int page,ArrayList list,uint selectID = 0)
	{
		// A null or empty list leaves the page as it was.
		if (list == null || list.Count < 1)
			return;

		Page = page;
		m_list = list;

		CarColorConfigInfo info;
		GameObject item;
		// Eight slots match a color page of 2 columns by 4 rows.
		for(int i = 0 ; i < 8 ; i++)
		{
			if(itemList.Count > i)
			{
				item = itemList[i] as GameObject;
			}
			else
			{
				item = CreateItem(i);
				itemList.Add(item);
			}
			if(m_list.Count > i)
			{
				info = m_list[i] as CarColorConfigInfo;
				item.GetComponent<UIColorItem>().setInfo(info,m_alin_type,selectID);
				item.GetComponent<UIColorItem>().callBackFun = callBackFun;
			}
			else
			{
				item.GetComponent<UIColorItem>().setInfo(null,m_alin_type,0);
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

	GameObject GetFreeObject(string Name,GameObject TargetPrefab)
	{ 
		for(int i =0; i< cacheShopPool.Count; i++)
		{ 
			if((cacheShopPool[i].name.Contains(Name)) && (cacheShopPool[i].activeSelf == false))
			{ 
				cacheShopPool[i].SetActive(true); 
				return cacheShopPool[i]; 
			} 
		}
		
		GameObject go =  (GameObject)Instantiate(TargetPrefab);
		cacheShopPool.Add(go); 
		
		return go; 
	}
	
	void ReuseObject(GameObject Target) 
	{ 
		Target.transform.parent = UnUseNode;
		Target.SetActive(false);
	}
}
