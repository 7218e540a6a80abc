/*
 * Keeps this object's first child effect in step with the enclosing NGUI panel's final alpha: the
 * effect is hidden below 0.5 and shown at 0.5 or above. If Start finds no parent panel or no
 * child, Update does nothing.
 */
using UnityEngine;

public class UIMainGame_Component_SteerEffect : MonoBehaviour {

	private UIPanel mClosePanel;

	private GameObject mCurrentEffect;

	// Use this for initialization
	void Start () {
		mClosePanel = NGUITools.FindInParents<UIPanel>(transform);
		if(transform.childCount > 0)
		{
			mCurrentEffect = transform.GetChild(0).gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(mClosePanel == null || mCurrentEffect == null)
			return;
		if(mClosePanel.finalAlpha < 0.5f && mCurrentEffect.activeSelf)
		{
			mCurrentEffect.SetActive(false);
		}else if(mClosePanel.finalAlpha >= 0.5f && !mCurrentEffect.activeSelf){
			mCurrentEffect.SetActive(true);
		}
	}
}
