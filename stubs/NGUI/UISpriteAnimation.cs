// Stand-in for NGUI's UISpriteAnimation: steps through the frames named by namePrefix at
// framesPerSecond, with this game's Reset (play again from the first frame) and OnPlayFinished.
// With no atlas here, the frames are the sprite names the game gave (namePrefix alone if none).
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public delegate void OnPlayFinishedDelegate();

	public int framesPerSecond = 30;
	public string namePrefix = "";
	public bool loop = true;
	public OnPlayFinishedDelegate OnPlayFinished;

	UISprite mSprite;
	List<string> mSpriteNames = new List<string>();
	float mDelta = 0f;
	int mIndex = 0;
	bool mActive = true;

	public bool isPlaying { get { return mActive; } }

	void Start()
	{
		RebuildSpriteList();
	}

	void Update()
	{
		if (!mActive || framesPerSecond <= 0) return;
		if (mSpriteNames.Count == 0) RebuildSpriteList();
		// Scaled time here; NGUI's steps frames in RealTime, which ignores Time.timeScale.
		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		while (mActive && rate <= mDelta)
		{
			mDelta -= rate;
			if (++mIndex >= mSpriteNames.Count)
			{
				mIndex = 0;
				if (!loop)
				{
					mActive = false;
					if (OnPlayFinished != null) OnPlayFinished();
					return;
				}
			}
			if (mSprite != null) mSprite.spriteName = mSpriteNames[mIndex];
		}
	}

	void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		string current = mSprite != null ? mSprite.spriteName : null;
		mSpriteNames.Add(!string.IsNullOrEmpty(current) && current.StartsWith(namePrefix ?? "") ? current : namePrefix);
	}

	public void Reset()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		RebuildSpriteList();
		if (mSprite != null) mSprite.spriteName = mSpriteNames[0];
	}
}
