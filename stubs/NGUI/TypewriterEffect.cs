// Stand-in for NGUI's TypewriterEffect: shows the label's text a few characters at a time (in real time, as NGUI's
// does); mText keeps the full text. This game's version turns itself off when the whole text shows and says so
// (EVENT_UI_TYPEWRITER_FINISH).
using UnityEngine;

public class TypewriterEffect : Controller
{
	public int charsPerSecond = 20;
	public string mText;

	UILabel mLabel;
	int mOffset = 0;
	float mNextChar = 0f;

	void OnEnable()
	{
		mLabel = GetComponent<UILabel>();
		mText = mLabel != null ? mLabel.text : "";
		mOffset = 0;
		mNextChar = 0f;
		if (mLabel != null) mLabel.text = "";
	}

	void Update()
	{
		if (mLabel == null || mText == null) return;
		if (mOffset >= mText.Length)
		{
			enabled = false;
			SendEvent(GameEvent.UIEvent.EVENT_UI_TYPEWRITER_FINISH);
			return;
		}
		mNextChar += RealTime.deltaTime * Mathf.Max(1, charsPerSecond);
		while (mNextChar >= 1f && mOffset < mText.Length)
		{
			mNextChar -= 1f;
			++mOffset;
		}
		// Cuts through [..] codes; NGUI's skips each code whole.
		mLabel.text = mText.Substring(0, mOffset);
	}
}
