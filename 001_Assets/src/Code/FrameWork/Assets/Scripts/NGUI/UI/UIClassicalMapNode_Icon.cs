/*
 * Switches a node icon between its enabled and disabled sprites and remembers the choice for
 * GetIsEnable. When the icon is enabled with animation, it waits one second, then plays the
 * destroy effect and the scale tween on the enabled sprite.
 */
using System.Collections;
using UnityEngine;

public class UIClassicalMapNode_Icon : MonoBehaviour
{

    public UISprite m_EnableSprite;
    public UISprite m_DisableSprite;
    public EffectCarDestroy m_Effect;

    private TweenScale m_TweenAni;
	private bool mIsEnable;

	// Use this for initialization
	void Awake()
	{
        // Awake caches the TweenScale from the enabled sprite; WaitAniStart needs this value.
        m_TweenAni = m_EnableSprite.GetComponent<TweenScale>();
    }

    public void SetIsEnableIcon(bool IsEnable, bool IsAni)
    {
        mIsEnable = IsEnable;
        if (IsEnable)
        {
            m_EnableSprite.gameObject.SetActive(true);
            m_DisableSprite.gameObject.SetActive(false);
            if (IsAni)
            {
                StartCoroutine(WaitAniStart());
            }
        }
        else
        {
            m_EnableSprite.gameObject.SetActive(false);
            m_DisableSprite.gameObject.SetActive(true);
        }
    }
	
	public bool GetIsEnable()
	{
		return mIsEnable;
	}
    IEnumerator WaitAniStart()
    {
        yield return new WaitForSeconds(1.0f);

        m_Effect.ShowDestroyEffect();
        m_TweenAni.PlayForward();
        StartCoroutine(WaitShowLighttingAni());
    }

    IEnumerator WaitShowLighttingAni()
    {
        yield return new WaitForSeconds(1.0f);
    }
}
