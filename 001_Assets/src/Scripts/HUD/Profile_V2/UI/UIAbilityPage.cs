/*
 * Lays out one page of up to three ability cards in a UIGrid, using the main types from
 * DataConfigDriver in their list order.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAbilityPage : MonoBehaviour {

    public int m_page = 0;
	public UIAbilityItem m_ItemPrefab;
	private UIGrid m_myGrid;
	private List<int> m_list = new List<int>();
	
	// Use this for initialization
	void Start () {
	}	
	
	void Awake () {
		 m_myGrid = GetComponent<UIGrid>();
		 for (int i = 0, count = DataConfigDriver.Singleton().m_MainTypeList.Count; i < count; ++i) {
		 	 m_list.Add((int)DataConfigDriver.Singleton().m_MainTypeList[i].MainType);
		 }
	}
	
	public void Show() {
		DestroyItem();
		for (int i = 0; i < 3 ; ++i) {
			// Page 1, slot 0 maps to type index 3.
			int index = i + m_page * 3;
			UIAbilityItem item = CreateItem(i);
			item.name = "Ability" + index;
			// The first slot past the list becomes a transparent placeholder with m_type -1, and
			// the loop stops, so at most one placeholder is made.
			if (index >= m_list.Count) {
				item.GetComponent<UIPanel>().alpha = 0f;
				item.m_type = -1;
				break;
			}
			item.GetComponent<UIPanel>().alpha = 1f;
			
			item.m_type = m_list[index];
			UIButtonMessage _uiBtMessage= item.m_btnUp.GetComponent<UIButtonMessage>();
			if(_uiBtMessage != null)
			{
				_uiBtMessage.ButtonID = "Ability_Item_upgrade_" + m_page + "_" + index;
			}
		}
		m_myGrid.Reposition();
	}
	
    /// <summary>
    /// Destroy列表
    /// </summary>
	private void DestroyItem() {
		//得到其所有按钮
		List<Transform> destoryList = new List<Transform>();
		for (int i = 0; i < this.m_myGrid.transform.childCount; i++)
		{
			destoryList.Add(this.m_myGrid.transform.GetChild(i));
		}
		
		//清除旧物体
		foreach (Transform oldChild in destoryList)
		{
			// Destroy is deferred to the end of the frame, so children are detached first and
			// Reposition sees only the new cards.
			oldChild.parent = null;
			GameObject.Destroy(oldChild.gameObject);
		}
		destoryList.Clear();
	}
	
	/// <summary>
	/// 创建Item
	/// </summary>
	/// <param name="index"></param>
	/// <returns></returns>
	private UIAbilityItem CreateItem(int index)
    {		
		UIAbilityItem button = (UIAbilityItem)Object.Instantiate(this.m_ItemPrefab);
		GameObjectTool.AttachToFatherWithRestore(button.gameObject, m_myGrid.gameObject);
		NGUITools.SetLayer(button.gameObject, m_myGrid.gameObject.layer);
		return button;		
	}
}
