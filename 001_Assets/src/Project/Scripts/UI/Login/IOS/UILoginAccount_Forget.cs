/*
 * Takes the registered phone number for account recovery. An 11-character entry is copied to the
 * find label and to GlobalCacheValueManager.userName before switching to page 6.
 */
using UnityEngine;

public class UILoginAccount_Forget : Controller
{
    public UILabel m_Label_PhoneNo;
    public UILabel m_Label_PhoneNo_Find;
    public UILabel m_Label_Warn;
    public UIInput m_Input;

    private void OnEnable()
    {
        InitData();
    }
	
	public void OnButtonClicked_Send()
	{
		// Only the length is checked, not whether the characters are digits.
		m_Label_Warn.gameObject.SetActive(!(m_Label_PhoneNo.text.Length == 11));
		
		if (m_Label_PhoneNo.text.Length == 11)
		{
			m_Label_PhoneNo_Find.text = m_Label_PhoneNo.text;
            GlobalCacheValueManager.userName = m_Label_PhoneNo.text;
			ChangeToPage(6);
		}
	}

    public void OnButtonClicked_Back()
    {
        ChangeToPage(0);
    }

    private void InitData()
    {
        m_Label_Warn.gameObject.SetActive(false);
        m_Label_PhoneNo.text = "请输入注册游戏的手机号";
        m_Label_PhoneNo.color = UnityEngine.Color.gray;
        m_Input.text = string.Empty;
    }

    private void ChangeToPage(int idx)
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UILoginAccount_Page, idx);
        InitData();
    }
}
