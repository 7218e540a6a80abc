/*
 * Restarts the Animator's "Start" state every time this object is enabled.
 */
using UnityEngine;

public class Extern_EffectCarNo2Enable : MonoBehaviour 
{
	public Animator mAni;

	void OnEnable()
	{
		mAni.Play("Start");
	}
}
