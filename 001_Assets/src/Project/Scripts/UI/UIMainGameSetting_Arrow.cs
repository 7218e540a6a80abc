/*
 * Toggle for arrow display: Start shows the saved global setting, and each click flips the local
 * flag, swaps which of two sprites is drawn and broadcasts the new value.
 */
using UnityEngine;



public class UIMainGameSetting_Arrow : Controller
{
    /// <summary>
    /// 选中的状态
    /// </summary>
    public UISprite mEnable;

    /// <summary>
    /// 没有选中的状态
    /// </summary>
    public UISprite mDisable;

    private bool IsSelect;
   



    void Start()
    {
        IsSelect = GlobalValueManager.GetIsEnableArrow();

        SetIsSelect(IsSelect);
    }

    /// <summary>
    /// 设置是否被选中
    /// </summary>
    /// <param name="IsSelect"></param>
    public void SetIsSelect(bool IsSelect)
    {
        if (IsSelect)
        {
            mEnable.enabled = true;
            mDisable.enabled = false;
        }
        else
        {
            mEnable.enabled = false;
            mDisable.enabled = true;
        }
    }


    
    void ClickIcon()
    {
        // The flip works on the local copy; the global setting is not written here.
        IsSelect = !IsSelect;

        SetIsSelect(IsSelect);

        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_ENABLE_ARROW, IsSelect);
    }
}
