/*
 * Tencent login screen offering QQ, Weixin and guest login. Shown with the TENCENT button type, it
 * counts the available login options and, if any exist, auto-starts login on whichever of QQ or
 * Weixin was used last. TOURIST starts guest login, and anything else raises a full logout.
 * QQLogin and WeixinLogin share a 2 second lockout so repeated taps send one SDK request. The
 * Tencent reply handler records a successful login and login type, or shows a tip matching the
 * failure.
 */
using UnityEngine;
using zenvodor.protocol;

public class UILoginTencent : UILoginBase {
    /// <summary>
    /// Lockout flag: true when a QQ or Weixin request may be sent. It is cleared on send, set again
    /// 2 seconds later by SetIsCanLoginTrue, and reset to true on every ShowUI.
    /// </summary>
    private bool m_IsCanLogin;

    protected override void OnEnable() {
        base.OnEnable();

        RegistListen(GameEvent.EventTencent.Event_Tencent_REP_LOGIN, onHandleTencentRepLogin);
    }

    protected override void OnDisable() {
        base.OnDisable();

        UnRegistListen(GameEvent.EventTencent.Event_Tencent_REP_LOGIN, onHandleTencentRepLogin);
    }

    public override void ShowUI(object pSender) {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_BLOCK, -1f);
        base.ShowUI(pSender);

        m_IsCanLogin = true;

        // platformCount only gates the auto-login and counts Weixin and QQ installs plus the
        // configured guest option. For example, with only guest enabled and QQ as the last
        // platform, the count is 1 and QQLogin still runs.
        if (pSender != null && (int)pSender == (int)LoginRegBtnType.TENCENT) {
            bool isWeixinInstall = TencentPlatform.Singleton().WGIsPlatformInstalled(EPlatform.ePlatform_Weixin);
            bool isQQInstall = TencentPlatform.Singleton().WGIsPlatformInstalled(EPlatform.ePlatform_QQ);
            bool isTouristLoginInstall = DataConfigAppMaster.Singleton().m_Info.GetPlatformTouristLogin();

            int platformCount = 0;
            if (isWeixinInstall) { platformCount++; }
            if (isQQInstall) { platformCount++; }
            if (isTouristLoginInstall) { platformCount++; }

            // If the last platform is neither QQ nor Weixin, nothing starts and the player chooses
            // a button.
            if ((platformCount > 0) && (TencentPlatform.Singleton().GetLastPlatform() == EPlatform.ePlatform_QQ)) {
                QQLogin();
            } else if ((platformCount > 0) && (TencentPlatform.Singleton().GetLastPlatform() == EPlatform.ePlatform_Weixin)) {
                WeixinLogin();
            }
        } else if (pSender != null && (int)pSender == (int)LoginRegBtnType.TOURIST) {
            TouristLogin();
        } else {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT);
        }
    }

    protected override void OnLoginOverTime(int index, object vObj) {
        // Only clears mIsLogin; this screen does not log out of any SDK on timeout.
        mIsLogin = false;
    }

    protected override object OnHandleRepCharInfo(object arg)
    {
        base.OnHandleRepCharInfo(arg);

        if(!mIsLogin || NetReLoginFlow.Singleton().GetIsRelogin()) {
            return null;
        }
        zenvodor.protocol.ss2c.CharacterInfo p = arg as zenvodor.protocol.ss2c.CharacterInfo;

        // A guide_race_flag of 0 means the green-hand start; any other value loads the road level.
        InitLevel((int)p.char_info.bin_client_settings.client_settings.guide_race_flag == 0);

        return null;
    }

    // QQ登录.
    public void QQLogin() {
        LogManager.Log("QQLogin Time:" + Time.realtimeSinceStartup);
        // A tap within 2 seconds of the previous QQ or Weixin request is logged and dropped,
        // because both methods share m_IsCanLogin.
        if (m_IsCanLogin) {
            LogManager.Log("Can QQLogin");
            // The event argument is the EPlatform value cast to int.
            SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_TENCENT_LOGIN_SDK, (int)EPlatform.ePlatform_QQ);

            m_IsCanLogin = false;
            Invoke("SetIsCanLoginTrue", 2f);
        }
    }

    // 微信登录.
    public void WeixinLogin() {
        LogManager.Log("WeixinLogin:" + Time.realtimeSinceStartup);
        if (m_IsCanLogin) {
            LogManager.Log("Can WeixinLogin");
            SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_TENCENT_LOGIN_SDK, (int)EPlatform.ePlatform_Weixin);

            m_IsCanLogin = false;
            Invoke("SetIsCanLoginTrue", 2f);
        }
    }

    public override void TouristLogin() {
        // Sets the Tencent platform field to none before the shared guest login runs.
        TencentPlatform.Singleton().m_Platform = EPlatform.ePlatform_None;
        base.TouristLogin();
    }

    /// <summary>
    /// Target of the delayed Invoke by name in QQLogin and WeixinLogin; renaming it breaks both
    /// calls.
    /// </summary>
    void SetIsCanLoginTrue() {
        m_IsCanLogin = true;
    }

    // SDK登录完成.
    object OnHandleTencentLoginResult(object pSender) {

        // A true result sets mIsLogin, raises EVENT_SYS_PLATFORM_BAIDU_LOGIN_START and restarts
        // the 15 second timeout; false does nothing.
        if ((bool)pSender) {
            mIsLogin = true;
            SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BAIDU_LOGIN_START);

            CancelInvoke("ShowLoginOverTimeHint");
            Invoke("ShowLoginOverTimeHint", 15f);
        }
        return null;
    }

    object onHandleTencentRepLogin(object arg) {
        TencentLoginResult result = arg as TencentLoginResult;
        // Success marks the login, stores Tencent as the login type, restarts a 15 second delayed
        // TestSuccess call and shows the loading mask. Each failure shows a one-button tip: both
        // user-cancel cases share TENCENT_1, and unlisted flags use TENCENT_4.
        switch (result.m_Flag) {
            case TencentFlag.eFlag_Succ:
                mIsLogin = true;
                GlobalValueManager.SetLoginType((int)LoginPlatformID.Tencent);
                CancelInvoke("TestSuccess");
                Invoke("TestSuccess", 15f);
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_LOADING_TRANSPARENT);
                break;
            case TencentFlag.eFlag_WX_UserCancel:
            case TencentFlag.eFlag_QQ_UserCancel:
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("TENCENT_1"), new string[] { Localization.Get("UITIP_OK") }, null, null, null, true, true));
                break;
            case TencentFlag.eFlag_WX_NotInstall:
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("TENCENT_2"), new string[] { Localization.Get("UITIP_OK") }, null, null, null, true, true));
                break;
            case TencentFlag.eFlag_WX_NotSupportApi:
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("TENCENT_3"), new string[] { Localization.Get("UITIP_OK") }, null, null, null, true, true));
                break;
            default:
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("TENCENT_4"), new string[] { Localization.Get("UITIP_OK") }, null, null, null, true, true));
                break;
        }

        return null;
    }
}
