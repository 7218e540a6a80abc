/*
 * Handles the SDK's string status callbacks and turns them into state and game events. mSDKInited,
 * exposed through isSDKInited, tracks initialisation; onLogin and onLogout set the inherited
 * mLogined flag, and onLogin broadcasts the result the manager uses to fetch session data.
 */
using UnityEngine;

public class SDKBelravelJavaMsgReceiver : PlatformReveiceBase
{

	private bool mSDKInited = false;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public bool isSDKInited  { get { return mSDKInited; } }

	/*--------BELRAVEL call back-------*/
	void onSDKInitialized(string str)
	{
		// Only "ok" sets the flag; "failed" and "network_failed" clear it, and any other string
		// leaves the previous value unchanged.
		if(str.Equals("ok"))
		{
			mSDKInited = true;
		}
		else if(str.Equals("failed"))
		{
			mSDKInited = false;
		}
		else if(str.Equals("network_failed"))
		{		
			mSDKInited = false;
		}
	}

	void onLogin(string str)
	{
		// Clearing first means any result other than "success", including unlisted strings,
		// reports a failed login.
		mLogined = false;
		if(str.Equals("success"))
		{
			 mLogined = true;
		}
		else if(str.Equals("login_cancel"))
		{
			mLogined = false;
		}
		else if(str.Equals("login_failed"))
		{
			mLogined = false;
		}
		else if(str.Equals("login_app_key_invalid"))
		{
			mLogined = false;
		}
		
		Debug.Log (str);
		SendEvent (GameEvent.SysEvent.EVENT_SYS_PLATFORM_BELRAVEL_LOGIN_RESULT,mLogined);
	}

	void onLogout(string str)
	{
		if(str.Equals("logout_success"))
		{
		}
		// Every logout callback clears the login flag and runs the logout handling, whatever the
		// string says.
		mLogined = false;
		RequsetLogout();
	}
	
	protected override void RequsetLogout()
	{
		// The login UI is reopened only when the login type is 1; other login types get no UI
		// change here.
		if(GlobalValueManager.GetLoginType() == 1)
			SendEvent (GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UILoginBelravel");
	}

	void onQuitSDK(string str)
	{
		if(str.Equals("quit_sdk"))
		{
		}
		else
		{
		}
		
	}
	
	void onPay(string str)
	{
		if(str.Equals("success"))
		{
			
		}
		else if(str.Equals("failed"))
		{

		}
		else if(str.Equals("cancel"))
		{
			
		}
		else if(str.Equals("submit"))
		{
		}
		else
		{
			string[] strs = str.Split('|');
			if(strs.Length > 1)
			{
				if(strs[0].Equals("unknown_return_code"))
				{
				}
			}
		}
		
		Debug.Log("BaiduPay Result:" + str);
		// Only "success" counts as paid; "failed", "cancel", "submit" and any other string all
		// send the not-finished event.
		if(str.Equals("success")){
			SendEvent (GameEvent.SysEvent.kMSGIDX_REQ_PAY_SUCCESS);
		}else{
			SendEvent(GameEvent.SysEvent.ACT_CARD_PAY_NOT_FINISHED);
		}
	}
	
	void onSwitchAccount(string str)
	{
		if(str.Equals("user_switch_account"))
		{
			
		}else if(str.Equals("restart")){
			
		}else if(str.Equals("switch_account_success")){
			
		}else if(str.Equals("switch_account_cancel")){
			
		}else if(str.Equals("switch_account_failed"))
		{
			
		}
		
	}
}
