/*
 * Runs the SMS code page with a 99-second resend countdown driven by InvokeRepeating. Enabling the
 * page clears the inputs and starts the countdown, and disabling it stops the timer. A 4-character
 * code moves on to page 3.
 */
using UnityEngine;

public class UILoginAccount_Find : Controller
{
    public UILabel m_Label_ValidationNo;
    public UILabel m_Label_Time;
    public UILabel m_Label_Warn;
    public UIButton m_ButtonRetry;
    public UIInput m_Input;
    private int time;

    private void OnEnable()
    {		
        InitData();
        ResetCountDown();
    }

    private void OnDisable()
    {
        CancelInvoke("UpdateTime");
    }

    /// <summary>
    /// Called once a second. Because the first call fires at once, the label starts at 98. When
    /// time reaches 0, the next tick stops the timer and re-enables the retry button.
    /// </summary>
    private void UpdateTime()
    {
        if (time > 0)
        {
            time--;
            m_Label_Time.text = string.Format("{0}秒后重发", time);
        }
        else
        {
            CancelInvoke("UpdateTime");
            m_ButtonRetry.SetEnable(true);
            m_Label_Time.text = "获取验证码";
        }
    }

    public void OnButtonClicked_Send()
    {
        // The warning is shown for any length other than 4, including while the placeholder text
        // is still in the label.
        m_Label_Warn.gameObject.SetActive(!(m_Label_ValidationNo.text.Length == 4));

        if (m_Label_ValidationNo.text.Length == 4)
        {
            ChangeToPage(3);
        }
    }

    public void OnButtonClicked_Back()
    {
        ChangeToPage(0);
    }

    public void OnButtonClicked_Retry()
    {
        ResetCountDown();
    }

    /// <summary>
    /// The retry button stays disabled until the countdown ends, so a second InvokeRepeating is not
    /// scheduled on top of a running one.
    /// </summary>
    private void ResetCountDown()
    {
        time = 99;
        m_ButtonRetry.SetEnable(false);
        InvokeRepeating("UpdateTime", 0f, 1f);
    }

    private void InitData()
    {
        m_Label_Warn.gameObject.SetActive(false);
        m_Label_ValidationNo.text = "请输入短信验证码";
        m_Label_ValidationNo.color = UnityEngine.Color.gray;
        m_Input.text = string.Empty;
    }

    private void ChangeToPage(int idx)
    {		
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UILoginAccount_Page, idx);
        // Reset after the event, so the page shows a cleared form if it is entered again.
        InitData();
    }
}
