// Stand-in for NGUI's RealTime (time that ignores Time.timeScale).
using UnityEngine;

public static class RealTime
{
	static float mLast = -1f;
	static float mDelta = 0f;
	static int mFrame = -1;

	public static float time { get { return Time.realtimeSinceStartup; } }

	// Real seconds since the previous frame.
	public static float deltaTime
	{
		get
		{
			if (mFrame != Time.frameCount)
			{
				float now = Time.realtimeSinceStartup;
				mDelta = mLast < 0f ? 0f : Mathf.Clamp(now - mLast, 0f, 1f);
				mLast = now;
				mFrame = Time.frameCount;
			}
			return mDelta;
		}
	}
}
