using System.Collections.Generic;

/// <summary>
/// UIProperty, 界面的属性: 3D 场景的显示方式, 以及从这个界面可以打开的子界面.
/// </summary>
[System.Serializable]
public class UIProperty
{
	public EShowUIScene IsShowUIScene = EShowUIScene.None;
	public List<string> m_ChildUIList = new List<string>();

	public bool GetIsContainsChildUI(string vUIName)
	{
		return m_ChildUIList.Contains(vUIName);
	}
}
