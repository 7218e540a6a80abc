/*
 * Simpler result screen base that chains two animations. Start runs the start animation, whose end
 * shows the main animation with a 0.2 s delay; the main animation's end hook does nothing here.
 * Awake and Start are protected virtual, so subclasses that override Start must call base.Start to
 * keep the chain.
 */
using UnityEngine;

public class UINormalResult_Base : UIBase 
{
	public UINormalResult_StartAni m_StartAni;
	public UINormalResult_MainAni m_MainAni;

	// Use this for initialization
    protected virtual void Awake()
    {
	}

    protected virtual void Start()
    {
		SetShowStartAni ();
	}

	public virtual object OnCallbackStartAniOver(object pSender)
	{
		// The main animation's callback fires 0.2 s after it starts.
		SetShowMainAni (0.2f);
		return null;
	}

	public virtual object OnCallbackShowMainAniOver(object pSender)
	{
		return null;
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

	public virtual void OnClickNextButton()
	{
	}
}
