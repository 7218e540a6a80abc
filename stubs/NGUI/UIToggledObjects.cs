// Stand-in for NGUI's UIToggledObjects: shows the activate objects (and hides the deactivate ones)
// while the toggle on this object is checked.
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
	public List<GameObject> activate = new List<GameObject>();
	public List<GameObject> deactivate = new List<GameObject>();

	void Awake()
	{
		UIToggle toggle = GetComponent<UIToggle>();
		if (toggle != null) EventDelegate.Add(toggle.onChange, Toggle);
	}

	public void Toggle()
	{
		bool val = UIToggle.current.value;
		if (!enabled) return;
		foreach (GameObject go in activate) if (go != null) go.SetActive(val);
		foreach (GameObject go in deactivate) if (go != null) go.SetActive(!val);
	}
}
