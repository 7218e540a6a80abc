/*
 * One selectable entry in the in-race settings panel: it shows one of two sprites' GameObjects by
 * selection state and forwards clicks to the panel set through InitWithFather.
 */
using UnityEngine;



public class UIMainGameSetting_Icon : MonoBehaviour 
{
    /// <summary>
    /// 选中的状态
    /// </summary>
    public UISprite mEnable;

    /// <summary>
    /// 没有选中的状态
    /// </summary>
    public UISprite mDisable;

    private UIMainGameSetting m_Father;




    /// <summary>
    /// 注入自己的父节点
    /// </summary>
    /// <param name="Father"></param>
    public void InitWithFather(UIMainGameSetting Father)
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
            mEnable.gameObject.SetActive(true);
            mDisable.gameObject.SetActive(false);
        }
        else
        {
            mEnable.gameObject.SetActive(false);
            mDisable.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Throws if InitWithFather has not run, since m_Father is otherwise null.
    /// </summary>
    void ClickIcon()
    {
        m_Father.ClickSwitch(this);
    }
}
