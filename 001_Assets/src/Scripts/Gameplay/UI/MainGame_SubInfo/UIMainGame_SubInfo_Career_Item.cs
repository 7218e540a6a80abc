/*
 * Drives one star row. Init shows the row with its goal text, and SetIsEnableStar plays the show
 * or hide tweens and the Animator when the star state flips. Two seconds later, ForceSetShow or
 * ForceSetHide snaps the label colour, sprite alpha and scale to the tween end values. Each flip
 * cancels the opposite pending snap, so a quick toggle does not undo the newer state.
 */
using UnityEngine;

public class UIMainGame_SubInfo_Career_Item : MonoBehaviour
{
    public UISprite mIconSprite;
    public Animator mAni;
    public TweenScale mStarShowAni;
    public TweenAlpha mStarHideAni;
    public TweenColor mLabelAni;
    public UILabel m_StarInfo;

    /// <summary>
    /// Starts false, so a first call with false does nothing.
    /// </summary>
    private bool mIsEnable;

    private bool mIsActiveStarAni;
    public bool GetIsActiveStarAni()
    {
        return mIsActiveStarAni;
    }

    public void Init(string HintInfo)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        m_StarInfo.text = HintInfo;
    }

    public void SetIsEnableStar(bool IsEnable)
    {
        // Repeated calls with the same state return here, which lets the caller pass the state on
        // every checked frame without replaying animations.
        if (IsEnable == mIsEnable)
        {
            return;
        }

        mIsEnable = IsEnable;
        if (IsEnable)
        {
            mStarHideAni.enabled = false;

            mIconSprite.color = Color.white;
            mStarShowAni.ResetToBeginning();
            mStarShowAni.PlayForward();

            mStarShowAni.ResetToBeginning();
            mLabelAni.PlayForward();

            mAni.gameObject.SetActive(true);
            mAni.Play("animation");

            mIsActiveStarAni = true;
            // Invoke and CancelInvoke look the method up by its name as a string, so renaming
            // ForceSetShow or ForceSetHide stops these calls from finding it.
            Invoke("ForceSetShow", 2f); // TweenAlpha 结束之后将补丁设置为完全显示。
            CancelInvoke("ForceSetHide");
        }
        else
        {
            mIsActiveStarAni = false;
            mLabelAni.PlayReverse();

            mStarHideAni.ResetToBeginning();
            mStarHideAni.PlayForward();
            Invoke("ForceSetHide", 2f); // TweenAlpha 结束之后将补丁设置为完全隐藏。
            CancelInvoke("ForceSetShow");
        }
    }

    private void ForceSetHide()
    {
        mLabelAni.GetComponent<UILabel>().color = mLabelAni.from;

        // Alpha comes from the hide tween's end value, while scale comes from the show tween's
        // start value.
        mStarShowAni.GetComponent<UISprite>().alpha = mStarHideAni.to;
        mStarShowAni.transform.localScale = mStarShowAni.from;
    }
    private void ForceSetShow()
    {
        mLabelAni.GetComponent<UILabel>().color = mLabelAni.to;

        mStarShowAni.GetComponent<UISprite>().alpha = mStarHideAni.from;
        mStarShowAni.transform.localScale = mStarShowAni.to;
    }
}
