/*
 * Opening title animation of the result screen. It starts the back scale tween at once; after 0.1
 * s it enables the sprite animation and plays the object's audio; after another 0.8 s it calls the
 * callback with null, about 0.9 s in total.
 */
using UnityEngine;
using System.Collections;

public class UIGameResult_StartAni : MonoBehaviour 
{
	public UISpriteAnimation m_TitleAni;
	public TweenScale m_BackObject;

	private RegistFunction m_Callback;
	
	public void SetShowAni(RegistFunction Callback)
	{
		m_Callback = Callback;
		m_BackObject.PlayForward ();
		StartCoroutine (WaitShowTitleAni ());
	}

	public IEnumerator WaitShowTitleAni()
    {
        yield return new WaitForSeconds(0.1f);
        m_TitleAni.enabled = true;
		// Needs an AudioSource on this GameObject.
		this.gameObject.audio.Play ();
		StartCoroutine (WaitTitleShowOver ());
	}

	public IEnumerator WaitTitleShowOver()
    {
        yield return new WaitForSeconds(0.8f);
		m_Callback (null);
	}

}
