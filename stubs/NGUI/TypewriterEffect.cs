// Stand-in for NGUI's TypewriterEffect: shows the label's text a few characters at a time;
// mText keeps the full text. It runs on real time (RealTime.deltaTime), as NGUI's does, so it types while the game is paused.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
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
		if (mLabel == null || mText == null || mOffset >= mText.Length) return;
		mNextChar += RealTime.deltaTime * Mathf.Max(1, charsPerSecond);
		while (mNextChar >= 1f && mOffset < mText.Length)
		{
			mNextChar -= 1f;
			++mOffset;
		}
		mLabel.text = mText.Substring(0, mOffset);
	}
}
