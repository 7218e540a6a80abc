/*
 * Shows one car colour swatch: setInfo tints the background from a config colour and marks the
 * swatch selected when its id matches, and clicking an unselected swatch selects it and reports
 * its alignment type and id through the registered callback.
 */
using UnityEngine;
using zenvodor.protocol;

public class UIColorItem : MonoBehaviour {

	public UISprite m_bg;
	public UISprite m_selectFlag;
	public bool isSelected = false;
	public RegistFunction callBackFun;

	public CarColorConfigInfo m_info;
	public Alin_Type m_type = Alin_Type.Alin_Type_Left;

	// Use this for initialization
	void Start () {
		m_selectFlag.gameObject.SetActive (isSelected);
	}

	void setColor(ColorRGB rgb)
	{
		// Converts 0–255 channels to Unity's 0–1 range, e.g. 255 becomes 1.0, with alpha always 1.
		m_bg.color = new Color ((float)rgb.R/255, (float)rgb.G/255, (float)rgb.B/255, 1f);
	}

	public void setInfo(CarColorConfigInfo info, Alin_Type type,uint selectedId = 0)
	{
		m_info = info;
		m_type = type;
		if (info != null) 
		{
			setColor(info.color);
			setSelected(selectedId == info.ID);
		}
		// A null config hides the swatch rather than showing an old colour.
		gameObject.SetActive (info != null);
	}

	public void setSelected(bool b = false)
	{
		isSelected = b;
		m_selectFlag.gameObject.SetActive (isSelected);
	}

	public void ClickItem()
	{
		// Clicks on a selected swatch do nothing, and this item never deselects itself.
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
