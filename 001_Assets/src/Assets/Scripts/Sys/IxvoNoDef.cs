// platform
using System;
using UnityEngine;
/// <summary>
/// Connects the WDJ login, relogin and result events to SDKWDJManager calls. It builds the server
/// login and binding URLs from the WDJ token and uid held in GlobalCacheValueManager. A login runs
/// in order: SDK login, a LOGIN_RESULT event, a LOGIN_START event, then RequestLogin.
/// </summary>
public class PlatformsPortal_WDJ : PlatformsPortalBase
{
    /// <summary>
    /// Awake sets this to the instance that woke most recently. Singleton() returns null until any
    /// instance has run Awake.
    /// </summary>
    private static PlatformsPortal_WDJ m_Instance = null;

    public PlatformsPortal_WDJ()
	{
	}

    public static PlatformsPortal_WDJ Singleton()
    {
        return m_Instance;
    }
	//--------------------------------------------------
	private void Awake()
	{
		m_Instance = this;
	}

	//--------------------------------------------------
    protected override void OnEnable()
    {
        base.OnEnable();
        // Each registration here has a matching UnRegist call in OnDisable with the same handler.
        // Add or remove them in pairs so a disabled portal stops receiving these events.
        RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_WDJ_LOGIN_SDK, OnHandleLoginSDK);
        RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_WDJ_LOGIN_START, OnHandlWDJLoginStart);
        RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_WDJ_RELOGIN, OnHandleWDJReLogin);
        // The result handler is attached with RegistListen rather than RegistEvent, so OnDisable
        // must undo it with UnRegistListen.
        RegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_WDJ_LOGIN_RESULT, OnHandleWDJLoginResult);
    }

	//--------------------------------------------------
    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_WDJ_LOGIN_SDK, OnHandleLoginSDK);
        UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_WDJ_LOGIN_START, OnHandlWDJLoginStart);
        UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_WDJ_RELOGIN, OnHandleWDJReLogin);
        UnRegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_WDJ_LOGIN_RESULT, OnHandleWDJLoginResult);
    }

    //--------------------------------------------------
    private System.Object OnHandlWDJLoginStart(System.Object IsSuccess)
    {
        LogManager.Log("Start Login WDJ Server");
        // This is reached through the LOGIN_START event, which OnHandleWDJLoginResult sends after
        // a successful SDK login when the binding state is BindingCompleted.
        RequestLogin();
        return null;
    }

    //--------------------------------------------------
    protected override string GetLoginURL()
    {
        // The token and uid are read from values in GlobalCacheValueManager, so this must run
        // after the WDJ SDK login has filled them in.
        string token = GetLoginToken();
        string id = GetLoginAuth();
        string key = "<LOGIN_VERIFY_KEY>";
        string deviceHash = IxvoNo_Base.GetDeviceHash();
        string timestamp = IxvoNo_Base.GetTimeStamp();
        // verify is the MD5 of the auth id, the timestamp and the key joined with no separator.
        // For example, id "42" and timestamp "1000" hash "421000" followed by the key, so the
        // server must rebuild exactly that string.
        string verify = TextEncode.Convert.MD5ByString( id + timestamp + key );
        string Operator = "2";
        string platformid = GetPlatformID();
        // Placeholder {6} (serverRealmID) is always sent empty, {9} (uid) is UID_WDJ and {10} is
        // the WDJ token from GetLoginToken.
        return string.Format("{0}"+"/pp/loginGlobal?req=dologin"+"&auth={1}&verify={2}"
			+"&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}"
			+"&platform={8}&uid={9}&token={10}"

            , mURL, id,verify
            , GlobalConst.gameName, timestamp, Operator, "", deviceHash, platformid ,GlobalCacheValueManager.UID_WDJ ,token
            );
    }
    protected override string GetBindingLoginURL()
    {
        string token = GetLoginToken();
        string id = GetLoginAuth();
        string key = "<LOGIN_VERIFY_KEY>";
        string deviceHash = IxvoNo_Base.GetDeviceHash();
        string timestamp = IxvoNo_Base.GetTimeStamp();
        string verify = TextEncode.Convert.MD5ByString(id + timestamp + key);
        string Operator = "2";
        string platformid = GetPlatformID();
        string accountid = GetAccountID();  //访客ID
        // This sends the same fields as GetLoginURL but to the user_binding path. It adds
        // loginLevel fixed at "2" and guestId set to the account id returned by GetAccountID.
        return string.Format("{0}" + "/pp/user_binding?req=doBinding&auth={1}&verify={2}"
            + "&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}"
            + "&platform={8}&uid={9}&token={10}"
            + "&loginLevel={11}&guestId={12}"
            , mURL, id, verify, GlobalConst.gameName, timestamp, Operator, "", deviceHash, platformid, GlobalCacheValueManager.UID_WDJ, token
            ,"2" , accountid );
    }


    //--------------------------------------------------
    protected override string GetLoginToken()
    {
        // Both URL builders read this as the token field.
        return GlobalCacheValueManager.Token_keyWDJ;
    }

    //--------------------------------------------------
    protected override void RequestPayInfo(System.Object arg)
    {
        base.RequestPayInfo(arg);
    }

    //--------------------------------------------------
    protected override void DoPay(int Price,uint ProductID, string BillNo, string ItemName,string UID,int Count)
    {
        // The arguments are reordered to the SDK's parameter order, and the platform notify URI is
        // appended.
        SDKWDJManager.Singleton().DoPay(UID, BillNo, ItemName, ProductID, Price,GetPlatformNotifyURI());
    }

    //--------------------------------------------------
    private System.Object OnHandleWDJReLogin(System.Object arg)
    {
        Reconnect();
        return null;
    }

    //--------------------------------------------------
    protected override System.Object OnHandleLogOut(System.Object pSender)
    {
        // Only a boxed int equal to DialogBoxEvent.Logout logs out of the SDK. A null or any other
        // payload returns without doing anything.
        if (pSender != null
            && pSender is int
            && (int)pSender == (int)DialogBoxEvent.Logout)
            SDKWDJManager.Singleton().Logout();
        return null;
    }
    //--------------------------------------------------
    protected override System.Object OnHandleRequestBindingLogin(System.Object pSender)
    {
        // Base handling runs first. The SDK login result arrives later through the LOGIN_RESULT
        // listener.
        base.OnHandleRequestBindingLogin(pSender);
        SDKWDJManager.Singleton().Login();
        return null;
    }
    //--------------------------------------------------
    protected override System.Object OnHandleLoginSDK(System.Object pSender)
    {
        // This is the entry point for the LOGIN_SDK event. Its outcome comes back as a bool
        // through OnHandleWDJLoginResult.
        base.OnHandleLoginSDK(pSender);
        SDKWDJManager.Singleton().Login();
        return null;
    }

    //--------------------------------------------------
   private System.Object OnHandleWDJLoginResult(System.Object pSender)
   {
       // pSender must be a boxed bool, because a null or any other type makes this cast throw.
       if ((bool)pSender)
       {
           // On success, the binding state picks the next step: ToBindind sends the binding
           // request and BindingCompleted starts the server login. Any other state does nothing
           // further.
           if (this.mIsInBinding == (int)EBinding_State.ToBindind)
           {
               RequestBindingPortal();
           }
           else if (this.mIsInBinding == (int)EBinding_State.BindingCompleted)
           {
               // LOGIN_START is routed to OnHandlWDJLoginStart, which calls RequestLogin.
               SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_WDJ_LOGIN_START);
           }
       }
       else
       {
           OnLoginFailed();
       }
       
       // The state is reset after both success and failure, so the next SDK result starts from
       // None.
       this.mIsInBinding = (int)EBinding_State.None;
       return null;
   }

} // end class

