// Stand-in for NGUI's UIWidget, with this game's gray state (m_IsGray, SetIsGray). No rendering.
using UnityEngine;

/// <summary>
/// Keeps size, colour, depth and pivot as plain values; unlike NGUI, MakePixelPerfect here rounds
/// the position but leaves the scale unchanged.
/// </summary>
public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	protected Color mColor = Color.white;
	protected int mWidth = 100;
	protected int mHeight = 100;
	protected int mDepth = 0;
	protected Pivot mPivot = Pivot.Center;

	public bool m_IsGray = false;

	public Color color { get { return mColor; } set { mColor = value; } }

	public override float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	public int width { get { return mWidth; } set { mWidth = value < 2 ? 2 : value; } }
	public int height { get { return mHeight; } set { mHeight = value < 2 ? 2 : value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	public virtual void SetIsGray(bool isGray)
	{
		m_IsGray = isGray;
	}

	// Snaps the widget to whole pixels, as NGUI does.
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		pos.z = Mathf.Round(pos.z);
		transform.localPosition = pos;
	}
}
