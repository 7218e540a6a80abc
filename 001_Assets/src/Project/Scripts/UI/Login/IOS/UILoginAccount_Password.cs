/*
 * Collects a new password of at least 6 characters and moves on to page 4. Otherwise it shows the
 * warning.
 */
using UnityEngine;

public class UILoginAccount_Password : Controller
{
    public UILabel m_Label_Password;
    public UILabel m_Label_Warn;
    public UIInput m_Input;

    private void OnEnable()
    {
        InitData();
    }
	
	/// <summary>
	/// Only the length is checked here, so no upper limit applies on this page.
	/// </summary>
	public void OnButtonClicked_Send()
	{
		m_Label_Warn.gameObject.SetActive(!(m_Label_Password.text.Length >= 6));
		
		if (m_Label_Password.text.Length >= 6)
		{
			ChangeToPage(4);
		}
	}

    public void OnButtonClicked_Back()
    {
        ChangeToPage(0);
    }

    private void InitData()
    {
        m_Label_Warn.gameObject.SetActive(false);
        m_Label_Password.text = "6到16个字符，区分大小写";
        m_Label_Password.color = UnityEngine.Color.gray;		
        m_Input.text = string.Empty;
    }

    private void ChangeToPage(int idx)
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UILoginAccount_Page, idx);
        InitData();
    }
}
