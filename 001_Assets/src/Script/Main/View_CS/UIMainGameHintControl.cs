/*
 * Drives one pooled hint label of UIMainGameHint. InitWithHintType restarts its tweens and a
 * two-second timer, and InitNo2Effect shows at most one m_EffectLevel effect. Update fades the
 * label out over its last half second, then returns it through the owner's HideLabel.
 */
using UnityEngine;

public class UIMainGameHintControl : MonoBehaviour
{
    public UILabel m_Target;
    public TweenAlpha m_AlphaShow;
    public TweenPosition m_PosShow;

    [HideInInspector]
    public float m_Timer = 1.0f;

    private UIMainGameHint m_Father;

    /// <summary>
    /// Set from the global quality in Start; while it is false, InitNo2Effect hides every effect.
    /// </summary>
    bool IsShowPartical = false;

    public EffectCarDestroy[] m_EffectLevel;
    void Start()
    {
        if (GlobalValueManager.GetGlobalQuality() >= 2)
        {
            IsShowPartical = true;
        }
    }

    //初始化
    public void InitWithHintType(UIMainGameHint Father)
    {
        m_Timer = 2;
        m_AlphaShow.duration = 0.15f;
        m_AlphaShow.ResetToBeginning();
        m_AlphaShow.Play(true);
        m_PosShow.ResetToBeginning();
        m_PosShow.Play(true);
        transform.localPosition = Vector3.zero;
        m_Father = Father;
    }

    public void InitNo2Effect(int No2Level)
    {
        for (int i = 0; i < m_EffectLevel.Length; ++i)
        {
            // Levels are 1-based: level 2 with three effects shows index 1 and hides 0 and 2.
            // Level 0, or a level above the count, hides them all.
            if (No2Level - 1 == i && IsShowPartical)
            {
                if (m_EffectLevel[i].gameObject.activeSelf == false)
                {
                    m_EffectLevel[i].gameObject.SetActive(true);
                }
                m_EffectLevel[i].ShowDestroyEffect();
            }
            else
            {
                if (m_EffectLevel[i].gameObject.activeSelf || IsShowPartical == false)
                {
                    m_EffectLevel[i].gameObject.SetActive(false);
                }
            }
        }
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
