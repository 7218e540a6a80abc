/*
 * Adapts the shared login base to an SDK login: the panel's show argument picks SDK login, tourist
 * login or full logout, and a successful SDK result marks the player logged in and restarts a
 * 15-second timer. Character info is acted on only while logged in and not relogging, and a
 * timeout clears the login flag and logs out of the SDK.
 */
using UnityEngine;
using zenvodor.protocol;

public class UILoginAmigo : UILoginBase
{
    protected override void OnEnable()
    {
        base.OnEnable();
        RegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_AMIGO_LOGIN_RESULT, OnHandleAmigoLoginResult);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_AMIGO_LOGIN_RESULT, OnHandleAmigoLoginResult);
    }


    public override void ShowUI(object pSender)
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_BLOCK, -1f);
        base.ShowUI(pSender);
        // The argument is unboxed as an int, so a non-null payload of another type throws; null
        // falls through to logout.
        if (pSender != null && (int)pSender == 1)
        {
            SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_AMIGO_LOGIN_SDK);
        }
        else if (pSender != null && (int)pSender == 3)
        {
            TouristLogin();
        }
        else
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT);
        }
    }

    protected override object OnHandleRepCharInfo(object arg)
    {
        base.OnHandleRepCharInfo(arg);
        Debug.Log(mIsLogin + "|" + (NetReLoginFlow.Singleton().GetIsRelogin()));
        // The base handler always runs first; the level is entered here only after a successful
        // SDK login result and never during a relogin.
        if (!mIsLogin || NetReLoginFlow.Singleton().GetIsRelogin())
        {
            return null;
        }
        zenvodor.protocol.ss2c.CharacterInfo elem = arg as zenvodor.protocol.ss2c.CharacterInfo;
        int greenHandleFlag = elem.char_info.bin_client_settings.client_settings.guide_race_flag;//0-没完成，1-完成
        InitLevel(greenHandleFlag == 0);
        return null;
    }

    public override void Login()
    {
        base.Login();

        // Windows editor, Windows player and macOS editor call InitSimulateOnPC, which is empty
        // here, so they send no SDK login event; every other platform, the macOS player included,
        // sends it.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            InitSimulateOnPC();
        }
        else
        {
            SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_AMIGO_LOGIN_SDK);
        }
    }

    private object OnHandleAmigoLoginResult(object pSender)
    {
        if ((bool)pSender)
        {
            mIsLogin = true;
            // CancelInvoke first keeps repeated success results from stacking timers, so only the
            // last one fires 15 seconds later.
            CancelInvoke("ShowLoginOverTimeHint");
            Invoke("ShowLoginOverTimeHint", 15.0f);
        }
        return null;
    }

    protected override void InitSimulateOnPC()
    {
    }

    protected override void OnLoginOverTime(int index, object vObj)
    {
        mIsLogin = false;
        SDKAmigoManager.Singleton().Logout();
    }
}
