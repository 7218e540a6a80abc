/*
 * Logs in by choosing among cached accounts that map a name to a token. ShowUI asks for the
 * account map and, for senders 1, 3 or 4, marks the login as automatic. When the map arrives, Init
 * fills the popup and preselects an account, and auto mode goes straight on to StartLogin.
 * StartLogin stores the chosen token and saved index, sets mIsLogin, sends the start event and
 * arms a 15-second timeout, which here only clears mIsLogin. SetCurrentSelection updates
 * CurrentAccount from the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using zenvodor.protocol;

public class UILoginBaidu : UILoginBase
{
    /// <summary>
    /// Maps account names to login tokens. Each OnHandleReceiveAccount call replaces it.
    /// </summary>
    private Dictionary<string, string> mCacheAccount = new Dictionary<string, string>();

    protected override void OnEnable()
    {
        base.OnEnable();
        RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BAIDU_RECEIVE_ACCOUNT, OnHandleReceiveAccount);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BAIDU_RECEIVE_ACCOUNT, OnHandleReceiveAccount);
    }

    bool mIsAutoLogin = false;
    public UIPopupList mPopup;
    private string CurrentAccount;

    public override void ShowUI(object pSender)
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_BLOCK, -1f);
        base.ShowUI(pSender);

        StartGetAccount();

        mIsAutoLogin = false;
        // For any other sender or null, the account list still loads, but the user must pick and
        // log in manually.
        if (pSender != null && ((int)pSender == 4 || (int)pSender == 1 || (int)pSender == 3))
        {
            mIsAutoLogin = true;
        }
        else
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT);
        }
    }

    protected override object OnHandleRepCharInfo(object arg)
    {
        base.OnHandleRepCharInfo(arg);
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

        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            InitSimulateOnPC();
        }
        else
        {
            StartLogin();
        }
    }

    private void StartGetAccount()
    {
        SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BAIDU_LOGIN_ACCOUNT);
    }

    private object OnHandleReceiveAccount(object pSender)
    {
        // pSender must be a Dictionary<string, string>, and the cast throws for other types.
        mCacheAccount = (Dictionary<string, string>)pSender;

        Init();

        if (mIsAutoLogin)
        {
            StartLogin();
        }

        return null;
    }

    //构造列表
    private void Init()
    {
        int index = 0;
        foreach (var name in mCacheAccount.Keys)
        {
            // Index 0 preselects the first key, and a later index equal to the saved ID overrides
            // it. For example, with keys A, B, C and saved ID 2, C ends up selected, while an
            // out-of-range ID leaves A.
            if (index == 0 || index == GlobalValueManager.GetLoginAccountID())
            {
                mPopup.value = name;
                CurrentAccount = name;
            }
            mPopup.items.Add(name);
            index++;
        }
    }

    private void StartLogin()
    {
        // An empty map returns here, so mIsLogin stays unset and no timer starts.
        if (mCacheAccount.Count <= 0)
        {
            return;
        }
        // CurrentAccount must be a key in the map, or the indexer throws KeyNotFoundException.
        GlobalCacheValueManager.Token_keyBaidu = mCacheAccount[CurrentAccount];
        // Saving the enumeration position lets Init preselect the same account next time.
        GlobalValueManager.SetLoginAccountID(GetCurrentAccountIndex());

        mIsLogin = true;
        SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BAIDU_LOGIN_START);
        CancelInvoke("ShowLoginOverTimeHint");
        Invoke("ShowLoginOverTimeHint", 15.0f);
    }

    private int GetCurrentAccountIndex()
    {
        int index = 0;
        // Walks the keys in the same order as Init so the index matches the popup position. It
        // returns 0 when the name isn't found.
        foreach (var v in mCacheAccount.Keys)
        {
            if (v == CurrentAccount)
                return index;
            index++;
        }

        return 0;
    }

    protected override void InitSimulateOnPC()
    {
    }

    public void SetCurrentSelection()
    {
        if (UIPopupList.current != null)
        {
            // UIPopupList.current is only non-null while a popup callback runs. Localized values
            // are translated before they are used as the account key.
            CurrentAccount = UIPopupList.current.isLocalized ? Localization.Get(UIPopupList.current.value) : UIPopupList.current.value;
        }
    }
    protected override void OnLoginOverTime(int index, object vObj)
    {
        mIsLogin = false;
    }
}
