/*
 * Runs a development login panel: Start fills the fields from stored settings and, in release
 * mode, hides the objects listed for that mode. A login click is throttled to once per seven
 * seconds, then either starts a local test level or stores account, password, IP and port and
 * requests a connection. Replies come back through the registered handlers: a failed login reply
 * lifts the throttle, and character info chooses between the normal level and the green-hand
 * animation. The server and resource drop-downs write into the IP label and the stored resource
 * version.
 */
using UnityEngine;
using zenvodor.protocol;

public class UILogin : UIBase
{
    public UILabel m_Account;
    public UILabel m_Password;
    public UILabel m_IP;
    public UILabel m_Port;
    public UIToggle m_ConnectToggle;
    public UIToggle m_BattleToggle;
    public UIPopupList m_SocketList;
    public UIPopupList m_ResourcesList;
    public UIButton m_LoginButton;
    public UIToggle m_GreenHandCheckBox;
    //是否是发布状态，发布状态下，局域网功能将不可用
    public bool m_IsRelease;
    /// <summary>
    /// Deactivated by InitRelease, and only from Start when m_IsRelease is set.
    /// </summary>
    public GameObject[] m_ReleaseCloseList;

    /// <summary>
    /// Time of the last accepted login click; 0 means none is pending, and OnHandleLogin resets it
    /// to 0 after a failed login.
    /// </summary>
    private float m_MarkTime;
    void Awake()
    {
        // The resource drop-down is hidden from the start, though OnEnable still attaches its
        // selection handler.
        m_ResourcesList.gameObject.SetActive(false);
    }


    // Use this for initialization
    void Start()
    {
        m_Account.text = GlobalValueManager.GetAccount();
        m_Password.text = GlobalValueManager.GetPSW();
        m_Port.text = GlobalValueManager.GetPort().ToString();
        m_ConnectToggle.value = GlobalValueManager.GetConnect();
        m_SocketList.value = GlobalValueManager.GetIP();
        m_GreenHandCheckBox.value = GlobalValueManager.GetGreenHandOpen();
        if (m_IsRelease)
        {
            InitRelease();
        }
        SendEvent(GameEvent.WebEvent.EVENT_WEB_CLEAR_RELOG);
    }

    void InitRelease()
    {
        for (int i = 0; i < m_ReleaseCloseList.Length; i++)
        {
            m_ReleaseCloseList[i].SetActive(false);
        }
    }

