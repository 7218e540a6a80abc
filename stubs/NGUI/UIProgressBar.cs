// Stand-in for NGUI's UIProgressBar (value, thumb, foreground, onChange), with this game's
// SlideTo/SlideToByDuration animation and changeFinish callback. No rendering.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	public delegate void OnChangeFinish();

	public static UIProgressBar current;

	public Transform thumb;
	public UIWidget foregroundWidget;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public OnChangeFinish changeFinish;

	protected float mValue = 1f;

	bool mSliding = false;
	float mSlideFrom;
	float mSlideDistance;	// in bar lengths, counting the full turns
	float mSlideDuration;
	float mSlideElapsed;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			// Only a sprite foreground's fill follows; NGUI's also resizes other widgets and moves
			// the thumb.
			if (foregroundWidget is UIBasicSprite)
				((UIBasicSprite)foregroundWidget).fillAmount = v;
			if (current == null)
			{
				current = this;
				EventDelegate.Execute(onChange);
				current = null;
			}
		}
	}

	// Slides from the current value to vTo; a slide takes 1/vSpeed seconds.
	public void SlideTo(float vTo, float vSpeed)
	{
		SlideTo(mValue, vTo, vSpeed, 0);
	}

	// Slides from vFrom, filling the bar vTimes times (wrapping to 0 each time), then on to vTo.
	public void SlideTo(float vFrom, float vTo, float vSpeed, uint vTimes)
	{
		StartSlide(vFrom, vTimes + vTo - vFrom, vSpeed > 0f ? 1f / vSpeed : 0f);
	}

	public void SlideToByDuration(float vFrom, float vTo, float vDuration)
	{
		StartSlide(vFrom, vTo - vFrom, vDuration);
	}

	void StartSlide(float vFrom, float vDistance, float vDuration)
	{
		mSlideFrom = vFrom;
		mSlideDistance = vDistance;
		mSlideDuration = vDuration;
		mSlideElapsed = 0f;
		mSliding = true;
		value = vFrom;
		if (vDuration <= 0f)
			FinishSlide();
	}

	void Update()
	{
		if (!mSliding)
			return;
		mSlideElapsed += Time.deltaTime;
		if (mSlideElapsed >= mSlideDuration)
		{
			FinishSlide();
			return;
		}
		float pos = mSlideFrom + mSlideDistance * (mSlideElapsed / mSlideDuration);
		value = pos > 1f ? pos - Mathf.Floor(pos) : pos;
	}

	void FinishSlide()
	{
		mSliding = false;
		float end = mSlideFrom + mSlideDistance;
		value = end > 1f && end - Mathf.Floor(end) > 0f ? end - Mathf.Floor(end) : end;
		if (changeFinish != null)
			changeFinish();
	}
}
