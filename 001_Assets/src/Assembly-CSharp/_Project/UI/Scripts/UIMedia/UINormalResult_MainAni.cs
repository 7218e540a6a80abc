/*
 * Slides the left info panel and the right reward panel in together, plays the rank sound, and
 * calls the callback with null once after the given delay. The tweens' own lengths aren't waited
 * on.
 */
using UnityEngine;
using System.Collections;

public class UINormalResult_MainAni : MonoBehaviour 
{
	public TweenPosition m_LeftInfoAction;
	public TweenPosition m_RightRewardAction;

	private RegistFunction m_Callback;

	public void SetShowAni (float DelayTime,RegistFunction Callback) 
	{
		m_LeftInfoAction.PlayForward ();
		m_RightRewardAction.PlayForward ();
		SoundManager.Singleton ().m_SoundEffect.Play ("UIResultRank");
		// Stored before the coroutine starts, so WaitAniOver always sees this callback.
		m_Callback = Callback;
		StartCoroutine (WaitAniOver (DelayTime));
	}

	IEnumerator WaitAniOver(float DelayTime)
	{
		yield return new WaitForSeconds (DelayTime);
		m_Callback (null);
	}
}
