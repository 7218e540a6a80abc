/*
 * Shows a health bar for the boss tank. Three seconds after updates begin, it stops a colour tween
 * once and resets the tween's sprite to its start colour.
 */
using UnityEngine;

public class UIMainGame_SubInfo_Pursue : Controller
{
    public UISprite mHPSprite;
    public TweenColor mTweenColor;

    private GameCarTank m_Target;
    public void Init(GameCarTank Target)
    {
        m_Target = Target;
    }

    private void Update()
    {
        if (m_Target == null)
        {
            return;
        }

        // The bar eases toward current over maximum HP. For example, fill 1, target 0.5 and delta
        // 0.1 give 0.9.
        mHPSprite.fillAmount = Mathf.Lerp(mHPSprite.fillAmount, m_Target.mHP / m_Target.mParameter.GetMaxHP(), Time.deltaTime * 2);

        // A negative timer means the tween is already stopped, and nothing here resets it.
        if (m_TweenTimer < 0f)
        {
            return;
        }

        m_TweenTimer += Time.deltaTime;
        if (m_TweenTimer > 3f)
        {
            m_TweenTimer = -1f;
            if (mTweenColor == null)
            {
                return;
            }

            mTweenColor.enabled = false;
            mTweenColor.GetComponent<UISprite>().color = mTweenColor.from;
        }
    }

    float m_TweenTimer;
}
