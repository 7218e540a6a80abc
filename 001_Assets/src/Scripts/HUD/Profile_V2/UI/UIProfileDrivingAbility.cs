/*
 * Builds the horizontally scrolling pages of ability cards and tracks which page is centred.
 * UIAbilityItem.OpenLock reads m_curPage from here.
 */
using UnityEngine;

using System.Collections.Generic;

public class UIProfileDrivingAbility : Controller {

    public UIAbilityPage m_pagePrefab;
	public UIScrollView m_scrollView;
	public ShowCurrentPagePointsControl m_showPagePanel;
	
	private int m_pageCount = 0;
	private UICenterOnChild m_CenterOnChild;
	public int m_curPage = 0;
	
	// Use this for initialization
	void Start () {
		CreateList();
	}
 	
	void Awake () {
		m_curPage = 0;
		int level_page = 3;
		int count = 5;
		// Five abilities at three per page gives ceil(5/3) = 2 pages.
		m_pageCount = Mathf.CeilToInt(count / (float)level_page);
		
		m_showPagePanel.PageCount = m_pageCount;
		m_showPagePanel.ChangePage = OnClickChangePage;
		m_showPagePanel.ShowSwitchButton = true;
		
		m_CenterOnChild = m_scrollView.GetComponent<UICenterOnChild>();
		m_CenterOnChild.OnCenterChanged = OnChangePage;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private void CreateList() {
		// Old pages are detached before the deferred Destroy, so GetChild(0) below refers to a new
		// page.
		DestroyList();
		if(m_pageCount == 0) {
			return;
		}
		
		for(int i = 0 ; i < m_pageCount ; ++i) {
			UIAbilityPage item = CreateNewGrid(i);
            item.m_page = i;
            item.Show();
		}
		
		m_CenterOnChild = m_scrollView.GetComponent<UICenterOnChild>();
		m_CenterOnChild.Recenter();
		m_CenterOnChild.CenterOn(m_scrollView.transform.GetChild(0));
	}
	
	private UIAbilityPage CreateNewGrid(int index)
    {
		UIAbilityPage button = (UIAbilityPage)Object.Instantiate(this.m_pagePrefab);
		button.name = "Page" + index;
		GameObjectTool.AttachToFatherWithRestore(button.gameObject, m_scrollView.gameObject);
		NGUITools.SetLayer(button.gameObject, m_scrollView.gameObject.layer);		
		// Pages sit 2500 units apart on x, so page 1 starts at x = 2450.
		button.transform.localPosition = new Vector3(-50 + 2500 * index, 40, 0);
		return button;		
	}
	
	private void DestroyList() {		
		//得到其所有按钮
		List<Transform> destoryList = new List<Transform>();
		for (int i = 0; i < this.m_scrollView.transform.childCount; i++)
		{
			destoryList.Add(this.m_scrollView.transform.GetChild(i));
		}
		
		//清除旧物体
		foreach (Transform oldChild in destoryList)
		{
			oldChild.parent = null;
			GameObject.Destroy(oldChild.gameObject);
		}
		destoryList.Clear();		
	}

	private void OnChangePage(GameObject arg)
    {
		// Page objects are named "Page" plus their index, so the text after the first four
		// characters is the page number.
		int currentPage = int.Parse(arg.name.Substring(4));
		if(currentPage == m_curPage)
		{
			return;
		}
		m_curPage = currentPage;
		m_showPagePanel.CurrentPage = m_curPage;
		
	}
	
	private void OnClickChangePage(int m_Page)
    {
		m_curPage = m_Page;
		// Child order matches page index because pages are attached in creation order.
		m_CenterOnChild.CenterOn(m_scrollView.transform.GetChild(m_curPage));
	}
}
