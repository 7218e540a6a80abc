/*
 * Huawei login screen. ShowUI picks SDK login, guest login or a full logout from the button type
 * passed as pSender. A true Huawei login result sets mIsLogin and restarts the base class's 15
 * second timeout. Character info then enters the level through InitLevel unless a relogin is
 * running, and the timeout tip's button also logs out of the Huawei SDK.
 */
using UnityEngine;
using zenvodor.protocol;

public class UILoginHuawei : UILoginBase {

    /// <summary>
    /// Adds the Huawei result listener on top of the base registrations; OnDisable removes both.
    /// </summary>
    protected override void OnEnable() {
        base.OnEnable();
        RegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_HUAWEI_LOGIN_RESULT, OnHandleHuaweiLoginResult);
    }

    protected override void OnDisable() {
        base.OnDisable();
        UnRegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_HUAWEI_LOGIN_RESULT, OnHandleHuaweiLoginResult);
    }

    public override void ShowUI(object pSender) {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_BLOCK, -1f);
        base.ShowUI(pSender);

        // pSender is unboxed with an int cast, so a non-null value must be a boxed int; null falls
        // through to EVENT_FIGHT_TOTAL_LOGOUT.
        if (pSender != null && (int)pSender == (int)LoginRegBtnType.MYSDK) {
            SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_HUAWEI_LOGIN_SDK);
        }  else if (pSender != null && (int)pSender == (int)LoginRegBtnType.TOURIST) {
            TouristLogin();
        }
        else {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT);
        }
    }

    protected override  object OnHandleRepCharInfo(object arg)
    {
        base.OnHandleRepCharInfo(arg);

        // Ignores character info before mIsLogin is set and while a relogin runs, so a reconnect
        // does not restart the level.
        if (!mIsLogin || NetReLoginFlow.Singleton().GetIsRelogin()) {
            return null;
        }
        zenvodor.protocol.ss2c.CharacterInfo p = arg as zenvodor.protocol.ss2c.CharacterInfo;

        // A guide_race_flag of 0 chooses the green-hand path in InitLevel; any other value goes to
        // the main road level.
        InitLevel((int)p.char_info.bin_client_settings.client_settings.guide_race_flag == 0);

        return null;
    }

    public override void Login() {
        base.Login();

        // In the Windows or macOS editor or a Windows player, the SDK is skipped and the empty PC
        // hook runs instead.
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor ||
            Application.platform == RuntimePlatform.WindowsPlayer) {

            InitSimulateOnPC();
            return;
        } else {
            SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_HUAWEI_LOGIN_SDK);
        }
    }

    // SDK登录完成.
    object OnHandleHuaweiLoginResult(object pSender) {

        // Only a true result counts. Cancelling first means repeated results restart the 15 second
        // timer instead of queuing several hints.
        if ((bool)pSender) {
            mIsLogin = true;
            CancelInvoke("ShowLoginOverTimeHint");
            Invoke("ShowLoginOverTimeHint", 15f);
        }

        return null;
    }

    protected override void InitSimulateOnPC() {
    }

    protected override void OnLoginOverTime(int index, object vObj) {
        mIsLogin = false;
        // Besides clearing the flag, the timeout tip's button logs the player out of the Huawei
        // SDK.
        SDKHuaweiManager.Singleton().Logout();
    }
}
