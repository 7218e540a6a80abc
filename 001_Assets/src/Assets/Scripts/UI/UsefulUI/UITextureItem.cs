/*
 * One texture cell: shows the graph's icon, marks it when its ID matches the selected id, and
 * reports clicks through callBackFun.
 */
using UnityEngine;

/// <summary>
/// UITextureItem, 喷漆列表里的一个贴图(主题图案), 与 UIColorItem 对应.
/// </summary>
public class UITextureItem : MonoBehaviour {

	public UITexture m_texture;
	public UISprite m_selectFlag;
	public bool isSelected = false;
	public RegistFunction callBackFun;

	public CarGraphConfigInfo m_info;
	public Alin_Type m_type = Alin_Type.Alin_Type_Left;

	public void setInfo(CarGraphConfigInfo info, Alin_Type type,uint selectedId = 0)
	{
		m_info = info;
		m_type = type;
		if (info != null)
		{
			m_texture.mainTexture = ResourcesManager.Singleton().LoadIconItemTexture(info.Graph_Source_ID.ToString(),true);
			setSelected(selectedId == info.ID);
		}
		// A null info hides the cell without touching the texture or flag.
		gameObject.SetActive (info != null);
	}

	public void setSelected(bool b = false)
	{
		isSelected = b;
		m_selectFlag.gameObject.SetActive (isSelected);
	}

	public void ClickItem()
	{
		// Clicking a selected item does nothing; it is cleared only through setSelected.
		if (isSelected)
			return;
		isSelected = !isSelected;
		m_selectFlag.gameObject.SetActive (isSelected);
		if(callBackFun != null)
		{
			CallBackInfo info = new CallBackInfo();
			info.m_type = m_type;
			info.m_id = m_info.ID;
			callBackFun(info);
		}
	}
}
