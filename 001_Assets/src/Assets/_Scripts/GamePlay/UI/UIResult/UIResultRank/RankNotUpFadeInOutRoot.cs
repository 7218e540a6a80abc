/*
 * Hides its root on Awake. The OnRankNotUpHintShow message shows the root again, puts the info's
 * text on the label and activates the font animation object.
 */
using UnityEngine;

public class RankNotUpFadeInOutRoot : MonoBehaviour
{
    public GameObject m_GameObjectRoot;
    public GameObject m_FontAni;
    public UILabel m_Label;

    void Awake()
    {
        m_GameObjectRoot.SetActive(false);
    }

    private void OnRankNotUpHintShow(RankFadeInInfo vRankFadeInInfo)
    {
        string showStr = vRankFadeInInfo.m_ShowStr;
        m_GameObjectRoot.SetActive(true);
        m_Label.text = showStr;
        m_FontAni.SetActive(true);
    }
}
