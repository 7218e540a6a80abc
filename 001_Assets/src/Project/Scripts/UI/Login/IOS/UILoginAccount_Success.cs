/*
 * Counts down on the success page and then returns to page 0. Pressing Back leaves at once.
 */
using UnityEngine;

public class UILoginAccount_Success : Controller
{
    public UILabel m_Label_Time;
    private int time;

    private void OnEnable()
    {
        time = 4;
        // The first tick fires at once, so the label shows 3, 2, 1, 0, and the tick after that
        // leaves the page.
        InvokeRepeating("UpdateTime", 0f, 1f);
    }

    private void UpdateTime()
    {
        if (time > 0)
        {
            time--;
            m_Label_Time.text = string.Format("{0}", time);
        }
        else
        {
            CancelInvoke("UpdateTime");
            m_Label_Time.text = string.Empty;
            ChangeToPage(0);
        }
    }

    public void OnButtonClicked_Back()
    {
        ChangeToPage(0);
    }

    private void ChangeToPage(int idx)
    {
        // OnEnable sets time to 4 again, so this value is replaced on the next visit.
        time = 3;
        CancelInvoke("UpdateTime");
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UILoginAccount_Page, idx);
    }
}
