/*
 * Runs the client's login handshake over the event bus. After the socket connects, it asks for
 * encryption info and sets the key from the reply. It then sends a login, either directly or in
 * two portal steps, and follows the replies through the character list, character creation or
 * entering the game, entering the scene, and the first data requests. It also tracks request
 * time-outs: the id of the timed-out message is kept in m_EventWebEnum until a reply with the same
 * id arrives, and Update raises the tip again once a retry wait runs past
 * NetResponseTimer.S_TimeOutMax. The handlers are registered in OnEnable and removed in OnDisable,
 * so the flow reacts to events only while the component is enabled.
 */
using zenvodor.protocol;
using UnityEngine;
using GameProtocol = zenvodor.protocol;
using TextEncode;

public class NetGameFlow : Controller
{
    /// <summary>
    /// Set in Awake, so Singleton returns null until an instance has woken, and the last instance
    /// to wake replaces any earlier one.
    /// </summary>
    private static NetGameFlow m_Instance;
    /// <summary>
    /// Makes onInitGame send the initial protocol once per user session. OnHandleChangleUser clears
    /// it so the next level init sends the protocol again.
    /// </summary>
    public bool m_InitGame;
    /// <summary>
    /// The device-info log request is sent if either this flag or the app config flag
    /// EnabelSendDeviceModel is set.
    /// </summary>
    public bool m_EnabelSendDeviceModel;
    /// <summary>
    /// Message id of the request that last timed out, with kMSGIDX_NULL meaning none is pending.
    /// OnHandleRequestTimeOut sets it and OnHandleDataReplay clears it when a reply with the
    /// matching id comes in.
    /// </summary>
    private EventWebEnum m_EventWebEnum = EventWebEnum.kMSGIDX_NULL;
    /// <summary>
    /// Time (realtimeSinceStartup) when the user chose to keep waiting after a time-out tip. Any
    /// value of zero or below turns off the check in Update.
    /// </summary>
    private float m_MarkTimeForRequestTimeOut = -1;

    public static NetGameFlow Singleton()
    {
        return m_Instance;
    }

    private void Awake()
    {
        m_Instance = this;
    }

    /// <summary>
    /// Each registration here is removed in OnDisable with the same delegate. Both lists must
    /// change together, or a handler will keep firing after the component is disabled.
    /// </summary>
    void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_CONNECTED, OnHandleSocketConnect);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENCRYPT_INFO, OnHandleRepEncryptInfo);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_LOGIN, OnHandleRepLogin);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CHARACTER_LIST, onHandleCharacterList);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CREATE_CHARACTER, OnHandleCreateCharacter);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTERGAME, OnHandleRepEnterGame);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_CHARACTER_INFO, OnHandleCharacterInfo);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);

        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleInitLevelStart);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_CHANGE_USER, OnHandleChangleUser);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT, onHandleTotalLogout);
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_REQUEST_TIME_OUT, OnHandleRequestTimeOut);
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_DATAREPLAY, OnHandleDataReplay);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CONNECTED, OnHandleSocketConnect);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENCRYPT_INFO, OnHandleRepEncryptInfo);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_LOGIN, OnHandleRepLogin);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CHARACTER_LIST, onHandleCharacterList);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CREATE_CHARACTER, OnHandleCreateCharacter);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTERGAME, OnHandleRepEnterGame);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_CHARACTER_INFO, OnHandleCharacterInfo);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);

        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleInitLevelStart);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_CHANGE_USER, OnHandleChangleUser);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT, onHandleTotalLogout);
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_REQUEST_TIME_OUT, OnHandleRequestTimeOut);
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_DATAREPLAY, OnHandleDataReplay);
    }

    void Update()
    {
        if (m_MarkTimeForRequestTimeOut > 0)
        {
            // Uses real time, so Time.timeScale has no effect on the wait. For example, if
            // S_TimeOutMax were 10 and the mark 100.0, this fires on the first frame after 110.0.
            if (Time.realtimeSinceStartup - m_MarkTimeForRequestTimeOut > NetResponseTimer.S_TimeOutMax)
            {
                // Resetting before anything else makes one retry wait produce at most one new tip.
                m_MarkTimeForRequestTimeOut = -1;
                SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_TRANSPARENT, -1f);
                // While a re-login is in progress no tip is shown here. The hidden loading overlay
                // is the only effect in that case.
                if (!NetReLoginFlow.Singleton().GetIsRelogin())
                {
                    // Passing null keeps the stored message id, so the new tip names the same
                    // request as before.
                    OnHandleRequestTimeOut(null);
                }
            }
        }
    }

    /// <summary>
    /// First step after the socket connects. The encryption-info reply comes back through
    /// OnHandleRepEncryptInfo, which continues the login.
    /// </summary>
    object OnHandleSocketConnect(object arg)
{
        GameProtocol.c2fep.ReqEncryptInfo data = new GameProtocol.c2fep.ReqEncryptInfo();
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_ENCRYPT_INFO, data);

        //lastConnectTime
        GlobalCacheValueManager.m_LastConnectTime = Time.realtimeSinceStartup;
        return null;
    }

    object OnHandleRepEncryptInfo(object arg)
{
        GameProtocol.fep2c.RepEncryptInfo elem = arg as GameProtocol.fep2c.RepEncryptInfo;
        if (elem == null)
            Debug.LogError("elem == null");

