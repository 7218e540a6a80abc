/*
 * Login view for the WDJ SDK, built on UILoginBase. ShowUI picks an action from its int argument.
 * Login calls the PC simulation hook in the editor or on a Windows player, and the SDK login
 * elsewhere. A successful SDK result sets mIsLogin and restarts a 15-second timeout hint.
 * Character info starts level setup only while mIsLogin holds and no relogin is in progress.
 */
using UnityEngine;
using static GameEvent;

public class UILoginWDJ : UILoginBase
{

	public UILoginWDJ ()
	{
		
	}
	
	protected override void OnEnable ()
	{
		base.OnEnable ();
		RegistListen (SysEvent.EVENT_SYS_PLATFORM_WDJ_LOGIN_RESULT, OnHandleWDJLoginResult);
	}
	
	protected override void OnDisable ()
	{
		base.OnDisable ();
		UnRegistListen (SysEvent.EVENT_SYS_PLATFORM_WDJ_LOGIN_RESULT, OnHandleWDJLoginResult);
	}
	
	public override void ShowUI (object pSender)
	{
		
		SendEvent (UIEvent.EVENT_UI_HIDE_LOADING_BLOCK, -1f);
		base.ShowUI (pSender);
		
		// 1 starts the SDK login, 2 logs out of the SDK when the stored login type is 1, and 3
		// logs in as a tourist. Null or any other value sends a total logout.
		if (pSender != null && (int)pSender == 1) {
			SendEvent (SysEvent.EVENT_SYS_PLATFORM_WDJ_LOGIN_SDK);
		} else if (pSender != null && (int)pSender == 2) {
			if (GlobalValueManager.GetLoginType () == 1) {
				SDKWDJManager.Singleton ().Logout ();
			}
		} else if (pSender != null && (int)pSender == 3) {
			TouristLogin ();
		} else {
			SendEvent (FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT);
		}
	}
	
	protected override object OnHandleRepCharInfo (object arg)
	{
		base.OnHandleRepCharInfo (arg);
		if (!mIsLogin || NetReLoginFlow.Singleton ().GetIsRelogin ())
			return null;
		zenvodor.protocol.ss2c.CharacterInfo info = arg as zenvodor.protocol.ss2c.CharacterInfo;
		// A guide_race_flag of 0 is passed as true to InitLevel.
		InitLevel (info.char_info.bin_client_settings.client_settings.guide_race_flag == 0);	
		return null;
	}
	
	public override void Login ()
	{
		base.Login ();
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsPlayer)
			InitSimulateOnPC ();
		else
			SendEvent (SysEvent.EVENT_SYS_PLATFORM_WDJ_LOGIN_SDK);
	}
	
	private object OnHandleWDJLoginResult (object pSender)
	{
		Debug.Log (pSender);
		// The argument must be a boxed bool. A false result leaves mIsLogin and the timer
		// unchanged.
		if ((bool)pSender) {
			mIsLogin = true;
			CancelInvoke ("ShowLoginOverTimeHint");
			// Cancelling first keeps only one pending timeout hint when results repeat.
			Invoke ("ShowLoginOverTimeHint", 15f);
		}
		return null;
	}
	
	protected override void InitSimulateOnPC ()
	{
		
	}
	
	protected override void OnLoginOverTime (int index, object vObj)
	{
		// Clearing the flag makes later character info skip InitLevel.
		mIsLogin = false;
	}
}