/// <summary>
/// Follows the same event flow as the WDJ portal. Here the URLs carry the uid and session token
/// under xiaomi_uid and xiaomi_session, and logout also fires whenever the login type is Act.
/// </summary>
public class PlatformsPortal_Xiaomi : PlatformsPortalBase
{
    private static PlatformsPortal_Xiaomi m_Instance = null;

    public PlatformsPortal_Xiaomi()
	{}

    public static PlatformsPortal_Xiaomi Singleton()
    {
        return m_Instance;
    }
	//--------------------------------------------------
	private void Awake()
	{
		m_Instance = this;
	}

	//--------------------------------------------------
    protected override void OnEnable()
    {
        base.OnEnable();
        RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_XIAOMI_LOGIN_SDK, OnHandleLoginSDK);
        RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_XIAOMI_LOGIN_START, OnHandlXiaomiLoginStart);
        RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_XIAOMI_RELOGIN, OnHandleXiaomiReLogin);
        RegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_XIAOMI_LOGIN_RESULT, OnHandleXiaomiLoginResult);
    }

	//--------------------------------------------------
    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_XIAOMI_LOGIN_SDK, OnHandleLoginSDK);
        UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_XIAOMI_LOGIN_START, OnHandlXiaomiLoginStart);
        UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_XIAOMI_RELOGIN, OnHandleXiaomiReLogin);
        UnRegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_XIAOMI_LOGIN_RESULT, OnHandleXiaomiLoginResult);
    }

    //--------------------------------------------------
    private System.Object OnHandlXiaomiLoginStart(System.Object IsSuccess)
    {
        LogManager.Log("Start Login Baidu Server");
        RequestLogin();
        return null;
    }

    protected override string GetLoginURL()
    {
        string token = GetLoginToken();
        string id = GetLoginAuth();
        string key = "<LOGIN_VERIFY_KEY>";
        string deviceHash = IxvoNo_Base.GetDeviceHash();
        string timestamp = IxvoNo_Base.GetTimeStamp();
        string verify = TextEncode.Convert.MD5ByString(id + timestamp + key);
        string Operator = "2";
        string platformid = GetPlatformID();
        // {9} is UID_KeyXiaomi and {10} is the session token read from Token_KeyXiaomi.
        return string.Format("{0}" + "/pp/loginGlobal?req=dologin" + "&auth={1}&verify={2}"
            + "&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}"
            + "&platform={8}&&xiaomi_uid={9}&xiaomi_session={10}"

            , mURL, id, verify
            , GlobalConst.gameName, timestamp, Operator, "", deviceHash, platformid , GlobalCacheValueManager.UID_KeyXiaomi, token
            );
    }
    //--------------------------------------------------
    protected override string GetBindingLoginURL()
    {
        string token = GetLoginToken();
        string id = GetLoginAuth();
        string key = "<LOGIN_VERIFY_KEY>";
        string deviceHash = IxvoNo_Base.GetDeviceHash();
        string timestamp = IxvoNo_Base.GetTimeStamp();
        string verify = TextEncode.Convert.MD5ByString(id + timestamp + key);
        string Operator = "2";
        string platformid = GetPlatformID();
        string accountid = GetAccountID();  //访客ID
        // This sends the login fields to user_binding and adds loginLevel "2" and guestId from
        // GetAccountID.
        return string.Format("{0}" + "/pp/user_binding?req=doBinding&auth={1}&verify={2}"
            + "&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}"
            + "&platform={8}&&xiaomi_uid={9}&xiaomi_session={10}"
            + "&loginLevel={11}&guestId={12}"
            , mURL, id, verify, GlobalConst.gameName, timestamp, Operator, "", deviceHash, platformid, GlobalCacheValueManager.UID_KeyXiaomi, token,"2",accountid
            );
    }
    //--------------------------------------------------
    protected override string GetLoginToken()
    {
        return GlobalCacheValueManager.Token_KeyXiaomi;
    }

    //--------------------------------------------------
    protected override void RequestPayInfo(System.Object arg)
    {
        base.RequestPayInfo(arg);
    }

    //--------------------------------------------------
    private System.Object OnHandleXiaomiReLogin(System.Object arg)
    {
        Reconnect();
        return null;
    }

    //--------------------------------------------------
    protected override System.Object OnHandleLogOut(System.Object pSender)
    {
        // Logs out of the SDK whenever the login type is Act, whatever pSender holds. Otherwise it
        // logs out only for a boxed DialogBoxEvent.Logout.
        if (GlobalValueManager.GetLoginType() == (int)EfunSDkType.Act
            || (pSender != null
            && pSender is int
            && (int)pSender == (int)DialogBoxEvent.Logout))
            SDKXiaomiManager.Singleton().Logout();
        return null;
    }

    //--------------------------------------------------
    protected override void DoPay(int Price, uint ProductID, string BillNo, string ItemName, string UID, int Count)
    {
        // This SDK call also receives the current user's UserName from DataUserManager but no
        // notify URI, so GetUserInfo must return a user at pay time.
        SDKXiaomiManager.Singleton().DoPay(UID,DataUserManager.Singleton().GetUserInfo().UserName, BillNo, ItemName, ProductID, Price);
    }

    protected override System.Object OnHandleRequestBindingLogin(System.Object pSender)
    {
        base.OnHandleRequestBindingLogin(pSender);
        // Base binding handling runs before the SDK login, and the result comes back through
        // OnHandleXiaomiLoginResult.
        SDKXiaomiManager.Singleton().Login();
        return null;
    }
    //--------------------------------------------------
    protected override System.Object OnHandleLoginSDK(System.Object pSender)
    {
        base.OnHandleLoginSDK(pSender);
        SDKXiaomiManager.Singleton().Login();
        return null;
    }

    //--------------------------------------------------
    private System.Object OnHandleXiaomiLoginResult(System.Object pSender)
    {
        // Success with ToBindind sends the binding request and success with BindingCompleted sends
        // XIAOMI_LOGIN_START. Failure calls OnLoginFailed, and the state returns to None in every
        // case.
        if ((bool)pSender)
         {
             if (this.mIsInBinding == (int)EBinding_State.ToBindind)
             {
                 RequestBindingPortal();
             }
             else if (this.mIsInBinding == (int)EBinding_State.BindingCompleted)
             {
                 SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_XIAOMI_LOGIN_START);
             }
         }
         else
         {
             OnLoginFailed();
         }

         this.mIsInBinding = (int)EBinding_State.None;
         return null;
    }
} // end

