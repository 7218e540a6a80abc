// Stand-in for NGUI's UIPanel: alpha, depth and the clip rectangle (no drawing).
using UnityEngine;

public class UIPanel : UIRect
{
	protected float mAlpha = 1f;
	protected int mDepth = 0;
	protected Vector4 mClipRange = Vector4.zero;
	protected Vector2 mClipOffset = Vector2.zero;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth { get { return mDepth; } set { mDepth = value; } }

	// x, y: centre; z, w: size.
	public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }

	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

	public Vector2 GetViewSize()
	{
		if (mClipRange.z > 0f && mClipRange.w > 0f) return new Vector2(mClipRange.z, mClipRange.w);
		return new Vector2(Screen.width, Screen.height);
	}
}
