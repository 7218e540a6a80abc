/*
 * Drives one pooled gold hint label. InitWithHintType restarts its fade-in and move tweens and a
 * one-second timer. Update fades the label out over the last half second, then returns it through
 * the owner's HideLabel, which deactivates it and so stops these updates.
 */
using UnityEngine;

public class UIMainGameHintGoldControl : MonoBehaviour
{
    public UILabel m_Target;
    public TweenAlpha m_AlphaShow;
    public TweenPosition m_PosShow;

    [HideInInspector]
    public float m_Timer = 1.0f;

    private UIMainGameHintGold m_Father;

    //初始化
    public void InitWithHintType(UIMainGameHintGold Father)
    {
        m_Timer = 1;
        m_AlphaShow.duration = 0.15f;
        m_AlphaShow.ResetToBeginning();
        m_AlphaShow.Play(true);
        m_PosShow.ResetToBeginning();
        m_PosShow.Play(true);
        transform.localPosition = Vector3.zero;
        m_Father = Father;
    }

    void Update()
    {
        m_Timer -= Time.deltaTime;
        if (m_Timer < 0.5 && m_AlphaShow.enabled == false)
        {
            m_AlphaShow.duration = 0.5f;
            m_AlphaShow.Play(false);
        }
        if (m_Timer <= 0)
        {
            m_Father.HideLabel(this);
        }
    }
}
