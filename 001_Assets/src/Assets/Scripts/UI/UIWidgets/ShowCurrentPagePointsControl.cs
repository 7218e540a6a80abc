/*
 * Keeps one dot per page as children named Point_0, Point_1 and so on, creating missing ones, and
 * highlights the current one. Setting PageCount lays the dots out and hides extra dots. Clicks on
 * dots or on the left and right buttons go through TurnToPage, which updates CurrentPage and then
 * calls ChangePage. Setting CurrentPage directly only redraws and does not call ChangePage.
 */
using UnityEngine;

/// <summary>
/// ShowCurrentPagePointsControl, 页数显示: 每页一个点, 当前页的点高亮; 可显示左右翻页按钮, 翻页时回调 ChangePage.
/// </summary>
public class ShowCurrentPagePointsControl : MonoBehaviour
{
	public delegate void ChangePageFunction(int vPage);

	public ChangePageFunction ChangePage;
	public bool canClick = true;
	//点之间的间距
	public float toggleSpan = 40f;

	private int m_PageCount;
	private int m_CurrentPage;
	private bool m_ShowSwitchButton;

	public int PageCount
	{
		get { return m_PageCount; }
		set
		{
			m_PageCount = value;
			for (int i = 0; i < transform.childCount; i++)
			{
				Transform tChild = transform.GetChild(i);
				if (tChild.name.StartsWith("Point_"))
					tChild.gameObject.SetActive(int.Parse(tChild.name.Substring("Point_".Length)) < m_PageCount);
			}
			for (int i = 0; i < m_PageCount; i++)
			{
				Transform tPoint = GetPoint(i);
				tPoint.gameObject.SetActive(true);
				// Centres the row: 3 pages with span 40 give x -40, 0, 40; 4 pages give -60, -20,
				// 20, 60.
				tPoint.localPosition = new Vector3((i - (m_PageCount - 1) / 2f) * toggleSpan, 0, 0);
				UIEventListener.Get(tPoint.gameObject).onClick = OnClickPoint;
			}
			ShowCurrentPage();
		}
	}

	public int CurrentPage
	{
		get { return m_CurrentPage; }
		set
		{
			m_CurrentPage = value;
			ShowCurrentPage();
		}
	}

	public bool ShowSwitchButton
	{
		get { return m_ShowSwitchButton; }
		set
		{
			m_ShowSwitchButton = value;
			GameObject tLeft = transform.Find("LeftButton").gameObject;
			GameObject tRight = transform.Find("RightButton").gameObject;
			UIEventListener.Get(tLeft).onClick = OnClickLeft;
			UIEventListener.Get(tRight).onClick = OnClickRight;
			ShowCurrentPage();
		}
	}

	private Transform GetPoint(int vIndex)
	{
		Transform tPoint = transform.Find("Point_" + vIndex);
		if (tPoint == null)
		{
			tPoint = new GameObject("Point_" + vIndex).transform;
			tPoint.parent = transform;
			tPoint.gameObject.AddComponent<UISprite>();
		}
		return tPoint;
	}

	private void ShowCurrentPage()
	{
		for (int i = 0; i < m_PageCount; i++)
		{
			UISprite tSprite = GetPoint(i).GetComponent<UISprite>();
			if (tSprite != null)
				tSprite.alpha = i == m_CurrentPage ? 1f : 0.5f;
		}
		Transform tLeft = transform.Find("LeftButton");
		Transform tRight = transform.Find("RightButton");
		if (tLeft != null)
			tLeft.gameObject.SetActive(m_ShowSwitchButton && m_CurrentPage > 0);
		if (tRight != null)
			tRight.gameObject.SetActive(m_ShowSwitchButton && m_CurrentPage < m_PageCount - 1);
	}

	private void TurnToPage(int vPage)
	{
		// Ignores clicks while canClick is false, out of range, or on the current page.
		if (!canClick || vPage < 0 || vPage >= m_PageCount || vPage == m_CurrentPage)
			return;
		CurrentPage = vPage;
		if (ChangePage != null)
			ChangePage(vPage);
	}

	void OnClickPoint(GameObject vPoint)
	{
		TurnToPage(int.Parse(vPoint.name.Substring("Point_".Length)));
	}

	void OnClickLeft(GameObject vButton)
	{
		TurnToPage(m_CurrentPage - 1);
	}

	void OnClickRight(GameObject vButton)
	{
		TurnToPage(m_CurrentPage + 1);
	}
}
