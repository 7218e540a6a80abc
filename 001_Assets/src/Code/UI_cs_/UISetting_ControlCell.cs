/*
 * Shows one control-scheme choice in an enabled or disabled look and passes clicks to its parent
 * UISetting_Control.
 */
using UnityEngine;

public class UISetting_ControlCell : MonoBehaviour
{
    public GameObject      m_Enable;
    public GameObject      m_Disable;
    private UISetting_Control m_Father;
	// Use this for initialization
    public void InitWithFather(UISetting_Control Father)
    {
        m_Father = Father;
    }
    public void SetIsSelect(bool IsSelect)
    {
        if (IsSelect)
        {
            m_Enable.SetActive(true);
            m_Disable.SetActive(false);
        }
        else
        {
            m_Enable.SetActive(false);
            m_Disable.SetActive(true);
        }
    }

    public void ClickIcon()
    {
        // m_Father stays null until the parent's Start calls InitWithFather.
        m_Father.ClickSwitch(this);
    }
}
