/*
 * Plays the back scale tween and a success sound, then calls the stored callback with null after
 * the given delay. The tween's own length isn't waited on, so only DelayTime sets when the chain
 * goes on.
 */
using UnityEngine;
using System.Collections;

public class UIGameResult_MainAni : MonoBehaviour 
{
	public TweenAlpha m_BackObject;
	public TweenScale m_BackScaleObject;
	private RegistFunction m_Callback;

	public void SetShowAni (float DelayTime,RegistFunction Callback) 
	{
		m_Callback = Callback;
		m_BackScaleObject.PlayForward ();
		SoundManager.Singleton ().m_SoundEffect.Play ("UIShopBuySuccess");
		StartCoroutine (WaitBackAniOver (DelayTime));
	}

	IEnumerator WaitBackAniOver(float DelayTime)
	{
		yield return new WaitForSeconds (DelayTime);
		// The callback is called without a null check, so SetShowAni must receive a non-null one.
		m_Callback (null);
	}
}
