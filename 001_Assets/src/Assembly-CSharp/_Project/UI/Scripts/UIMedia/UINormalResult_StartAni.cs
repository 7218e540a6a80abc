/*
 * Opening animation for the normal result screen. The title sprite animation, the object's audio
 * and the back scale tween all start at once, and the callback fires with null 0.8 s later.
 */
using UnityEngine;
using System.Collections;

public class UINormalResult_StartAni : MonoBehaviour 
{
	public UISpriteAnimation m_TitleAni;
	public TweenScale m_BackObject;
    private RegistFunction m_Callback;
	
	public void SetShowAni(RegistFunction Callback)
    {
        m_Callback = Callback;
        m_TitleAni.enabled = true;
		// Needs an AudioSource on this GameObject.
		this.gameObject.audio.Play ();
        m_BackObject.PlayForward();
		StartCoroutine (WaitTitleShowOver ());
	}

	public IEnumerator WaitShowTitleAni()
    {
        yield return new WaitForSeconds(0.1f);
    }

	public IEnumerator WaitTitleShowOver()
    {
        yield return new WaitForSeconds(0.8f);
        m_Callback(null);
	}

}
