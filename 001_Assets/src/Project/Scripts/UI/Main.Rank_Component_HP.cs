/*
 * Drives a health bar with a trailing background fill. SetHP tints the bar and a change label red
 * for a loss and green otherwise, jumps the slider to the new fraction and sets the trailing
 * sprite's target. Update then counts down mWaitTimer and eases the trailing fill toward that
 * target, playing the hide tween once it arrives. mIsPlay, mWaitTimer and mTargetHPSpriteValue are
 * the state the two methods share.
 */
using UnityEngine;



public class UIMainGame_Rank_Component_HP : MonoBehaviour 
{
    /// <summary>
    /// 血量表象精灵
    /// </summary>
    public UISlider mHPSlider;

    /// <summary>
    /// 满血
    /// </summary>
    public UISprite mFullHPSprite;

    /// <summary>
    /// 后一个血条背景
    /// </summary>
    public UISprite mNextHPSprite;

    /// <summary>
    /// 显示增加的血量
    /// </summary>
    public UILabel mNumberLabel;






    /// <summary>
    /// 后一个血条背景精灵的目标值
    /// </summary>
    private float mTargetHPSpriteValue;

    /// <summary>
    /// 后面一个血条慢慢下降的速度
    /// </summary>
    private float mSubHPSpeed;

    /// <summary>
    /// 是否开始播方
    /// </summary>
    private bool mIsPlay = false;




    /// <summary>
    /// 显示的动画驱动器
    /// </summary>
    public TweenAlpha mShowAction;

    /// <summary>
    /// 隐藏的动画驱动器
    /// </summary>
    public TweenAlpha mHideAction;



    /// <summary>
    /// 开始执行变化动作前的等待时间
    /// </summary>
    private float mWaitTimer = 0.2f;



    void Awake()
    {
        mTargetHPSpriteValue = mNextHPSprite.fillAmount;

        // Zero alpha leaves the slider's own sprite invisible.
        mHPSlider.GetComponent<UISprite>().color = new Color(255f, 255f, 255f, 0f);
    }




    /// <summary>
    /// 设置血量
    /// </summary>
    /// <param name="AddValue"></param>
    /// <param name="HP"></param>
    /// <param name="MaxHP"></param>
    public void SetHP(float AddValue, float HP, float MaxHP)
    {
        if (AddValue < 0)
        {
            mFullHPSprite.color = Color.red;
            mNumberLabel.color = Color.red;
            // A negative value already prints its minus sign; rounding goes through decimal to two
            // places, e.g. -12.346 shows as -12.35.
            mNumberLabel.text = string.Empty + (float)(decimal.Round((decimal)AddValue, 2));
        }
        else
        {
            mFullHPSprite.color = Color.green;
            mNumberLabel.color = Color.green;
            // Zero takes this branch and shows as "+0" in green.
            mNumberLabel.text = "+" + (float)(decimal.Round((decimal)AddValue, 2));
        }

        // The trailing sprite takes the previous slider value before the slider jumps, so it
        // starts where the bar was; MaxHP must be non-zero for the fraction.
        mNextHPSprite.fillAmount = mHPSlider.value;
        mHPSlider.value = HP / MaxHP;
        mTargetHPSpriteValue = mHPSlider.value;
        mShowAction.ResetToBeginning();
        mShowAction.PlayForward();
        
        mHideAction.enabled = false;

        // On a gain the trailing fill snaps up at once, and the negative timer lets Update finish
        // and play the hide tween on its first frame.
        if (mTargetHPSpriteValue > mNextHPSprite.fillAmount)
        {
            mNextHPSprite.fillAmount = mTargetHPSpriteValue;

            mIsPlay = true;

            mWaitTimer = -0.2f;

            return;
        }

        mIsPlay = true;
        // On a loss the trailing fill holds for 0.4 s before it starts falling.
        mWaitTimer = 0.4f;
    }




    

    void Update()
    {
        if (!mIsPlay)
        {
            return;
        }

        mWaitTimer -= Time.deltaTime;

        if (mWaitTimer < 0)
        {
            // Each frame closes about 3×deltaTime of the remaining gap, e.g. at 60 fps a gap of
            // 0.5 shrinks by 0.025.
            mNextHPSprite.fillAmount = Mathf.Lerp(mNextHPSprite.fillAmount, mTargetHPSpriteValue, Time.deltaTime * 3f);

            // Lerp toward a target only approaches it, so within 0.01 the fill snaps and the
            // animation ends.
            if (Mathf.Abs(mNextHPSprite.fillAmount - mTargetHPSpriteValue) <= 0.01f)
            {
                mNextHPSprite.fillAmount = mTargetHPSpriteValue;

                 mIsPlay = false;

                mHideAction.ResetToBeginning();
                mHideAction.PlayForward();
            }
        }
    }



}
