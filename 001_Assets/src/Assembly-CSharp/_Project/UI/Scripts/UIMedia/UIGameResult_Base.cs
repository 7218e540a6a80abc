/*
 * Base result screen that chains three animations through callbacks. Start runs the start
 * animation; its end shows the star animation with five stars; the star animation's end shows the
 * main animation with a 0.2 s delay; the main animation's end hook does nothing here. Each step is
 * a virtual callback, so subclasses can change the chain or the star count.
 */
using UnityEngine;

public class UIGameResult_Base : UIBase 
{
	public UIGameResult_StartAni m_StartAni;
	public UIGameResult_StarAni m_StarAni;
	public UIGameResult_MainAni m_MainAni;
	// Use this for initialization
	void Awake () {
		// The star animation stays hidden until SetShowStarAni activates it.
		m_StarAni.gameObject.SetActive (false);
	}
	
	void Start () 
    {
		SetShowStartAni ();
	}

	public virtual object OnCallbackStarAniOver(object pSender)
	{
		SetShowMainAni (0.2f);
		return null;
	}

	public virtual object OnCallbackStartAniOver(object pSender)
	{
		// Five stars with the default maximum of 5 always produce the full cup.
		SetShowStarAni (5);
		return null;
	}

	public virtual object OnCallbackShowMainAniOver(object pSender)
	{
		return null;
	}

	public void SetShowStarAni(int StarCount)
	{
		m_StarAni.gameObject.SetActive (true);
		m_StarAni.SetStar (new RegistFunction (OnCallbackStarAniOver), StarCount);
	}

	public void SetShowStartAni()
	{
		m_StartAni.SetShowAni (new RegistFunction (OnCallbackStartAniOver));
	}

	public void SetShowMainAni(float DelayTime)
	{	
		m_MainAni.gameObject.SetActive (true);
		m_MainAni.SetShowAni(DelayTime,new RegistFunction(OnCallbackShowMainAniOver));
	}

	/// <summary>
	/// Empty hook for subclasses that handle the next button.
	/// </summary>
	public virtual void OnClickNextButton()
	{
	}
}
