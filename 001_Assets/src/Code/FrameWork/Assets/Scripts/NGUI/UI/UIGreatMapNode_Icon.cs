/*
 * Shows the enabled sprite for a positive score and the disabled sprite otherwise. When animating,
 * it waits one second, then plays the destroy effect and the scale tween cached in Awake.
 */
using System.Collections;
using UnityEngine;

public class UIGreatMapNode_Icon : MonoBehaviour {

    public UISprite m_EnableSprite;
    public UISprite m_DisableSprite;
    public EffectCarDestroy m_Effect;

    private TweenScale m_TweenAni;

    // Use this for initialization
    void Awake()
    {
        // Taken from the enabled sprite, so that sprite must carry a TweenScale before
        // WaitAniStart runs.
        m_TweenAni = m_EnableSprite.GetComponent<TweenScale>();
    }

    public void SetIsEnableIcon(int Score, bool IsAni)
    {

        if (Score > 0)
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

    IEnumerator WaitAniStart()
    {
        yield return new WaitForSeconds(1.0f);

        m_Effect.ShowDestroyEffect();
        m_TweenAni.PlayForward();
    }
}