/// <summary>
/// Follows the same login flow as the other portals. It also shows a tip on pay success and, under
/// the Card login type, sends a delayed event after each pay-info reply.
/// </summary>
public class PlatformsPortal_Belravel : PlatformsPortalBase
{
    private static PlatformsPortal_Belravel m_Instance = null;

    public PlatformsPortal_Belravel()
	{
	}

    public static PlatformsPortal_Belravel Singleton()
    {
        return m_Instance;
    }
	//--------------------------------------------------
	private void Awake()
	{
		m_Instance = this;
	}

	//--------------------------------------------------
    protected override void OnEnable()
    {
        base.OnEnable();
        RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BELRAVEL_LOGIN_SDK, OnHandleLoginSDK);
        RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BELRAVEL_LOGIN_START, OnHandlBelravelLoginStart);
        RegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BELRAVEL_RELOGIN, OnHandleBelravelReLogin);
        RegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BELRAVEL_LOGIN_RESULT, OnHandleBelravelLoginResult);
        // The pay-success handler is registered only in this portal and is unregistered in
        // OnDisable alongside the others.
        RegistEvent(GameEvent.SysEvent.kMSGIDX_REQ_PAY_SUCCESS, OnHandlePaySuccess);
    }

	//--------------------------------------------------
    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BELRAVEL_LOGIN_SDK, OnHandleLoginSDK);
        UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BELRAVEL_LOGIN_START, OnHandlBelravelLoginStart);
        UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BELRAVEL_RELOGIN, OnHandleBelravelReLogin);
        UnRegistListen(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BELRAVEL_LOGIN_RESULT, OnHandleBelravelLoginResult);
        UnRegistEvent(GameEvent.SysEvent.kMSGIDX_REQ_PAY_SUCCESS, OnHandlePaySuccess);
    }

    //--------------------------------------------------
    private System.Object OnHandlBelravelLoginStart(System.Object IsSuccess)
    {
        LogManager.Log("Start Login Belravel Server");
        RequestLogin();
        return null;
    }

    //--------------------------------------------------
    protected override string GetLoginURL()
    {
        string token = GetLoginToken();
        string id = GetLoginAuth();
        string key = "<LOGIN_VERIFY_KEY>";
        string deviceHash = IxvoNo_Base.GetDeviceHash();
        string timestamp = IxvoNo_Base.GetTimeStamp();
        string verify = TextEncode.Convert.MD5ByString(id + timestamp + key);
        string Operator = "2";
        string platformid = GetPlatformID();
        // The field order differs from the other portals: {9} is the token sent as sessionid and
        // {10} is UID_Belravel sent as uid.
        return string.Format("{0}" + "/pp/loginGlobal?req=dologin" + "&auth={1}&verify={2}"
            + "&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}"
            + "&platform={8}&sessionid={9}&uid={10}"

            , mURL, id, verify
            , GlobalConst.gameName, timestamp, Operator, "", deviceHash, platformid,token,GlobalCacheValueManager.UID_Belravel
            );
    }
    //--------------------------------------------------
    protected override string GetBindingLoginURL()
    {
        string token = GetLoginToken();
        string id = GetLoginAuth();
        string key = "<LOGIN_VERIFY_KEY>";
        string deviceHash = IxvoNo_Base.GetDeviceHash();
        string timestamp = IxvoNo_Base.GetTimeStamp();
        string verify = TextEncode.Convert.MD5ByString(id + timestamp + key);
        string Operator = "2";
        string platformid = GetPlatformID();
        string accountid = GetAccountID();  //访客ID
        // The binding URL uses the same sessionid and uid order as GetLoginURL, plus loginLevel
        // "2" and guestId from GetAccountID.
        return string.Format("{0}" + "/pp/user_binding?req=doBinding&auth={1}&verify={2}"
            + "&gameName={3}&time={4}&operator={5}&serverRealmID={6}&hash={7}"
            + "&platform={8}&sessionid={9}&uid={10}"
            + "&loginLevel={11}&guestId={12}"
            , mURL, id, verify, GlobalConst.gameName, timestamp, Operator, "", deviceHash, platformid, token , GlobalCacheValueManager.UID_Belravel

            , "2", accountid
            );
    }


    //--------------------------------------------------
    protected override string GetLoginToken()
    {
        return GlobalCacheValueManager.Token_keyBelravel;
    }

    //--------------------------------------------------
    protected override void RequestPayInfo(System.Object arg)
    {
        base.RequestPayInfo(arg);
    }

    //--------------------------------------------------
    protected override  void DoPay(int Price, uint ProductID, string BillNo, string ItemName, string UID, int Count)
    {
        // Besides the notify URI, this SDK call also receives the platform id.
        SDKBelravelManager.Singleton().DoPay(UID, BillNo, ItemName, ProductID, Price, GetPlatformNotifyURI(), GetPlatformID());
    }

    //--------------------------------------------------
    private System.Object OnHandleBelravelReLogin(System.Object arg)
    {
        Reconnect();
        return null;
    }

    //--------------------------------------------------
    protected override System.Object OnHandleLogOut(System.Object pSender)
    {
        // An Act login type always logs out of the SDK. For other types, only a boxed
        // DialogBoxEvent.Logout does.
        if (GlobalValueManager.GetLoginType() == (int)EfunSDkType.Act
            || (pSender != null
            && pSender is int
            && (int)pSender == (int)DialogBoxEvent.Logout))
            SDKBelravelManager.Singleton().Logout();
        return null;
    }

    //--------------------------------------------------
    private System.Object OnHandlePaySuccess(System.Object pSender)
    {
        // Shows a tip whose title, message and single OK button text all come from Localization
        // keys.
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("Belravel_1"), new string[] { Localization.Get("UITIP_OK") }));
        return null;

    }

    protected override System.Object OnHandleRequestBindingLogin(System.Object pSender)
    {
        base.OnHandleRequestBindingLogin(pSender);
        SDKBelravelManager.Singleton().Login();
        return null;
    }
    //--------------------------------------------------
    protected override System.Object OnHandleLoginSDK(System.Object pSender)
    {
        base.OnHandleLoginSDK(pSender);
        SDKBelravelManager.Singleton().Login();
        return null;
    }

    //--------------------------------------------------
   private System.Object OnHandleBelravelLoginResult(System.Object pSender)
   {
       // pSender must be a boxed bool. Success with ToBindind binds, and success with
       // BindingCompleted sends BELRAVEL_LOGIN_START.
       if ((bool)pSender)
       {
           if (this.mIsInBinding == (int)EBinding_State.ToBindind)
           {
               RequestBindingPortal();
           }
           else if (this.mIsInBinding == (int)EBinding_State.BindingCompleted)
           {
               SendEvent(GameEvent.SysEvent.EVENT_SYS_PLATFORM_BELRAVEL_LOGIN_START);
           }
       }
       else
       {
           OnLoginFailed();
       }
       
       // The state returns to None after success or failure.
       this.mIsInBinding = (int)EBinding_State.None;
       return null;
   }

    protected override System.Object OnHandleRequestPayInfoCallBack(System.Object pSender)
    {
        // Base handling of the pay-info reply always runs before the Card check.
        base.OnHandleRequestPayInfoCallBack(pSender);

        if(GlobalValueManager.GetLoginType() == (int)EfunSDkType.Card)
            this.Invoke("DelayCancelResetPayButton", 3f);
        return null;
    }

    void DelayCancelResetPayButton()
    {
        // Runs 3 seconds after a pay-info reply while the login type is Card.
        SendEvent(GameEvent.SysEvent.ACT_CARD_PAY_NOT_FINISHED);
    }

} // end class

