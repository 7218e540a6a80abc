/*
 * Drives the emission of the child "Effect" particle system for a hand-brake effect. The rate is
 * scaled by a quality factor that SetEmitRate sets.
 */
using UnityEngine;

public class EffectCarHandBreak : MonoBehaviour {
    public ParticleSystem m_Effect;
    private float mIntensityFactor = 1.0f;
	// Use this for initialization
	void Start () {
        m_Effect = transform.FindChild("Effect").GetComponent<ParticleSystem>();
	}

    public void SetEmitRate(int TargetQuality) {
        if (TargetQuality == 2) {
            mIntensityFactor = 1f;
        } else if (TargetQuality == 1) {
            mIntensityFactor = 0.7f;
        } else {
            mIntensityFactor = 0.4f;
        }
    }

    public void ShowBreakEffect(float Intensity) {
        if (m_Effect != null && m_Effect.enableEmission == false) {
            m_Effect.enableEmission = true;
        }

        // The rate is limited to 30–40 before scaling. With quality 1 (factor 0.7), an Intensity
        // of 0.5 gives (5 + 30) × 0.7 = 24.5.
        m_Effect.emissionRate = Mathf.Clamp((Intensity * 10f + 30) * mIntensityFactor, 30f * mIntensityFactor, 40f * mIntensityFactor);
    }

    public void StopBreakEffect() {
        if (m_Effect != null && m_Effect.enableEmission) {
            m_Effect.enableEmission = false;
        }
    }
}