        // The key is set before the device log and login requests below are raised in this same
        // handler.
        GenericsSingleton<yw.YwEncrypt>.Singleton().SetKey(elem.key);

        // 发送设备信息
        if (m_EnabelSendDeviceModel || DataConfigAppMaster.Singleton().m_Info.EnabelSendDeviceModel)
        {
            GameProtocol.c2fep.ReqLoginInfoLog dataModel = new GameProtocol.c2fep.ReqLoginInfoLog();
            dataModel.machine_no = SystemInfoManger.DeviceModel();
            dataModel.client_version = GlobalValueManager.GetClientVersion();
            SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_LOGIN_INFO_LOG, dataModel);
        }
            

        // CheckMemory returns true as written, so the login request always follows.
        if (CheckMemory() == false)
            return null;
        // The portal path sends the account name alone first. The direct path sends the account
        // from GlobalValueManager.
        if (GlobalCacheValueManager.isUsePortal)
        {
            sendLoginFirstAccountInfo_Portal();    // trunk branch, use portal to login.
        }
        else
        {
            SendReqLogin(GlobalValueManager.GetClientVersion(), GlobalValueManager.GetAccount());
        }
        
        return null;
    }

    object OnHandleRepLogin(object arg)
{
        GameProtocol.fep2c.RepLogin elem = arg as GameProtocol.fep2c.RepLogin;
        if (elem == null)
            Debug.LogError("elem == null");

        // Each result leads to the next request, a logout with a tip, or the second login step.
        switch (elem.login_result)
        {
            // The server needs a second login message. The portal path sends the packed name,
            // token, gameCheck and hash. The direct path sends the MD5 of the password as the
            // login data.
            case zenvodor.protocol.login.LoginResult.LOGIN_3RD_NEED_USER_CREATE:
                if (GlobalCacheValueManager.isUsePortal)
                {
                    sendAccountAndPasswdToGameServer_Portal();   // trunk branch, use portal to login.
                }
                else
                {
                    SendReqLogin(GlobalValueManager.GetClientVersion(), TextEncode.Convert.MD5ByString(GlobalValueManager.GetPSW()));
                }                
                break;
            // On success the character list is requested, and onHandleCharacterList handles the
            // reply.
            case zenvodor.protocol.login.LoginResult.LOGIN_RESULT_SUCCESS:
                //进入角色选择界面

                GameProtocol.c2ls.ReqCharacterList reqdata = new GameProtocol.c2ls.ReqCharacterList();
                SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHARACTER_LIST, reqdata);                
                break;
            case zenvodor.protocol.login.LoginResult.LOGIN_RESULT_INVALID_CLIENT_VERSION:
                {
                    SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT);
                    // Turns off the re-login component so it does not reconnect with a client
                    // version the server has refused.
                    NetReLoginFlow.Singleton().enabled = false;