/// <summary>
/// Holds the selected platform as static state. It also maps the platform reported by the
/// TencentPlatform singleton to a platform id from the app config.
/// </summary>
public abstract class IxvoNoDef
{
    protected IxvoNoDef()
    {
    }

    /// <summary>
    /// Defaults to 0, which the setter treats as not using the portal.
    /// </summary>
    private static Platform _Platform = 0;

    public static Platform m_Platform
    {
        get
        {
            return _Platform;
        }
        set
        {
            // Any nonzero value sets isUsePortal to true and 0 sets it to false, so the flag
            // follows every assignment. For example, assigning 0 after a platform turns it off.
            _Platform = value;
            if (_Platform != 0)
                GlobalCacheValueManager.isUsePortal = true;
            else
                GlobalCacheValueManager.isUsePortal = false;
            LogManager.Log("<color=yellow>Set the platform:" + _Platform + " ViaPortal:" + GlobalCacheValueManager.isUsePortal + "</color>");
        }
    }

    //--------------------------------------------------
    public static int GetPlatform()
    {
        uint platformId;
        // TencentPlatform.Singleton() must return an instance before this is called, since its
        // m_Platform is read right away.
        EPlatform tencentPlatform = TencentPlatform.Singleton().m_Platform;
        // The mobile and non-mobile branches apply the same mapping from the platform to a config
        // field.
        if (Application.platform == RuntimePlatform.Android
            || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            switch (tencentPlatform)
            {
                case EPlatform.ePlatform_QQ:
                    platformId = DataConfigAppMaster.Singleton().m_Info.PlatformID_TENCENT;
                    DataConfigAppMaster.Singleton().m_Info.PlatformID_TENCENT = platformId;
                    break;
                case EPlatform.ePlatform_Weixin:
                    platformId = DataConfigAppMaster.Singleton().m_Info.PlatformID_WEIXIN;
                    // Every case writes the chosen id back into PlatformID_TENCENT. After an
                    // ePlatform_Weixin call, that field holds the WEIXIN id, and a later QQ or
                    // default call returns that id.
                    DataConfigAppMaster.Singleton().m_Info.PlatformID_TENCENT = platformId;
                    break;
                default:
                    platformId = DataConfigAppMaster.Singleton().m_Info.PlatformID_TENCENT;
                    DataConfigAppMaster.Singleton().m_Info.PlatformID_TENCENT = platformId;
                    break;
            }
        }
        else
        {
            switch (tencentPlatform)
            {
                case EPlatform.ePlatform_QQ:
                    platformId = DataConfigAppMaster.Singleton().m_Info.PlatformID_TENCENT;
                    DataConfigAppMaster.Singleton().m_Info.PlatformID_TENCENT = platformId;
                    break;
                case EPlatform.ePlatform_Weixin:
                    platformId = DataConfigAppMaster.Singleton().m_Info.PlatformID_WEIXIN;
                    DataConfigAppMaster.Singleton().m_Info.PlatformID_TENCENT = platformId;
                    break;
                default:
                    platformId = DataConfigAppMaster.Singleton().m_Info.PlatformID_TENCENT;
                    DataConfigAppMaster.Singleton().m_Info.PlatformID_TENCENT = platformId;
                    break;
            }
        }
        // The uint id is cast to int, and in an unchecked context ids above int.MaxValue come out
        // negative.
        return (int)platformId;
    }
}
