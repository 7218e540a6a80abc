// Stand-in for NGUI's UIRect (base of widgets and panels; no rendering).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	// Alpha multiplied by the alpha of every panel above this rect.
	public virtual float finalAlpha
	{
		get
		{
			float a = alpha;
			Transform p = transform.parent;
			UIPanel panel = p != null ? NGUITools.FindInParents<UIPanel>(p) : null;
			return panel != null ? a * panel.finalAlpha : a;
		}
	}
}