                    string url = DataConfigAppMaster.Singleton().UpdateURL();
                    // With an update URL, the tip's only button leads to
                    // OnHandleFailInValidClientVersion. With a null or empty URL, the system error
                    // event is raised instead.
                    if (url != null && url.Length > 0)
                    {
                        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(
                            Localization.Get("UITIP_HINT"), Localization.Get("NET_1"),
                            new string[] { Localization.Get("UITIP_SUBMIT") }
                            , null, OnHandleFailInValidClientVersion
                            ));
                    }
                    else
                    {
                        SendEvent(GameEvent.SysEvent.EVENT_SYS_ERROR_CLIENT_VERSION);   // 跳过UITip 直接进入loading 界面
                    }
                    
                }
                break;
            case zenvodor.protocol.login.LoginResult.LOGIN_RESULT_INVALIDPASSWD:
                {
                    // log out
                    SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT);
                    NetReLoginFlow.Singleton().enabled = false;
                    SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(
                        Localization.Get("UITIP_HINT"), Localization.Get("NET_ERROR_0"),
                        new string[] { Localization.Get("重新登陆") }
                        , null, OnHandleFailInAccessToken
                        ));
                    // Returns straight away. Any button on the tip goes through
                    // OnHandleFailInAccessToken, which raises logout again.
                    return null;
                }
            // For any other result the code is logged and appended to the tip text. Unlike the two
            // cases above, re-login is left enabled here.
            default:
                {
                    Debug.LogError("login error:" + elem.login_result);                    
                    SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT);
                    SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(
                        Localization.Get("UITIP_HINT"),   
                        Localization.Get("NET_ERROR_3") + elem.login_result,
                          new string[] { Localization.Get("重新登陆") }
                        ));
                }
                break;
        }

        return null;
    }
    
    object onHandleCharacterList(object arg)
{
        GameProtocol.ls2c.RepCharacterList elem = arg as GameProtocol.ls2c.RepCharacterList;
        if (elem == null)
            Debug.LogError("elem == null");

        // Zero characters opens the platform's create-character UI. Otherwise last_sel_idx picks
        // the entry: with char_count 2 and last_sel_idx 1, the second entry's char_id is sent to
        // enter the game.
        if (elem.char_count == 0)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, GamePlatformManager.Singleton().GetCurrentCreateCharacterUI());
        }
        else
        {
            zenvodor.app.unit.CharacterBase data = elem.char_data[elem.last_sel_idx];
            GameProtocol.c2ws.ReqEnterGame dataEnterGame = new GameProtocol.c2ws.ReqEnterGame();
            dataEnterGame.char_idx = data.char_id;
            SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_ENTERGAME, dataEnterGame);
        }

        return null;
    }

    object OnHandleCreateCharacter(object arg)
{
        GameProtocol.ls2c.RepCreateCharacter elem = arg as GameProtocol.ls2c.RepCreateCharacter;
        if (elem == null)
            Debug.LogError("elem == null");

        // Success is only logged; this handler sends no further request. A duplicate name shows a
        // tip, and other results are logged.
        switch (elem.e_result)
        {
            case GameProtocol.ls2c.RepCreateCharacter.e_result_.eRESULT_SUCCESS:
                LogManager.Log("create success");
                break;
            case GameProtocol.ls2c.RepCreateCharacter.e_result_.eRESULT_FAIL_DUPLICATION_NAME:
                {
                    SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(
                            Localization.Get("UITIP_HINT"), Localization.Get("NET_2"),
                            new string[] { Localization.Get("UITIP_OK") }
                            ));
                }
                break;
            default:
                {
                    Debug.LogError("create error:" + elem.e_result);
                }
                break;
        }

        return null;
    }

    object OnHandleRepEnterGame(object arg)
{
        GameProtocol.ws2c.RepEnterGame elem = arg as GameProtocol.ws2c.RepEnterGame;
        if (elem == null)
            Debug.LogError("elem == null");

