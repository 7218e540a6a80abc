/*
 * Shows the rank-up hint when the OnBeginRankUpHintFadeIn message arrives. Relay results use the
 * left-aligned label to show a reward amount with a countdown that ticks once a second, while
 * other modes put the given text on the right-aligned label. Both labels are hidden on Awake, and
 * the chosen one is shown and played once by the alpha tween m_TweenAlpha.
 */
using zenvodor.app.scene;
using UnityEngine;

public class RankUpFadeInOutRoot : MonoBehaviour
{
    public UILabel m_LabelRightAlignment;
    public UILabel m_LabelLeftAlignment;
    public UILabel m_ShowLabel;
    public TweenAlpha_Extern m_TweenAlpha;
    public uint m_RewardNum;
    public uint m_RewardRemaindTime;

    void Awake()
    {
        LogManager.Log("RankUpFadeInOutRoot SetActive fasle");
        m_LabelRightAlignment.gameObject.SetActive(false);
        m_LabelLeftAlignment.gameObject.SetActive(false);
    }

    void Start()
    {
    }

    private void OnBeginRankUpHintFadeIn(RankFadeInInfo vRankFadeInInfo)
    {
        string showStr = vRankFadeInInfo.m_ShowStr;
        LogManager.Log("vRankFadeInInfo3:" + vRankFadeInInfo);
        switch (vRankFadeInInfo.m_MainType)
        {
            case CompetitionType.CT_RELAY:
                // Relay ignores m_ShowStr: the text comes from ShowReward, and the countdown's
                // first tick runs one second later.
                m_ShowLabel = m_LabelLeftAlignment;
                m_RewardNum = vRankFadeInInfo.m_RewardNum;
                m_RewardRemaindTime = vRankFadeInInfo.m_RewardRemaindTime;
                ShowReward();
                StartCountDownTime();
                break;
            default:
                m_ShowLabel = m_LabelRightAlignment;
                m_ShowLabel.text = showStr;
                break;
        }

        LogManager.Log("RankUpFadeInOutRoot SetActive true"); 
        m_ShowLabel.gameObject.SetActive(true);
        m_TweenAlpha.style = UITweener_Extern.Style.Once;
        m_TweenAlpha.enabled = true;
        m_TweenAlpha.PlayForward();
    }

    /// <summary>
    /// 开始计数
    /// </summary>
    public void StartCountDownTime()
    {
        InvokeRepeating("CountDownTime", 1, 1);
    }
    /// <summary>
    /// 倒数替换数据
    /// </summary>
    private void CountDownTime()
    {
        // The remaining time is unsigned, so it is checked before decrementing; at zero the
        // repeating call cancels itself.
        if (m_RewardRemaindTime > 0)
        {
            m_RewardRemaindTime--;
            ShowReward();
        }
        else
        {
            CancelInvoke("CountDownTime");
        }
    }

    /// <summary>
    /// 显示奖励
    /// </summary>
    private void ShowReward()
    {
        // TimeUtils splits the seconds, and each part is padded to two digits, so 5 h 3 min 9 s
        // reads 05:03:09.
        string hours = TimeUtils.GetHours(m_RewardRemaindTime).ToString();
        string minutesStr = TimeUtils.GetMinutes(m_RewardRemaindTime).ToString();
        string seconds = TimeUtils.GetSeconds(m_RewardRemaindTime).ToString();

        m_ShowLabel.text = string.Format(Localization.Get("UIResultRank_1"), 
            m_RewardNum, hours.PadLeft(2, '0') + ":" + minutesStr.PadLeft(2, '0') + ":" + seconds.PadLeft(2, '0'));
    }
}
