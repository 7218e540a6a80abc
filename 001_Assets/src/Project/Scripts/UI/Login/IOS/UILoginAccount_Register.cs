/*
 * Runs the phone registration page. An agreement toggle gates the send button and the Next label
 * colour. With agreement and an 11-character number, it copies the number to the validation label
 * and userName, then goes to page 2.
 */
using UnityEngine;


public class UILoginAccount_Register : Controller
{
    public UILabel m_Label_PhoneNo;
    public UILabel m_Label_PhoneNo_Validation;
    public UILabel m_Label_Warn;
    public UILabel m_Label_Next;
    public GameObject m_Toggle_Agreed;
    public UIButton m_Button_Send;
    public UIInput m_Input;

    private bool isActiveButton = true;

    private void OnEnable()
    {
        InitData();
    }

    public void OnButtonClicked_Send()
    {
        m_Label_Warn.gameObject.SetActive(!(m_Label_PhoneNo.text.Length == 11));
		
		// The warning depends only on length, so with agreement off a valid number neither warns
		// nor advances.
		if (isActiveButton && m_Label_PhoneNo.text.Length == 11)
		{
			m_Label_PhoneNo_Validation.text = m_Label_PhoneNo.text;
            GlobalCacheValueManager.userName = m_Label_PhoneNo.text;
            ChangeToPage(2);
		}
    }

    public void OnButtonClicked_Back()
    {
        ChangeToPage(0);
    }

    public void OnQualityControlChange()
    {
        // Flips the flag rather than reading the toggle. This relies on each call matching one
        // state change, starting from true.
        isActiveButton = !isActiveButton;
        m_Toggle_Agreed.SetActive(isActiveButton);
		m_Button_Send.SetEnable(isActiveButton);
        m_Label_Next.color = isActiveButton ? UnityEngine.Color.white : UnityEngine.Color.gray;
    }

    private void InitData()
    {
        // Restores the agreed state each time the page opens or is left.
        isActiveButton = true;
        m_Button_Send.SetEnable(true);
        m_Label_Warn.gameObject.SetActive(false);
        m_Label_Next.color = UnityEngine.Color.white;
        m_Label_PhoneNo.text = "请输入手机号，获取验证码";
        m_Label_PhoneNo.color = UnityEngine.Color.gray;
        m_Input.text = string.Empty;
    }

    private void ChangeToPage(int idx)
    {	
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UILoginAccount_Page, idx);
        InitData();
    }
}
