/*
 * Shared login-screen behaviour for the platform subclasses. Enabling the component subscribes
 * five handlers: login reply, character list, character info, relogin start and portal-forbidden.
 * Disabling removes the same five. The Huawei and PP subclasses set mIsLogin after an SDK login
 * and schedule ShowLoginOverTimeHint 15 seconds out. The login reply, relogin and forbid handlers,
 * and HideUI, cancel that timer. If the timer fires while the screen is still shown, it reports an
 * SDK failure and shows a tip whose button calls OnLoginOverTime. When character info arrives,
 * subclasses call InitLevel to leave the screen for either the main road level or the green-hand
 * start.
 */
using UnityEngine;
using zenvodor.protocol;

public class UILoginBase : UIBase {
    /// <summary>
    /// True once a login has been started, whether by SDK result, platform reply or guest path.
    /// Subclasses check it before reacting to character info, and OnLoginOverTime and logout
    /// handlers clear it.
    /// </summary>
    protected bool mIsLogin = false;

    /// <summary>
    /// Each registration here has a matching UnRegistEvent in OnDisable, so overrides must call
    /// base to keep the pairs matched.
    /// </summary>
    protected virtual void OnEnable() {
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CHARACTER_LIST, new RegistFunction(onHandleCharacterList));
        RegistEvent(GameEvent.WebEvent.kMSGIDX_CHARACTER_INFO, new RegistFunction(OnHandleRepCharInfo));
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_LOGIN, new RegistFunction(OnHandleRepLogin));
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_RELOGIN_START, new RegistFunction(OnHandleRelogin));
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_PORTAL_FORBID_USER_LOGIN, new RegistFunction(OnHandlePortalForbidUserLogin));
    }

    protected virtual void OnDisable() {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CHARACTER_LIST, new RegistFunction(onHandleCharacterList));
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_CHARACTER_INFO, new RegistFunction(OnHandleRepCharInfo));
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_LOGIN, new RegistFunction(OnHandleRepLogin));
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_RELOGIN_START, new RegistFunction(OnHandleRelogin));
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_PORTAL_FORBID_USER_LOGIN, new RegistFunction(OnHandlePortalForbidUserLogin));
    }

    /// <summary>
    /// Hiding the screen also stops a pending timeout hint, so a scheduled timeout does not fire
    /// after the screen closes.
    /// </summary>
    public override void HideUI(string Name) {
        base.HideUI(Name);

        if (IsInvoking("ShowLoginOverTimeHint")) {
            CancelInvoke("ShowLoginOverTimeHint");
        }
    }

    /// <summary>
    /// The base version does nothing. Subclasses call it first and then act only when mIsLogin is
    /// set and no relogin is running.
    /// </summary>
    protected virtual object OnHandleRepCharInfo(object arg)
    {
        return null;
    }

    /// <summary>
    /// Each showing resets the login-reward popup flag, stops all sound and resets relogin state in
    /// NetReLoginFlow; the reset is skipped when that singleton is null.
    /// </summary>
    public override void ShowUI(object pSender) {
        base.ShowUI(pSender);
        LoginRewardDataManager.is_show = false;
        SoundManager.Singleton().StopAll();

        if(NetReLoginFlow.Singleton() != null) {
            NetReLoginFlow.Singleton().ResetRelogin();
        }
    }

    /// <summary>
    /// vGreenHandle selects the path. False sends EVENT_FIGHT_INIT_LEVEL for level 1000 of the road
    /// type with prefab Scene_0_1 and swaps this screen for UIMainInterface. True hands off to the
    /// MainGreenHand component on the GameObject named Main. Both paths first hide the transparent
    /// loading mask, this UI and any tips tagged as login tips.
    /// </summary>
    protected void InitLevel(bool vGreenHandle) {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_TRANSPARENT);
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UITIP_BY_TAG, (int)UITipShowInfo.UITIP_TAG.UITIP_TAG_LOGIN);

        if (!vGreenHandle) {

            DataLevelSendInfo info = new DataLevelSendInfo();

            info.ID = 1000;
            info.MainType = (int)RoadMainType.eMainType_Road;
            info.SubType = (int)RoadSubType.eSubType_Road;
            info.MapPrefab = "Scene_0_1";

            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, info);

            Debug.Log("InitScene");
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, gameObject.name);
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");

        } else {
            Debug.Log("InitGreenHand");
            GameObject.Find("Main").GetComponent<MainGreenHand>().StartGreenHandLevelAni();
        }
    }

    /// <summary>
    /// Relogin start and portal-forbidden end the current attempt the same way: cancel the timeout
    /// hint and hide the loading mask.
    /// </summary>
    object OnHandleRelogin(object arg) {
        CancelInvoke("ShowLoginOverTimeHint");
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_TRANSPARENT, -1f);
        return null;
    }

    object OnHandlePortalForbidUserLogin(object arg) {
        CancelInvoke("ShowLoginOverTimeHint");
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_TRANSPARENT, -1f);
        return null;
    }

    /// <summary>
    /// SUCCESS and NEED_SDK_LOGIN leave the timeout running until character info or another cancel
    /// arrives. A kick by another login of the same character stops the timeout and hides the
    /// loading mask. Any other result is only logged.
    /// </summary>
    protected virtual object OnHandleRepLogin(object arg) {
        zenvodor.protocol.fep2c.RepLogin msg = arg as zenvodor.protocol.fep2c.RepLogin;
        if (msg == null) {
            Debug.LogError("elem == null");
        }

        switch (msg.login_result) {
            case zenvodor.protocol.login.LoginResult.SUCCESS:
            case zenvodor.protocol.login.LoginResult.NEED_SDK_LOGIN:
                break;
            case zenvodor.protocol.login.LoginResult.KICK_BY_SAME_CHAR_LOGIN:
                CancelInvoke("ShowLoginOverTimeHint");
                SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_TRANSPARENT, -1f);
                break;
            default:
                Debug.LogError("login error:" + msg.login_result);
                break;
        }

        return null;
    }

    /// <summary>
    /// Every character-list reply reports SDK login success. An empty list (char_count 0) also
    /// hides the loading mask, while a non-empty one leaves it up.
    /// </summary>
    object onHandleCharacterList(object arg) {

        zenvodor.protocol.ls2c.RepCharacterList repCharList = arg as zenvodor.protocol.ls2c.RepCharacterList;

        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SUCCESS_SDK_LOGIN);

        if (repCharList == null) {
            Debug.LogError("elem == null");
        }

        if (repCharList.char_count == 0) {
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_TRANSPARENT);
        }

        return null;
    }

    /// <summary>
    /// Hook that subclasses call in place of the SDK when running in an editor or Windows player;
    /// empty here.
    /// </summary>
    protected virtual void InitSimulateOnPC() {

    }

    // 超时提示.
    void ShowLoginOverTimeHint() {
        // 只有界面还是开启的才进行.
        if (!IsHide) {
            // Reports SDK login failure, drops the loading mask and shows a one-button tip tagged
            // as a login tip, so InitLevel's hide-by-tag can remove it; pressing the button calls
            // OnLoginOverTime.
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_FAIL_SDK_LOGIN);
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_TRANSPARENT);
            UITipShowInfo info = new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("PPHelper_2"), new string[]{Localization.Get("UITIP_OK")}, null, this.OnLoginOverTime, null, true, true);
            info.m_Tag = (int)UITipShowInfo.UITIP_TAG.UITIP_TAG_LOGIN;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, info);
        }
    }

    /// <summary>
    /// Base reaction to the timeout tip: clearing mIsLogin makes later character info be ignored.
    /// </summary>
    protected virtual void OnLoginOverTime(int index, object vObj) {
        mIsLogin = false;
    }

    public virtual void Login() {

    }

    /// <summary>
    /// Guest path: marks the login as active, then raises the tourist-login event followed by the
    /// quit-login event, in that order.
    /// </summary>
    public virtual void TouristLogin() {
        mIsLogin = true;
        SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_TOURSIT_LOGIN);
        SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_QUIT_LOGIN);
    }
}
