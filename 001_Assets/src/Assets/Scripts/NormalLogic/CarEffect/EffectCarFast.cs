/*
 * Fades a speed-effect object in and out. ShowFastEffect switches the node on and sets an alpha
 * cap from the current speed. Update then raises or lowers the alpha of the material's
 * "_TintColor" toward that cap or down to zero.
 */
using UnityEngine;

public class EffectCarFast : MonoBehaviour {
    public GameObject m_FastEffectNode;
    /// <summary>
    /// Once StopFastEffect clears this, ShowFastEffect returns at once for the rest of this
    /// component's life, so the effect can only fade out.
    /// </summary>
    private bool IsActive = true;
    public float m_ShowSpeed = 150f;
    private bool IsPlay = false;

    private float m_CurrentAlpha = 0;
    private float m_TargetAlpha = 0;

    public void ShowFastEffect(float CurrentSpeed, float MaxSpeed, int No2Level) {
        if (!IsActive) {
            return;
        }
        if (m_FastEffectNode != null && m_FastEffectNode.activeSelf == false) {
            m_FastEffectNode.gameObject.SetActive(true);
        }
        if (!IsPlay && CurrentSpeed > m_ShowSpeed) {
            IsPlay = true;
        }
        if (IsPlay) {
            // The cap eases toward 0.3, or toward 0.75 when No2Level is above 2. The alpha is the
            // speed above m_ShowSpeed as a share of MaxSpeed: speed 200, show speed 150 and max
            // 250 give 0.2, limited by the cap.
            m_TargetAlpha = Mathf.Lerp(m_TargetAlpha, 0.3f * (No2Level > 2 ? 2.5f : 1f), Time.deltaTime * 6f);
            m_CurrentAlpha = Mathf.Clamp((CurrentSpeed - m_ShowSpeed) / MaxSpeed, 0, m_TargetAlpha); 
        } 
    }

    public void StopFastEffect() {
        IsPlay = false;
        IsActive = false;
    }

    void Update() {
        if (m_FastEffectNode == null) {
            return;
        }

        if (m_FastEffectNode.activeSelf == false) {
            return;
        }
        
        if (IsPlay) {            
            Color TintColor = m_FastEffectNode.renderer.material.GetColor("_TintColor");
            TintColor = new Color(TintColor.r, TintColor.g, TintColor.b, Mathf.Clamp(TintColor.a + Time.deltaTime * 5,0f, m_CurrentAlpha));
            m_FastEffectNode.renderer.material.SetColor("_TintColor", TintColor);
        } else {
            Color TintColor = m_FastEffectNode.renderer.material.GetColor("_TintColor");
            TintColor = new Color(TintColor.r, TintColor.g, TintColor.b, Mathf.Clamp(TintColor.a - Time.deltaTime * 5, 0f, 1f));
            m_FastEffectNode.renderer.material.SetColor("_TintColor", TintColor);
            // The node is switched off only after the fade-out reaches near zero, which lets the
            // fade finish first.
            if (TintColor.a <= 0.01f) {
                m_FastEffectNode.SetActive(false);
            }
        }
    }

}
