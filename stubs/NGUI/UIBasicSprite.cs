// Stand-in for NGUI's UIBasicSprite (fill amount only; no rendering).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	protected float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
