/*
 * Every child particle system is collected and stopped on wake, and ShowDestroyEffect then plays
 * all of them together.
 */
using UnityEngine;

public class EffectCarDestroy : MonoBehaviour {
    ParticleSystem[] m_Effect;
    // Use this for initialization
    void Awake() {
        m_Effect = gameObject.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < m_Effect.Length; i++) {
            m_Effect[i].Stop();
        }
    }

    public void ShowDestroyEffect() {
        for (int i = 0; i < m_Effect.Length; i++) {
            m_Effect[i].Play();
        }
    }
}
