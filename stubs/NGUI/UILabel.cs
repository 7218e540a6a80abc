// Stand-in for NGUI's UILabel: keeps its text (no font, no rendering), with this game's
// SlideTo/SlideToByDuration number count, m_PostfixStr and OnFinishLabelSlide.
using UnityEngine;

public class UILabel : UIWidget
{
	public delegate void OnFinishLabelSlideDelegate(UILabel vLabel);

	[SerializeField] protected string mText = "";
	protected int mFontSize = 16;

	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
	public bool applyGradient = false;

	// Appended to the number while it slides and when it stops.
	public string m_PostfixStr = "";
	public OnFinishLabelSlideDelegate OnFinishLabelSlide;

	bool mSliding = false;
	long mSlideFrom;
	long mSlideTo;
	long mSlideValue;
	float mSlideDuration;
	float mSlideElapsed;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	/// <summary>
	/// Stored as given; NGUI's setter clamps the size to 0–256.
	/// </summary>
	public int fontSize { get { return mFontSize; } set { mFontSize = value; } }

	// Counts from the number shown now to vTo; a slide takes 1/vSpeed seconds.
	public void SlideTo(long vTo, float vSpeed)
	{
		long from = mSliding ? mSlideValue : ParseShownNumber();
		SlideTo(from, vTo, vSpeed);
	}

	public void SlideTo(long vFrom, long vTo, float vSpeed)
	{
		SlideToByDuration(vFrom, vTo, vSpeed > 0f ? 1f / vSpeed : 0f);
	}

	public void SlideToByDuration(long vFrom, long vTo, float vDuration)
	{
		mSlideFrom = vFrom;
		mSlideTo = vTo;
		mSlideValue = vFrom;
		mSlideDuration = vDuration;
		mSlideElapsed = 0f;
		mSliding = true;
		ShowSlideValue();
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
		float t = mSlideElapsed / mSlideDuration;
		mSlideValue = mSlideFrom + (long)((mSlideTo - mSlideFrom) * (double)t);
		ShowSlideValue();
	}

	void FinishSlide()
	{
		mSliding = false;
		mSlideValue = mSlideTo;
		ShowSlideValue();
		if (OnFinishLabelSlide != null)
			OnFinishLabelSlide(this);
	}

	void ShowSlideValue()
	{
		mText = mSlideValue.ToString() + (m_PostfixStr ?? "");
	}

	long ParseShownNumber()
	{
		string digits = "";
		foreach (char c in mText)
		{
			if (char.IsDigit(c) || (c == '-' && digits.Length == 0)) digits += c;
			else if (digits.Length > 0) break;
		}
		long v;
		return long.TryParse(digits, out v) ? v : 0;
	}
}