        // Success moves on to the scene request, whose reply arrives in OnHandleEnterScene. Any
        // other result shows its enum name in a tip.
        switch (elem.result)
        {
            case GameProtocol.ws2c.RepEnterGame.Result.RESULT_SUCCESS:
                {
                    GameProtocol.c2ws.EnterScene data = new GameProtocol.c2ws.EnterScene();
                    SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_ENTER_SCENE, data);
                }
                break;
            default:
                {
                    SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(
                        "Error", elem.result.ToString(),
                        new string[] { "(⊙﹏⊙)b" }
                        ));
                    Debug.LogError("RepEnterGame error:" + elem.result);
                }
                break;
        }

        return null;
    }

    object OnHandleCharacterInfo(object arg)
{
        GameProtocol.ss2c.CharacterInfo elem = new GameProtocol.ss2c.CharacterInfo();
        if (elem == null)
            Debug.LogError("elem == null");

        return null;
    }

    object OnHandleEnterScene(object arg)
{
		GameProtocol.ss2c.EnterScene elem = arg as GameProtocol.ss2c.EnterScene;
		// Acts only after a reconnect made before the main UI. The flag is cleared first so a
		// later scene entry does not repeat this. The server is told the resources are loaded, and
		// the initial data is requested again, bypassing the m_InitGame guard.
		if (NetReLoginFlow.Singleton().m_ReConnectBeforMainUI)
        {
			NetReLoginFlow.Singleton().m_ReConnectBeforMainUI = false;
			// 发送续联的资源已经读取的协议
			SendEvent(GameEvent.WebEvent.kMSGIDX_SCENE_RES_LOADED, new GameProtocol.c2ss.SceneResLoaded());
            
			SendInitialProtocol();
			
        }

        return null;
    }

    object OnHandleInitLevelStart(object arg)
{
        // On a normal first entry, the initial data is requested from here, when level init
        // finishes.
        onInitGame();
        return null;
    }

    object OnHandleChangleUser(object pSender)
{
        // Cleared so that the next onInitGame call sends the initial protocol again for the new
        // user.
        m_InitGame = false;

        return null;
    }

    object onHandleTotalLogout(object arg)
{
        // User data is reset before CHANGE_USER is raised, so handlers of that event, including
        // OnHandleChangleUser, see the cleared state.
        DataUserManager.Singleton().ResetData();
        DataUserManager.Singleton().GetUserInstance().SetIsInitInSwitchUser(false);
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CHANGE_USER);
        return null;
    }

    object OnHandleRequestTimeOut(object arg)
{
        // An EventWebEnum argument replaces the stored id. Any other argument, such as the null
        // from Update, reuses the previous one.
        if (arg is EventWebEnum)
        {
            m_EventWebEnum = (EventWebEnum)arg;
        }

