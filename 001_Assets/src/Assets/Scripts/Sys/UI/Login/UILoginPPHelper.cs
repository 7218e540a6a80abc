/*
 * PP channel login screen. Shown with PP_BAR_LOGIN, it starts the PP SDK; otherwise it raises a
 * full logout, and either way it resets Time.timeScale to 1. The login-success event sets mIsLogin
 * and restarts the 15 second timeout, and the logout event clears it. Character info enters the
 * level through InitLevel unless a relogin is active, and the timeout tip's button also quits PP.
 */
using UnityEngine;
using zenvodor.protocol;

public class UILoginPPHelper : UILoginBase {

    protected override void OnEnable() {
        base.OnEnable();
        // Login-success and logout listeners are added after the base ones and removed in
        // OnDisable.
        RegistListen(GameEvent.SysEvent.kMSGIDX_REQ_LOGIN_PP_SUCCESS, OnHandlePPLoginSuccess);
        RegistListen(GameEvent.SysEvent.kMSGIDX_REQ_LOGOUT_PP, OnHandlePPLogout);
    }

    protected override void OnDisable() {
        base.OnDisable();
        UnRegistListen(GameEvent.SysEvent.kMSGIDX_REQ_LOGIN_PP_SUCCESS, OnHandlePPLoginSuccess);
        UnRegistListen(GameEvent.SysEvent.kMSGIDX_REQ_LOGOUT_PP, OnHandlePPLogout);
    }

    public override void ShowUI(object pSender) {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_TRANSPARENT, -1f);
        base.ShowUI(pSender);

        if (pSender != null && (int)pSender == (int)PPChannelBarType.PP_BAR_LOGIN) {
            SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_PP_LOGIN_SDK);
        } else { 
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT);
        }

        // Sets game speed back to normal each time this screen opens.
        Time.timeScale = 1;
    }

    protected override  object OnHandleRepCharInfo(object arg)
    {
        base.OnHandleRepCharInfo(arg);

        // Same guard as the other platforms: no level start before login or during a relogin.
        if (!mIsLogin || NetReLoginFlow.Singleton().GetIsRelogin()) {
            return null;
        }
        zenvodor.protocol.ss2c.CharacterInfo p = arg as zenvodor.protocol.ss2c.CharacterInfo;

        // A guide_race_flag of 0 means the green-hand start; any other value loads the road level.
        InitLevel((int)p.char_info.bin_client_settings.client_settings.guide_race_flag == 0);

        return null;
    }

    public void PPLogin() {
        // Editor and Windows player runs use the empty PC hook; other platforms send the PP SDK
        // login event.
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor ||
            Application.platform == RuntimePlatform.WindowsPlayer) {

            InitSimulateOnPC();
            return;
        } else {
            SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_PP_LOGIN_SDK);
        }
    }

    // SDK登录完成.
    object OnHandlePPLoginSuccess(object pSender) {
        // Sets the flag without reading the payload, then restarts the 15 second timeout so
        // repeated successes do not stack hints.
        mIsLogin = true;

        CancelInvoke("ShowLoginOverTimeHint");
        Invoke("ShowLoginOverTimeHint", 15f);

        return null;
    }

    protected override void InitSimulateOnPC(){
    }

    object OnHandlePPLogout(object pSender) {
        // After a PP logout, character info is ignored until the next login success.
        mIsLogin = false;
        return null;
    }

    protected override void OnLoginOverTime(int index, object vObj) {
        mIsLogin = false;
        PPHelper.Singleton().Quit();
    }
}
