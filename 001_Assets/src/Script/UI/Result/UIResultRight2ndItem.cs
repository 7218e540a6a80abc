/*
 * A reward countdown row. SetDescriptionWithTime stores a number of seconds and starts a
 * once-per-second repeat. Each tick decrements the time and writes it into the description as
 * zero-padded hours, minutes and seconds. The tick after the time reaches zero cancels the repeat.
 * ScrollValueTo counts the value label between two numbers with a postfix.
 */
using UnityEngine;

public class UIResultRight2ndItem : MonoBehaviour
{
    public UILabel m_DescriptionLabel;
    public UILabel m_ValueLabel;
    uint m_Time;


    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    { 

    }
    public void SetDescriptionWithTime(uint vTime)
    {
        m_Time = vTime;
        LogManager.Log("m_Time:" + m_Time);
        // The first tick runs one second after this call, so the description keeps its previous
        // text until then.
        InvokeRepeating("CountDownTime", 1, 1);

    }
    void CountDownTime()
    {
        // The check keeps the unsigned counter from wrapping below zero. A tick at 1 still writes
        // 00:00:00, and the next tick stops the repeat.
        if (m_Time > 0)
        {
            --m_Time;
            LogManager.Log("CountDownTime m_Time:" + m_Time);
            string tempHourStr = TimeUtils.GetHours(m_Time).ToString();
            string tempMinuteStr = TimeUtils.GetMinutes(m_Time).ToString();
            string tempSecondStr = TimeUtils.GetSeconds(m_Time).ToString();
            // PadLeft turns single digits into two, e.g. 5 becomes "05".
            m_DescriptionLabel.text =
                "保持当前排名," + tempHourStr.PadLeft(2, '0') + ":" + tempMinuteStr.PadLeft(2, '0') + ":" + tempSecondStr.PadLeft(2, '0') + " 后获得奖励";
        }
        else
        {
            CancelInvoke("CountDownTime");
        }
    }
    public void ScrollValueTo(long vFromValue, long vToValue, string vPostfix, float vTime = 0.2f)
    {
        m_ValueLabel.m_PostfixStr = vPostfix;
        m_ValueLabel.SlideToByDuration(vFromValue, vToValue, vTime);
    }
}
