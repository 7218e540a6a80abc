/*
 * Runs the account/password page. It pre-fills the fields from GlobalValueManager and checks that
 * the account is 11 characters and the password at least 6. On success it stores the credentials
 * in the cache and the persistent store, closes UILoginAccount, then raises the iOS login success
 * event, which UILoginiOS answers by starting the login.
 */
using UnityEngine;

public class UILoginAccount_Login : Controller
{
    public UILabel m_Label_Title;
    public UILabel m_Label_WarnAccount;
    public UILabel m_Label_WarnPassword;
    public UIInput m_Input_Account;
    public UIInput m_Input_Password;
	
	private void OnEnable()
	{
        m_Input_Account.value = GlobalValueManager.GetAccount();
        m_Input_Password.value = GlobalValueManager.GetPSW();
		InitData();
	}
	
	public void OnButtonClicked_Login()
	{
        LogManager.Log("Account = " + m_Input_Account.value);
		// Both warnings are set independently, so both can show at once.
		m_Label_WarnAccount.gameObject.SetActive(!(m_Input_Account.value.Length == 11));
		m_Label_WarnPassword.gameObject.SetActive(!(m_Input_Password.value.Length >= 6));
		
        if (m_Input_Account.value.Length == 11 && m_Input_Password.value.Length >= 6)
        {
            GlobalCacheValueManager.isTempAccount = false;
            GlobalCacheValueManager.account = m_Input_Account.value;
            GlobalCacheValueManager.userName = m_Input_Account.value;
            GlobalCacheValueManager.password = m_Input_Password.value;

            GlobalValueManager.SetAccount(m_Input_Account.value);
            GlobalValueManager.SetPSW(m_Input_Password.value);

            // The panel is hidden before the success event is sent, so the login flow starts with
            // the account UI already closed.
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UILoginAccount");
            SendEvent(GameEvent.SysEvent.kMSGIDX_REQ_LOGIN_IOS_SUCCESS);
        }
	}
	
	public void OnButtonClicked_Forget()
	{
		ChangeToPage(5);
	}
	
	public void OnButtonClicked_Register()
	{
		ChangeToPage(1);
	}
	
	public void OnButtonClicked_Chosed()
	{	
		// Closes the panel without logging in or saving anything.
		SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UILoginAccount");
	}

    private void InitData()
    {
        m_Label_WarnAccount.gameObject.SetActive(false);
        m_Label_WarnPassword.gameObject.SetActive(false);
    }

    private void ChangeToPage(int idx)
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UILoginAccount_Page, idx);
        InitData();
    }
}
