/*
 * Shows a list of items as vertically stacked pages and scrolls between them with UICenterOnChild;
 * each page is a grid GameObject built from a color or a texture prefab. setInfo takes the data,
 * works out the page count and creates or trims page objects, then InitTargetPage fills only the
 * current page and its neighbours. Page changes come from the paging buttons through pageOn or
 * from dragging through OnCenterChanged, and dragging also calls PageBackFun. Each page sends item
 * clicks straight to callBackFun.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UICarPaintListView : Controller {

	/// <summary>
	/// Rows per page. With maxCol this gives the page size: 8 for color pages with 2 columns and 4
	/// for texture pages with 1 column.
	/// </summary>
	private const uint maxRow = 4;
	public GameObject m_listView;
	public GameObject m_TextureGridPrefab;
	public GameObject m_ColorGridPrefab;
	
	public int gridCount = 0;
	private int m_CurPage = 0;
	private UICenterOnChild m_CenterOnChild;
	public bool m_isLeft = false;

	private System.Collections.ArrayList m_ItemInfoList = new System.Collections.ArrayList();

	public Grid_Type m_gridType = Grid_Type.Grid_Type_Color;
	private int maxCol = 2;
	public Alin_Type m_alin_type = Alin_Type.Alin_Type_Left;

	private System.Collections.ArrayList m_ItemList = new System.Collections.ArrayList();
	private List<GameObject> gridList = new List<GameObject>();
	public RegistFunction callBackFun;
	public RegistFunction PageBackFun;
	public int currentPage = -2;
	private uint m_selectedID = 0;

	public void setSelectID(uint selectID = 0)
	{
		m_selectedID = selectID;
		InitTargetPage(currentPage);
	}

	public void setInfo(System.Collections.ArrayList list,bool isLeft = false,int type = 1,uint selectID = 0)
	{
		m_isLeft = isLeft;
		m_selectedID = selectID;

		// When the type changes, the existing page objects come from the other prefab, so all of
		// them are destroyed rather than reused.
		if( (int)m_gridType != type)
		{
			clearGrids();
		}

		m_gridType = (Grid_Type)type;
		m_ItemInfoList = list;
		if(m_gridType == Grid_Type.Grid_Type_Color)
		{
			maxCol = 2;
		}
		else
		{
			maxCol = 1;
		}
		// The page count is the ceiling of items divided by page size: 13 colors at 8 per page
		// give 2 pages, and 0 items give 0 pages.
		gridCount = list.Count%(maxCol*maxRow)==0?(int)(list.Count/(maxCol*maxRow)):(int)(list.Count/(maxCol*maxRow))+1;
		createList();
		currentPage = 0;
		InitTargetPage(currentPage);
		m_CenterOnChild.Recenter();
		// Recentres on the first page again after a short delay.
		Invoke("resizeList",0.2f);
	}
	
	void resizeList()
	{
		if(m_listView.transform.childCount >0)
		{
			m_CenterOnChild.CenterOn(m_listView.transform.GetChild(0));
		}
	}

	void Awake()
	{
		m_CenterOnChild = m_listView.GetComponent<UICenterOnChild>();
		m_CenterOnChild.OnCenterChanged += new UICenterOnChild.OnCenterChangedDelegate(OnCenterChanged);
	}
	
	// Use this for initialization
	void Start () {
	}

	private void clearGrids()
	{
		for (int i = gridList.Count -1; i >= 0; i--)
		{
			GameObject grid = gridList[i];
			Destroy(grid.gameObject);
			grid = null;
			gridList.RemoveAt(i);
		}
	}
	
	private void createList()
	{
		// Removes surplus pages from the end and creates only the missing ones, so calls of the
		// same type reuse page objects.
		if(gridList.Count > gridCount)
		{
			for(int i = gridList.Count-1; i>=gridCount;i--)
			{
				GameObject grid = gridList[i];
				Destroy(grid.gameObject);
				grid = null;
				gridList.RemoveAt(i);
			}
		}
		if(gridCount<=0)
			return;
		GameObject tempGrid = null;
		for (int i = 0; i < gridCount; i++)
		{
			if(gridList.Count <= i)
			{
				if(m_gridType == Grid_Type.Grid_Type_Color)
				{
					tempGrid = CreateColorGrid(i);
				}
				else
				{
					tempGrid = CreateTextureGrid(i);
				}
				gridList.Add(tempGrid);
			}
		}
	}
	
	private void InitTargetPage(int currentPage)
	{
		UIGrid preGrid = null;

		if (gridList.Count < 1)
		{
			return;
		}
		
		// Fills at most three pages: the current one plus the ones before and after it if they
		// exist. On page 0 of 3 this fills pages 0 and 1.
		int preIndex = 0;
		if(currentPage == 0)
		{
			preIndex = 0;
		}
		else
		{
			preIndex = currentPage - 1;
		}
		int nextIndex = 0;
		if(currentPage+2 > gridList.Count)
		{
			nextIndex = currentPage;
		}
		else
		{
			nextIndex = currentPage + 1;
		}
		int pageCapacity = (int)(maxCol*maxRow);
		System.Collections.ArrayList curTaskShowList = null;
		int startIndex = 0;
		for(int i = preIndex; i <=nextIndex ; i++)
		{
			GameObject grid = gridList[i];
			startIndex = i*pageCapacity;

			if(i < gridCount-1)
			{
				curTaskShowList = m_ItemInfoList.GetRange(startIndex,pageCapacity);
			}
			else
			{
				// The last page takes the remainder, so 13 items at 8 per page put items 8 to 12
				// on page 1.
				int showCount = m_ItemInfoList.Count%pageCapacity == 0?pageCapacity:m_ItemInfoList.Count%pageCapacity;				
				curTaskShowList = m_ItemInfoList.GetRange(startIndex,showCount);
			}

			if (m_gridType == Grid_Type.Grid_Type_Color)
				grid.GetComponent<UIColorGrid>().initData(i,curTaskShowList,m_selectedID);
			else
				grid.GetComponent<UITextureGrid>().initData(i,curTaskShowList,m_selectedID);
			preGrid = grid.GetComponentInChildren<UIGrid>();
			preGrid.maxPerLine = maxCol;
		}
	}

	private void OnCenterChanged(GameObject centerObj)
	{
		// Each page object is named after its index when it is created, which is how the centered
		// object gives back the page number.
		currentPage = System.Convert.ToInt32(centerObj.name);
		if(gridCount>currentPage)
		{
			InitTargetPage(currentPage);
		}

		if( PageBackFun != null)
		{
			PageBackFun();
		}
	}

	public void pageOn(bool b = true)
	{
		if(b)
		{
			if(currentPage < gridCount-1)
			{
				currentPage++;
				changePage(currentPage);
			}
		}
		else
		{
			if(currentPage > 0)
			{
				currentPage--;
				changePage(currentPage);
			}
		}
	}

	private void changePage(int page)
	{
		LogManager.Log("翻页:" + page);
		currentPage = page;
		InitTargetPage(currentPage);
		if(m_listView.transform.childCount >0)
		{
			// This relies on the child order under m_listView matching the page index.
			m_CenterOnChild.CenterOn(m_listView.transform.GetChild(currentPage));
		}
	}
	
	private GameObject CreateTextureGrid(int index)
	{
		GameObject grid = (GameObject)Instantiate(m_TextureGridPrefab);
		grid.name = index.ToString();
		OtherTool.FixTransformParent(m_listView.transform,grid.transform);
		// Pages are stacked 750 units apart downward, at page index times -750.
		grid.transform.localPosition = new Vector3(0, -750 * index, 0);
		grid.GetComponent<UITextureGrid>().callBackFun = callBackFun;
		grid.GetComponent<UITextureGrid>().m_alin_type = m_alin_type;
		return grid;
	}
	
	private GameObject CreateColorGrid(int index)
	{
		GameObject grid = (GameObject)Instantiate(m_ColorGridPrefab);
		grid.name = index.ToString();
		OtherTool.FixTransformParent(m_listView.transform,grid.transform);
		grid.transform.localPosition = new Vector3(0, -750 * index, 0);
		grid.GetComponent<UIColorGrid>().callBackFun = callBackFun;
		grid.GetComponent<UIColorGrid>().m_alin_type = m_alin_type;
		return grid;
	}
}
