// Stand-in for NGUI's TweenColor (colour of the widget on this object).
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget mWidget;

	public Color value
	{
		// Only UIWidget here; NGUI also colours materials, lights and sprites.
		get { return Widget() != null ? mWidget.color : Color.white; }
		set { if (Widget() != null) mWidget.color = value; }
	}

	UIWidget Widget()
	{
		if (mWidget == null) mWidget = GetComponent<UIWidget>();
		return mWidget;
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = new Color(
			Mathf.Lerp(from.r, to.r, factor),
			Mathf.Lerp(from.g, to.g, factor),
			Mathf.Lerp(from.b, to.b, factor),
			Mathf.Lerp(from.a, to.a, factor));
	}
}
