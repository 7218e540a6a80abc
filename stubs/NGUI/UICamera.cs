// Stand-in for NGUI's UICamera: the touch state the game reads, and Click(go), the one entry by
// which a click is delivered (NGUI's OnClick message to the clicked object's components).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public GameObject current;
		public GameObject pressed;
	}

	public static BetterList<UICamera> list = new BetterList<UICamera>();
	public static UICamera current;
	public static MouseOrTouch currentTouch;
	public static Vector2 lastTouchPosition = Vector2.zero;
	public static Vector3 lastWorldPosition = Vector3.zero;

	public bool allowMultiTouch = true;

	void Awake()
	{
		// Kept from Awake to OnDestroy, unsorted; NGUI's adds on enable and sorts by depth.
		list.Add(this);
	}

	void OnDestroy()
	{
		list.Remove(this);
	}

	// Clicks go: every component on it that has OnClick gets it (UIButton, UIEventListener,
	// UIButtonMessage, UIToggle, the game's own). Returns false if go is not clickable.
	public static bool Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		// A disabled button's collider is off in NGUI: nothing on it gets the click.
		foreach (UIButton b in go.GetComponents<UIButton>())
			if (!b.isEnabled) return false;
		// Nor does an object whose collider the game turned off.
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled) return false;
		MouseOrTouch touch = new MouseOrTouch();
		touch.current = go;
		touch.pressed = go;
		touch.pos = lastTouchPosition;
		currentTouch = touch;
		lastWorldPosition = go.transform.position;
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		currentTouch = null;
		return true;
	}
}
