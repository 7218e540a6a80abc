/*
 * PlayEffect plays the Animator's "Start" state. A coroutine waits 0.75 s, then turns the Animator
 * off and shrinks the ProFlare's global scale to almost nothing. PlayEffectCallBack hides the
 * whole object.
 */
using UnityEngine;
using System.Collections;

public class EffectCarNo2ShootEffect : MonoBehaviour {
    private GameObject mCurrentObject;
    private Animator mAni;
    private ProFlare mFlare;

	void Awake () {
        mCurrentObject = gameObject;
        mAni = gameObject.GetComponent<Animator>();
        mFlare = gameObject.GetComponent<ProFlare>();
	}

    public void PlayEffect() {
        mAni.enabled = true;
        mAni.Play("Start");

        StopCoroutine("WaitEffectOver");
        StartCoroutine(WaitEffectOver());
    }

    IEnumerator WaitEffectOver() {
        yield return new WaitForSeconds(0.75f);
        mAni.enabled = false;
        mFlare.GlobalScale = 0.001f;
    }

    public void PlayEffectCallBack() {
        mCurrentObject.SetActive(false);
    }
}
