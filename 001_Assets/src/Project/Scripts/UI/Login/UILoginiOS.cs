/*
 * iOS login view on UILoginBase. UILoginAccount_Login's success event calls Login, which sets
 * IsLoginIOS, sends the login start event and schedules a 15-second timeout hint. Character info
 * triggers InitLevel only while IsLoginIOS is set and no relogin is running. A timeout clears the
 * flag. iOSAccountLogin opens UILoginAccount with 0 as its argument.
 */
using UnityEngine;
using static zenvodor.protocol.ss2c;
using static GameEvent;

public class UILoginiOS : UILoginBase
{
	private bool IsLoginIOS = false;
	
	public UILoginiOS ()
	{	
	}
	
	protected override void OnEnable ()
	{
		base.OnEnable ();
		
		RegistListen (SysEvent.kMSGIDX_REQ_LOGIN_IOS_SUCCESS, OnHandleLoginSuccess);
	}
	
	protected override void OnDisable ()
	{
		base.OnDisable ();
		
		UnRegistListen (SysEvent.kMSGIDX_REQ_LOGIN_IOS_SUCCESS, OnHandleLoginSuccess);
	}

	public override void ShowUI (object pSender)
	{
		SendEvent (UIEvent.EVENT_UI_HIDE_LOADING_TRANSPARENT, -1f);
		base.ShowUI (pSender);
		
		// Argument 1 only shows the view. Null or any other value also sends a total logout.
		if (pSender != null && (int)pSender == 1) {
			return;
		} else {
			SendEvent (FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT);
		}
	}
	
	private object OnHandleLoginSuccess (object pSender)
	{
		Login ();
		return null;
	}
	
	protected override object OnHandleRepCharInfo(object arg)
	{
		base.OnHandleRepCharInfo(arg);
		if(!IsLoginIOS || NetReLoginFlow.Singleton().GetIsRelogin())
			return null;
		CharacterInfo info = arg as CharacterInfo;
		InitLevel(info.char_info.bin_client_settings.client_settings.guide_race_flag == 0);	
		return null;
	}

	public override void Login ()
	{
		base.Login ();
		IsLoginIOS = true;
		SendEvent (SysEvent.kMSGIDX_REQ_LOGIN_IOS_START);
		// Cancelling first keeps only one pending timeout hint when Login runs again.
		CancelInvoke ("ShowLoginOverTimeHint");
		Invoke ("ShowLoginOverTimeHint", 15f);
	}

    public void iOSAccountLogin()
    {
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UILoginAccount", 0));
    }

	protected override void OnLoginOverTime (int index, object vObj)
	{
		IsLoginIOS = false;
	}
}
