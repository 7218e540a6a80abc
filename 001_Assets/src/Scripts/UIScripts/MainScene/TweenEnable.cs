using UnityEngine;

/// <summary>
/// TweenEnable, 新手引导的手指: 显示时从头播放它的动画, mIsPlayClick 时播放点击, 否则播放滑动.
/// </summary>
public class TweenEnable : MonoBehaviour
{
    public bool mIsPlayClick = false;
    public UITweener m_ClickTween;
    public UITweener m_MoveTween;

    void OnEnable()
    {
        UITweener tTween = mIsPlayClick ? m_ClickTween : m_MoveTween;
        tTween.ResetToBeginning();
        tTween.PlayForward();
    }
}
