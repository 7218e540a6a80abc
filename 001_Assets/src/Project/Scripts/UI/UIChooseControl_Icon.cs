/*
 * One selectable entry in the control picker: it shows one of two child objects by selection state
 * and forwards clicks to the panel set through InitWithFather.
 */
using UnityEngine;



public class UIChooseControl_Icon : MonoBehaviour 
{
    /// <summary>
    /// 选中的状态
    /// </summary>
    public GameObject mEnable;

    /// <summary>
    /// 没有选中的状态
    /// </summary>
    public GameObject mDisable;

    private UIChooseControl m_Father;




    /// <summary>
    /// 注入自己的父节点
    /// </summary>
    /// <param name="Father"></param>
    public void InitWithFather(UIChooseControl Father)
    {
        m_Father = Father;
    }

    
    /// <summary>
    /// 设置是否被选中
    /// </summary>
    /// <param name="IsSelect"></param>
    public void SetIsSelect(bool IsSelect)
    {
        if (IsSelect)
        {
            mEnable.SetActive(true);
            mDisable.SetActive(false);
        }
        else
        {
            mEnable.SetActive(false);
            mDisable.SetActive(true);
        }
    }


    /// <summary>
    /// m_Father must be set through InitWithFather before this runs.
    /// </summary>
    void ClickIcon()
    {
        m_Father.ClickSwitch(this);
    }
}
