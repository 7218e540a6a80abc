/*
 * Shows collision visuals for a car: a friction particle emitter that runs and follows the contact
 * point only while speed is above 50, and an impact effect moved to a given point before it plays.
 */
using UnityEngine;

public class EffectCarCollide : MonoBehaviour
{
    public ParticleSystem m_FrictionEffect;
    public EffectCarDestroy m_ColliderEffect;

    public void ShowFrictionEffect(float CurrentSpeed, Vector3 Pos, Vector3 Nor)
    {
        if (CurrentSpeed > 50)
        {
            if (m_FrictionEffect != null && !m_FrictionEffect.enableEmission)
            {
                m_FrictionEffect.enableEmission = true;
            }
            // Places the emitter one normal length off the contact, so Pos (2,0,0) with Nor
            // (0,1,0) gives (2,1,0).
            m_FrictionEffect.transform.position = Pos + Nor;
        }
        else
        {
            StopFrictionEffect();
        }
    }

    public void StopFrictionEffect()
    {
        if (m_FrictionEffect != null && m_FrictionEffect.enableEmission)
        {
            m_FrictionEffect.enableEmission = false;
        }
    }

    public void ShowColliderEffect(Vector3 Pos)
    {
        m_ColliderEffect.transform.position = Pos;
        m_ColliderEffect.ShowDestroyEffect();
    }
}
