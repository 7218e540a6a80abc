/*
 * Handles the status strings reported for SDK operations and turns them into receiver state and
 * game events. onSDKInitialized records whether the SDK started, and onLogin parses a
 * '|'-separated login reply, stores the token and raises the login result event. onLogout and
 * onPay act on lost login and on payment outcome through members of PlatformReveiceBase. Most
 * other handlers only match known status strings. mLogined is not declared here, so it comes from
 * the base class, and onLogin, onLogout and onPay all read or write it.
 */
using UnityEngine;
using System;

public class SDK360JavaMsgReceiver : PlatformReveiceBase 
{
    /// <summary>
    /// Written only by onSDKInitialized and false from the start, so isSDKInited reads false until
    /// an initialization reply arrives.
    /// </summary>
    bool mSDKInited = false;
    public bool isSDKInited { get { return mSDKInited; } }
    void Start()
    {
    }

	// Update is called once per frame
	void Update () 
    {
	}

    /// <summary>
    /// Only the exact, case-sensitive value "true" marks the SDK initialized. Any other value, such
    /// as "True" or "false", clears the flag, so a later non-"true" reply undoes an earlier
    /// success.
    /// </summary>
    void onSDKInitialized(String str)
    {
        if (str.Equals("true") == true)
        {
            mSDKInited = true;
        }
        else
        {
            mSDKInited = false;
        }
    }
    void onLogin(String str)
	{
		Debug.Log("Login String:" + str); 
        // The reply is a status code, optionally followed by fields after '|'. For
        // "login_success|abc123", revStrs is ["login_success", "abc123"], so mLogined becomes
        // true, Token_Key360 becomes "abc123" and the result event carries true.
        String[] revStrs = str.Split(new Char[] { '|' });
        if (revStrs == null || revStrs.Length == 0)
        {
            return;
        }

        for (int i = 0; i < revStrs.Length; ++i)
        {
            Debug.Log("Login String:" + revStrs[i]);
        }

        // The three failure codes all clear mLogined. A code not listed here leaves mLogined as it
        // was, and that unchanged value is still sent in the result event.
        if (revStrs[0].Equals("get_access_token_failed") == true)
        {
            mLogined = false;
        }
        else if (revStrs[0].Equals("user_cancel_login") == true)
        {
            mLogined = false;
        }
        else if (revStrs[0].Equals("get_user_info_failed") == true)
        {
            mLogined = false;
        }
        else if (revStrs[0].Equals("login_success") == true)
        {
            mLogined = true;
            // For a bare "login_success" with no token field, mLogined is already true but the
            // method returns before SendEvent, so listeners get no login result for that reply.
            if(revStrs.Length < 2)
            {
                LogManager.LogError("No Receive 360 Access Token !!!!!!!!");
                return;
            }
            GlobalCacheValueManager.Token_Key360 = revStrs[1];
        }

        base.SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_360_LOGIN_RESULT, mLogined);
    }



    void onLoginOffline(String str)
    {
        if (str.Equals("login_success_in_offline_mode") == true)
        {
        }
        else if (str.Equals("login_failed_in_offline_mode") == true)
        {
        }
    }

    void onGetSocialInitInfo(String str)
    {
        if (str.Equals("get_social_init_info") == true)
        {

        }
        else if (str.Equals("get_social_init_info_exception") == true)
        {

        }
        else if (str.Equals("get_social_init_info_failed_without_login") == true)
        {
        }
    }

    void onUploadScore(String str)
    {
        if (str.Equals("upload_score_success") == true)
        {

        }
        else if (str.Equals("upload_score_exception") == true)
        {

        }
        else if (str.Equals("upload_score_failed_without_login") == true)
        {
        }
    }

    void onInviteFriend(String str)
    {
        if (str.Equals("invite_friend_success") == true)
        {

        }
        else if (str.Equals("invite_friend_exception") == true)
        {

        }
        else if (str.Equals("invite_friend_failed_without_login") == true)
        {
        }
    }

    void onGetContactContent(String str)
    {
        if (str.Equals("get_contact_content_success") == true)
        {

        }
        else if (str.Equals("get_contact_content_exception") == true)
        {

        }
        else if (str.Equals("get_contact_content_failed_without_login") == true)
        {
        }
    }

    void onShare(String str)
    {
        if (str.Equals("share_success") == true)
        {
        }
        else if (str.Equals("share_exception") == true)
        {
        }
        else if (str.Equals("share_failed_without_login") == true)
        {
        }
    }

    /// <summary>
    /// Every reply, including logout failures and unknown strings, falls through to clear mLogined
    /// and run RequsetLogout, so the user is treated as logged out whatever the status says.
    /// </summary>
    void onLogout(String str)
    {
        if (str.Equals("logout_success") == true)
        {

        }
        else if (str.Equals("logout_exception") == true)
        {
        }
        else if (str.Equals("logout_failed_without_login") == true)
        {
        }
        mLogined = false;
        RequsetLogout();
    }
    /// <summary>
    /// Opens the UILogin360 screen only when the stored login type equals e360Login. For any other
    /// login type it does nothing.
    /// </summary>
    protected override void RequsetLogout()
    {
        if (GlobalValueManager.GetLoginType() == (int)GlobalValueManager.eLoginType.e360Login)
            base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UILogin360");
    }
    void onGetRankFriend(String str)
    {
        if (str.Equals("get_rank_friend_success") == true)
        {

        }
        else if (str.Equals("get_rank_friend_exception") == true)
        {
        }
        else if (str.Equals("get_rank_friend_failed_without_login") == true)
        {
        }
    }

    void onGetGlobalRankList(String str)
    {
        if (str.Equals("get_global_rank_list_success") == true)
        {

        }
        else if (str.Equals("get_global_rank_list_exception") == true)
        {

        }
        else if (str.Equals("get_global_rank_list_failed_without_login") == true)
        {
        }
    }

    void onInviteFriendBySdk(String str)
    {
        if (str.Equals("invite_friend_by_sdk_success") == true)
        {
        }
        else if (str.Equals("invite_friend_by_sdk_exception") == true)
        {
        }
        else if (str.Equals("invite_friend_by_sdk_without_login") == true)
        {
        }
    }

    void onDisplayGameFriendRank(String str)
    {
        if (str.Equals("display_game_friend_rank_success") == true)
        {
        }
        else if (str.Equals("display_game_friend_rank_exception") == true)
        {
        }
        else if (str.Equals("display_game_friend_rank_without_login") == true)
        {
        }
    }

    void onBBS(String str)
    {
        if (str.Equals("bbs_success") == true)
        {

        }
        else if (str.Equals("bbs_exception") == true)
        {
        }
        else if (str.Equals("bbs_without_login") == true)
        {
        }
        else if (str.Equals("bss_net_invalid") == true)
        {
        }
    }

    void onQuitSDK(String str)
    {
        if (str.Equals("quit_sdk_success") == true)
        {
        }
        else if (str.Equals("user_close_ui_without_quit_sdk") == true)
        {
        }
        else if (str.Equals("quit_sdk_exception") == true)
        {
        }
    }

    void onRealNameRegister(String str)
    {
        if (str.Equals("real_name_register_success") == true)
        {

        }
        else if (str.Equals("real_name_register_exception") == true)
        {
        }
        else if (str.Equals("real_name_register_without_login") == true)
        {
        }
    }

    void onAntiAddictionQuery(String str)
    {
        if (str.Equals("anti_addiction_query_success") == true)
        {

        }
        else if (str.Equals("anti_addiction_exception") == true)
        {
        }
        else if (str.Equals("anti_addiction_without_login") == true)
        {
        }
        else if (str.Equals("no_user") == true)
        {
        }
        else if (str.Equals("not_adult") == true)
        {
        }
        else if (str.Equals("adult") == true)
        {
        }
        else if(str.Equals("json_data_error"))
        {
        }
    }

    /// <summary>
    /// In this chain only "pay_without_login" and "pay_access_token_invalid" act. Both call
    /// ShowRequestLogin, but only the first also clears mLogined.
    /// </summary>
    void onPay(String str)
    {
        Debug.Log("DoPay:" + str);
        if (str.Equals("pay_exception") == true)
        {
        }
        else if (str.Equals("pay_empty_string") == true)
        {
        }
        else if (str.Equals("pay_without_login") == true)
        {
            mLogined = false;
            ShowRequestLogin();
        }
        else if (str.Equals("pay_json_data_error") == true)
        {
        }
        else if (str.Equals("pay_access_token_invalid") == true)
        {
            ShowRequestLogin();
        }
        else if (str.Equals("pay_qt_invalid") == true)
        {
        }
        else if (str.Equals("pay_success") == true)
        {
        }
        else if (str.Equals("pay_cancel") == true)
        {
        }
        else if (str.Equals("paying") == true)
        {

        }
        
        // The result event depends only on an exact "pay_success". Every other reply, including
        // "pay_cancel", "paying" and unknown strings, sends ACT_CARD_PAY_NOT_FINISHED.
        if (str.Equals("pay_success") == true)
        {
        	base.SendEvent(GameEvent.SysEvent.kMSGIDX_REQ_PAY_SUCCESS, null);
		}
        else
        {
            base.SendEvent(GameEvent.SysEvent.ACT_CARD_PAY_NOT_FINISHED, null);
        }



    }
}
