/*
 * Shows the player's account page: ID, name and portrait from the user data, and a binding button
 * and a forum link button whose visibility comes from the platform config. It also handles logout,
 * binding, opening the link and redeeming an activity code. The portrait is first loaded in Start
 * and replaced when the loaded-portrait event arrives. Both steps use m_char_id.
 */
using UnityEngine;

public class UISetting_Account : Controller 
{
	public UITexture	m_PlayerIcon;
	public UILabel		m_PlayerName;
	public UILabel		m_PlayerID;
	
	public UILabel		m_QQLabel;
	
	public UILabel      m_ButtonLabel_Change;
	public UILabel      m_ButtonLabel_Binding;
	
	public UILabel		m_Activity;
	
	public UIButton     m_Binding;
	public UIButton     m_OpenURL;
	
	uint m_char_id;
	
	void Awake()
	{
        // The binding button appears only when the platform allows tourist login and the current
        // login type is Tencent.
        m_Binding        .gameObject.SetActive(DataConfigAppMaster.Singleton().m_Info.GetPlatformTouristLogin() && 
                                               GlobalValueManager.GetLoginType() == (int)LoginType.kTencent);
        m_OpenURL        .gameObject.SetActive( DataConfigAppMaster.Singleton().m_Info.GetPlatformBBSURI() != string.Empty);
	}
	// Use this for initialization
	void Start () 
	{
		// m_char_id must be set before ShowUIPlayerInfo, which loads the portrait by it.
		m_char_id = DataUserManager.Singleton().GetUserInfo().pic_id;
		
		m_QQLabel.text                = Localization.Get("COMMON_SERVER_QQ"            );
		ShowUIPlayerInfo();
	}
	
	void OnEnable()
	{
		RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
        RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BINDING_SUCCESS , OnHandleChangeButtonState);
	}
	
	void OnDisable()
	{
		UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
        UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BINDING_SUCCESS , OnHandleChangeButtonState);
	}
	
	void ShowUIPlayerInfo()
	{
		m_PlayerID.text        = "ID : " + DataUserManager.Singleton().GetUserInfo().ID.ToString();
		m_PlayerName.text      =           DataUserManager.Singleton().GetUserInfo().UserName;
		m_PlayerIcon.mainTextureUnconvertedMaterial = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(m_char_id);
	}
	
	object OnHandleLoadedPortrait(object vArg)
    {
        Texture2D tempCharIcon = GetPortraitFile.Singleton().GetWithId(m_char_id);
	    // A null lookup keeps whatever texture is already shown.
	    if (tempCharIcon != null)
        {
            m_PlayerIcon.mainTextureUnconvertedMaterial = tempCharIcon;
        }
	    return null;
	}

    object OnHandleChangeButtonState(object vArg)
    {
        // Runs after a successful binding: the button stays enabled only while the login type is
        // Tencent.
        m_Binding       .SetEnable(GlobalValueManager.GetLoginType() == (int)LoginType.kTencent);
        
        return null;
    }
	
    //点击注销按钮
	public void Logout()
	{
        // A regular account clears its user data and init flags, then fires the change-user event.
        // A temporary account skips the reset and opens the login account screen instead.
        if(!GlobalCacheValueManager.isTempAccount)
        {
            DataUserManager.Singleton().ResetData();
            DataUserManager.Singleton().GetUserInstance().SetIsInitInSwitchUser(false);
            NetGameFlow.Singleton().m_InitGame = false;
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CHANGE_USER,(int)LogOutTarget.Account);
        }
        else
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UILoginAccount",(int)LogOutTarget.Account));
        }
	}

    //绑定按钮
    public void OnBinding()
    {
        SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BINDING_LOGIN);
    }
	//打开BBS按钮
	public void OpenURL()
	{
		Application.OpenURL(DataConfigAppMaster.Singleton().m_Info.GetPlatformBBSURI());
	}
	
	public void OnActivitySend()
    {
        ActivityDataManager.Instance.ReqDrawCodeAward(m_Activity.text, true);
	}
}
