// Stand-in for NGUI's NGUITools helpers, with this game's SetLayerWithAttach and SetButtonText.
using UnityEngine;

public static class NGUITools
{
	// Sets the layer of go and of everything below it.
	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0, imax = t.childCount; i < imax; ++i)
			SetLayer(t.GetChild(i).gameObject, layer);
	}

	// Puts child under parent at localPos (scale one), on the parent's layer.
	public static void SetLayerWithAttach(GameObject child, GameObject parent, Vector3 localPos)
	{
		Transform t = child.transform;
		t.parent = parent.transform;
		t.localPosition = localPos;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		SetLayer(child, parent.layer);
	}

	// Writes text on the button's label.
	public static void SetButtonText(UIButton button, string text)
	{
		UILabel label = button.GetComponentInChildren<UILabel>();
		if (label != null) label.text = text;
	}

	// The first camera that draws the given layer.
	public static Camera FindCameraForLayer(int layer)
	{
		int layerMask = 1 << layer;
		// This stub looks only at Camera.main and then every camera, whereas NGUI first searches
		// its UICamera list.
		Camera cam = Camera.main;
		if (cam != null && (cam.cullingMask & layerMask) != 0) return cam;
		Camera[] cameras = Camera.allCameras;
		for (int i = 0; i < cameras.Length; ++i)
		{
			if (cameras[i] != null && (cameras[i].cullingMask & layerMask) != 0) return cameras[i];
		}
		return null;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		return FindInParents<T>(go.transform);
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		while (trans != null)
		{
			T comp = trans.GetComponent<T>();
			if (comp != null) return comp;
			trans = trans.parent;
		}
		return null;
	}
}