        EventWebEnum data = m_EventWebEnum;
        UITipShowInfo info = new UITipShowInfo(
            Localization.Get("UITIP_HINT"), Localization.Get("NET_9") + data,
            new string[] {
						Localization.Get("NET_7"),
						Localization.Get("NET_8")
			}
            , null, RequestTimeOutTipCallBack);
        // The message id travels in m_Tag. The buttons are NET_7 (index 0) and NET_8 (index 1),
        // which RequestTimeOutTipCallBack reads as keep waiting or log out.
        info.m_Tag = (int)m_EventWebEnum;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, info);
        return null;
    }

    object OnHandleDataReplay(object arg)
{
        // Does anything only while a timed-out request is pending. A matching reply clears it, and
        // the retry branch of RequestTimeOutTipCallBack then skips the wait.
        if (m_EventWebEnum != EventWebEnum.kMSGIDX_NULL)
        {
            byte[] buf = arg as byte[];
            if (buf == null)
            {
                LogManager.LogError("byteArray == null");
            }
            // Reads the first two bytes of the reply as its message id in the machine's byte
            // order, so the buffer must hold at least two bytes.
            ushort idx = System.BitConverter.ToUInt16(buf, 0);

            if ((int)m_EventWebEnum == (int)idx)
            {
                m_EventWebEnum = EventWebEnum.kMSGIDX_NULL;
            }
        }
        return null;
    }
		
    /// <summary>
    /// Callback for the invalid-password tip. Any button index logs out.
    /// </summary>
    public void OnHandleFailInAccessToken(int vIndex, object vObj)
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT);
    }
		
    void RequestTimeOutTipCallBack(int vIndex, object vUserINfo)
    {
        // While re-login runs, both buttons are ignored.
        if (NetReLoginFlow.Singleton().GetIsRelogin())
        {
            return;
        }
        if (vIndex == 1)
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT);
        }
        else
        {
            // If the reply already came back, there is nothing to wait for and no timer is
            // started.
            if (m_EventWebEnum == EventWebEnum.kMSGIDX_NULL)
            {
                return;
            }
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_LOADING_TRANSPARENT);
            // Starts the wait that Update checks against S_TimeOutMax.
            m_MarkTimeForRequestTimeOut = Time.realtimeSinceStartup;
        }
    }

    void SendReqLogin(string version, string data)
{
        GameProtocol.c2fep.ReqLogin reqLogin = new GameProtocol.c2fep.ReqLogin();
        // Both strings are converted into buffers sized by the request's existing arrays. data_len
        // is the data's server length plus one for the terminator, so 5 bytes of data gives 6.
        reqLogin.client_version = Convert.UTFString2ServerBin(version, reqLogin.client_version.Length);
        reqLogin.data = Convert.UTFString2ServerBin(data, reqLogin.data.Length);
        reqLogin.data_len = (ushort)(Convert.GetServerBinLen(data)+1);
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_LOGIN, reqLogin);
    }

    /// <summary>
    /// 请求登录服务器使用的账户名
    /// </summary>
    void sendLoginFirstAccountInfo_Portal()
    {
        GameProtocol.c2fep.ReqLogin reqLogin = new GameProtocol.c2fep.ReqLogin();
        //发送version
        string c_version = GlobalValueManager.GetClientVersion();
        // A length of 0 gives a buffer sized to the string, and the whole buffer is copied. The
        // version must therefore fit in client_version.
        byte[] buff_version = Convert.UTFString2ServerBin(c_version, 0);
        System.Array.Copy(buff_version, reqLogin.client_version, buff_version.Length);

        //发送用户名，此时使用账号、密码是无意义的，只需要发送用户名：登录游戏后如果是首次登录会得到登录结果：LOGIN_3RD_NEED_USER_CREATE，此时程序会自动发送第二个账户信息，完成注册
        string user_name = GlobalCacheValueManager.account;
        byte[] buff_user_name = Convert.UTFString2ServerBin(user_name, 0);
        // The name is capped at 299 bytes so the terminator at index nameLen stays in range. For
        // example, a 350-byte name copies 299 bytes, sets data[299] to zero and gives data_len
        // 300.
        int nameLen = System.Math.Min(299, buff_user_name.Length);
        reqLogin.data_len = (ushort)(nameLen + 1);
        System.Array.Copy(buff_user_name, reqLogin.data, nameLen);
        reqLogin.data[nameLen] = System.Convert.ToByte('\0');

        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_LOGIN, reqLogin);

    }

    /// <summary>
    /// 请求登录服务器使用的账户信息， the second time
    /// 与平台服务器交互后已经获得了token，此时允许logint 
    /// </summary>
    void sendAccountAndPasswdToGameServer_Portal()
    {
        //计算MD5加密的登录验证信息
        string mName = GlobalCacheValueManager.account.Trim();
        string mData = mName + GlobalCacheValueManager.gameCheck
            + GlobalCacheValueManager.hash;
        string mDataMD5 = TextEncode.Convert.MD5ByString(mData);

        GameProtocol.c2fep.ReqLogin reqLogin = new GameProtocol.c2fep.ReqLogin();
        //发送version
        string c_version = GlobalValueManager.GetClientVersion();
        byte[] buff_version = TextEncode.Convert.UTFString2ServerBin(c_version, 0);
        System.Array.Copy(buff_version, reqLogin.client_version, buff_version.Length);


        //发送加密的登录验证信息
        int token_len = 32;
        int gameCheck_len = 32;
        int hash_len = 32;
        int mName_len = 70;
        // Fixed layout: name at bytes 0–69, token at 70–101, gameCheck at 102–133 and hash at
        // 134–165. That gives data_len 32 × 3 + 70 = 166.
        reqLogin.data_len = (ushort)(token_len * 3 + mName_len);

        int index = 0;
        //发送用户姓名
        byte[] buff_mName = TextEncode.Convert.UTFString2ServerBin(mName, mName_len);
        LogManager.Log("userName " + mName + " bytes length:" + buff_mName.Length);
        System.Array.Copy(buff_mName, reqLogin.data, mName_len);
        index += mName_len;

        //发送token
        byte[] buff_token = TextEncode.Convert.UTFString2ServerBin(GlobalCacheValueManager.token, token_len);
        LogManager.Log("token bytes length:" + buff_token.Length);
        System.Array.Copy(buff_token, 0, reqLogin.data, index, token_len);
        index += token_len;

        //发送游戏Check
        byte[] buff_gamecheck = TextEncode.Convert.UTFString2ServerBin(GlobalCacheValueManager.gameCheck, gameCheck_len);
        LogManager.Log("gameCheck bytes length:" + buff_gamecheck.Length);
        System.Array.Copy(buff_gamecheck, 0, reqLogin.data, index, gameCheck_len);
        index += gameCheck_len;


        //发送hash
        byte[] buff_hash = TextEncode.Convert.UTFString2ServerBin(GlobalCacheValueManager.hash, hash_len);
        LogManager.Log("hash bytes length:" + buff_hash.Length);
        System.Array.Copy(buff_hash, 0, reqLogin.data, index, hash_len);

        //发送登录请求
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_LOGIN, reqLogin);

    }

    public void onInitGame()
{
        // Repeated level-init events after the first do nothing until OnHandleChangleUser clears
        // the flag.
        if (m_InitGame)
        {
            return;
        }

        m_InitGame = true;

        SendInitialProtocol();
    }

    /// <summary>
    /// Requests the item bag, the player's own fleet data and the user-info query. It is called
    /// from onInitGame and from the reconnect path in OnHandleEnterScene.
    /// </summary>
    public void SendInitialProtocol()
{
        LogManager.Log("=========SendInitialProtocol===========");
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_QUERYBAG, new GameProtocol.c2ss.ReqQueryItemBag());//背包道具数据，也就舰队装备，武器装备等等
        FleetDataManager.Instance.ReqMyFleetData(false);//玩家自己的舰队数据
        SendEvent(GameEvent.EventTencent.Event_Tencent_REQ_QUERY_USERINFO);//腾讯用户数据
    }

    public void OnHandleFailInValidClientVersion(int vIndex, object vObj)
{
        // Index 0 is the tip's only button (UITIP_SUBMIT) and asks for a client update. Other
        // indexes do nothing.
        switch (vIndex)
        {
            case 0:
                SendEvent(GameEvent.SysEvent.EVENT_SYS_UPDATE_CLIENT);
                break;
            default:
                break;
        }
    }

    bool CheckMemory()
{
        return true;
    }

    void OnHandleMemory(int index, object vObj)
{
    }
}
