// Stand-in for NGUI's UIScrollView: moves its panel over the content (no dragging), with this
// game's ScrollTo(index) and ResetPosToBegin.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public Movement movement = Movement.Horizontal;

	UIPanel mPanel;
	bool mStartKnown = false;
	Vector3 mStartPos;
	Vector2 mStartClipOffset;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	void Awake()
	{
		KeepStart();
	}

	void KeepStart()
	{
		if (mStartKnown) return;
		mStartKnown = true;
		mStartPos = transform.localPosition;
		mStartClipOffset = panel != null ? panel.clipOffset : Vector2.zero;
	}

	// Moves the content by relative while the clip area stays where it is.
	public void MoveRelative(Vector3 relative)
	{
		KeepStart();
		transform.localPosition = transform.localPosition + relative;
		if (panel != null) panel.clipOffset = panel.clipOffset - new Vector2(relative.x, relative.y);
	}

	// Back to the start of the content.
	public void ResetPosition()
	{
		KeepStart();
		transform.localPosition = mStartPos;
		if (panel != null) panel.clipOffset = mStartClipOffset;
	}

	public void ResetPosToBegin()
	{
		ResetPosition();
	}

	// Brings the cell of the given index (of the grid inside) to the start of the view.
	public void ScrollTo(int index, bool animated)
	{
		ResetPosition();
		UIGrid grid = GetComponentInChildren<UIGrid>();
		float cellW = grid != null ? grid.cellWidth : 0f;
		float cellH = grid != null ? grid.cellHeight : 0f;
		MoveRelative(movement == Movement.Horizontal ? new Vector3(-index * cellW, 0f, 0f) : new Vector3(0f, index * cellH, 0f));
	}
}