    void OnEnable()
    {
        InitButtonMessage(transform);

        RegistFunctionWithButtonID(ButtonID.UILogin.Login, OnLoginClicked);

        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_LOGIN, OnHandleLogin);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CHARACTER_LIST, onHandleCharacterList);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_CHARACTER_INFO, OnHandleRepCharInfo);

        m_SocketList.onSelectionChange += onServerListChange;
        m_ResourcesList.onSelectionChange += onResourcesListChange;
    }

    void OnDisable()
    {
        UnRegistFunctionWithButtonID(ButtonID.UILogin.Login, OnLoginClicked);

        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_LOGIN, OnHandleLogin);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CHARACTER_LIST, onHandleCharacterList);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_CHARACTER_INFO, OnHandleRepCharInfo);

        m_SocketList.onSelectionChange -= onServerListChange;
        m_ResourcesList.onSelectionChange -= onResourcesListChange;
    }

    private object OnLoginClicked(object arg)
    {
        // 需求：第一次登陆不允许绿手操作
        GlobalCacheValueManager.isGreenHandCheck = false;
        // The green-hand flags are cleared on every click, including clicks the throttle below
        // then rejects.
        GlobalValueManager.SetGreenHandOpen(false); 

        // The first click records the time; a later click within 7 seconds is dropped, otherwise
        // it restarts the window. Clicks at 10 s and 14 s: the second is dropped since 4 < 7; one
        // at 18 s passes and marks 18.
        if (Mathf.Approximately(m_MarkTime, 0f))
        {
            m_MarkTime = Time.realtimeSinceStartup;
        }
        else
        {
            if (Time.realtimeSinceStartup - m_MarkTime < 7)
            {
                return null;
            }
            m_MarkTime = Time.realtimeSinceStartup;
        }

        // With the battle toggle on outside release mode, the level starts locally with no network
        // connection.
        if (m_BattleToggle.value && !m_IsRelease)
        {
            DataLevelSendInfo tLevelInfo = new DataLevelSendInfo();
            tLevelInfo.ID = 1000;
            tLevelInfo.MainType = 12;
            tLevelInfo.SubType = 0;
            tLevelInfo.MapPrefab = "Scene_0_1";
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, tLevelInfo);
        }
        else
        {
            GlobalValueManager.SetConnect(m_ConnectToggle.value);
            // Release mode always takes the network path, whatever the connect toggle says.
            if (m_ConnectToggle.value || m_IsRelease)
            {
                string ip = m_IP.text.Trim();
                string port = m_Port.text.Trim();

                // Every "test" substring is removed before trimming, so " test123 " is stored as
                // "123".
                GlobalValueManager.SetAccount(m_Account.text.Replace("test", string.Empty).Trim());
                GlobalValueManager.SetPSW(m_Password.text.Trim());
                GlobalValueManager.SetIP(ip);
                // int.Parse throws on an empty or non-numeric port, after account, password and IP
                // are already stored and before the connect request is sent.
                GlobalValueManager.SetPort(int.Parse(port));

                SendEvent(GameEvent.WebEvent.EVENT_WEB_REQUEST_CONNECT, new string[] { ip, port });
            }
            else
            {
                //test level
                DataLevelSendInfo tLevelInfo = new DataLevelSendInfo();
                tLevelInfo.ID = 1000;
                tLevelInfo.MainType = 12;
                tLevelInfo.SubType = 0;
                tLevelInfo.MapPrefab = "Scene_0_1";
                SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, tLevelInfo);
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");
            }
        }
        return null;
    }

    private object OnHandleEnterScene(object arg)
    {
        zenvodor.protocol.ss2c.EnterScene elem = arg as zenvodor.protocol.ss2c.EnterScene;
        if (elem == null)
        {
            Debug.LogError("elem == null");
        }

        return null;
    }

    private object OnHandleLogin(object arg)
    {
        zenvodor.protocol.fep2c.RepLogin elem = arg as zenvodor.protocol.fep2c.RepLogin;
        // The client IP is stored from every reply, before the result is checked.
        DataConfigGame.client_ip = elem.ipToString;
        switch (elem.login_result)
        {
            case zenvodor.protocol.login.LoginResult.kLoginResultOk:
                break;
            case zenvodor.protocol.login.LoginResult.kLoginResultDBMSError:
                break;
            default:
                // Any result other than success or a DBMS error clears m_MarkTime so the player
                // can retry at once instead of waiting out the 7 seconds.
                m_MarkTime = 0;
                break;
        }

        return null;
    }

    private object onHandleCharacterList(object arg)
    {
        return null;
    }

    public void OnConnectChange(bool value)
    {
    }

    public void onServerListChange(string arg)
    {
        if (string.IsNullOrEmpty(arg))
        {
            return;
        }
        // The chosen entry becomes the IP text that OnLoginClicked reads on the next login.
        m_IP.text = arg;
    }

    public void onResourcesListChange(string arg)
    {
        if (string.IsNullOrEmpty(arg))
        {
            return;
        }
        // The entry is cut back to its version part by VersionByStr, so a label built by
        // StrByVersion from "1.0" becomes "1.0" again.
        GlobalValueManager.SetResourcesVersion(LoginHelper.VersionByStr(arg));
    }

    void TestTencentSuccess()
    {
        if (!IsHide)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_TRANSPARENT);
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo("提示", "本地票据失效，授权失败，请重新授权！", UITipShowInfo.DefaultS, null, null, null));
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UILoginTencent");
        }
    }

    private object OnHandleRepCharInfo(object arg)
    {
        zenvodor.protocol.ss2c.CharacterInfo elem = arg as zenvodor.protocol.ss2c.CharacterInfo;
        int greenHandleFlag = elem.char_info.bin_client_settings.client_settings.guide_race_flag;//0-没完成，1-完成
        InitLevel(greenHandleFlag == 0);
        return null;
    }

    void InitLevel(bool vGreenHandle)
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);
        // The normal level runs when the guide is finished or the green-hand checkbox is
        // unchecked; the animation needs both an unfinished guide and a checked box.
        if (!vGreenHandle || !m_GreenHandCheckBox.value)
        {
            DataLevelSendInfo tLevelInfo = new DataLevelSendInfo();
            tLevelInfo.ID = 1000;
            tLevelInfo.MainType = 12;
            tLevelInfo.SubType = 0;
            tLevelInfo.MapPrefab = "Scene_0_1";
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, tLevelInfo);
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");
        }
        else
        {
            GameObject.Find("Main").GetComponent<MainGreenHand>().StartGreenHandLevelAni();
        }
    }
}
