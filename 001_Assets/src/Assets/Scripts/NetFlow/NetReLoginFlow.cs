/*
 * Restarts the login when the connection drops after a scene has been entered. A disconnect
 * reconnects to the stored address, and the next enter-scene reply ends the relogin. The base
 * class's trigger flag marks a relogin in progress: disconnect sets it, and enter-scene, connect
 * timeout, the clear event or ResetRelogin clear it. Handlers exist only while the component is
 * enabled, so disabling it stops relogins until ResetRelogin.
 */
using UnityEngine;

/// <summary>
/// 断线重登流程:
/// 已进入过场景后连接断开, 用保存的地址重新连接, 由 NetGameFlow 重走登录协议 (加密, 登录, 角色列表, 进入游戏);
/// 收到进入场景时重登结束, 发 EVENT_WEB_RELOGIN_FINISH. 重登期间 GetIsRelogin() 为 true.
/// 账号被拒 (NetGameFlow 中 enabled = false) 或回到登录界面 (ResetRelogin) 时不再重登.
/// </summary>
public class NetReLoginFlow : NetFlowBase
{
    /// <summary>
    /// Set in Awake, so Singleton() returns null until this component has woken.
    /// </summary>
    private static NetReLoginFlow m_Instance;

    //进入的场景 id 与上一个场景 id (服务器进入场景时记录)
    public uint m_LastSceneId;
    /// <summary>
    /// Holds the id that m_LastSceneId had before the latest record event.
    /// </summary>
    public uint m_LastCacheSceneId;
    //重连发生在游戏已加载之后: 进入场景时不重新加载, 直接通知服务器资源已加载
    public bool m_ReConnectBeforMainUI;

    /// <summary>
    /// Set by the enable-network-check event; false makes disconnects be ignored.
    /// </summary>
    private bool m_EnableNetworkCheck = true;

    public static NetReLoginFlow Singleton()
    {
        return m_Instance;
    }

    private void Awake()
    {
        m_Instance = this;
    }

    void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_DISCONNECT, OnHandleDisconnect);
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_CONNECT_TIME_OUT, OnHandleConnectFail);
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_CLEAR_RELOG, OnHandleClearRelog);
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_REQ_RECORD_LAST_SCENE_ID, OnHandleRecordLastSceneId);
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_ENABLE_NETWORK_CONDITION_CHECK, OnHandleEnableNetworkCheck);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_DISCONNECT, OnHandleDisconnect);
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CONNECT_TIME_OUT, OnHandleConnectFail);
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CLEAR_RELOG, OnHandleClearRelog);
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_REQ_RECORD_LAST_SCENE_ID, OnHandleRecordLastSceneId);
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_ENABLE_NETWORK_CONDITION_CHECK, OnHandleEnableNetworkCheck);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
    }

    /// <summary>
    /// 回到登录界面: 清除重登状态与记录的场景, 重新允许重登
    /// </summary>
    public void ResetRelogin()
    {
        SetIsTrigger(false);
        m_ReConnectBeforMainUI = false;
        m_LastSceneId = 0;
        m_LastCacheSceneId = 0;
        m_EnableNetworkCheck = true;
        // Re-enabling runs OnEnable, which registers the handlers again.
        enabled = true;
    }

    object OnHandleDisconnect(object arg)
    {
        // 还未进入过场景: 由登录界面处理
        if (!m_EnableNetworkCheck || IsTrigger() || m_LastSceneId == 0)
            return null;

        LogManager.Log("NetReLoginFlow: relogin");
        // Set before the connect request, so a second disconnect during the reconnect is ignored.
        SetIsTrigger(true);
        m_ReConnectBeforMainUI = true;
        SendEvent(GameEvent.WebEvent.EVENT_WEB_RELOGIN_START);
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_LOADING_TRANSPARENT);
        SendEvent(GameEvent.WebEvent.EVENT_WEB_REQUEST_CONNECT,
            new string[] { GlobalValueManager.GetIP(), GlobalValueManager.GetPort().ToString() });
        return null;
    }

    object OnHandleConnectFail(object arg)
    {
        if (!IsTrigger())
            return null;

        SetIsTrigger(false);
        m_ReConnectBeforMainUI = false;
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_TRANSPARENT, -1f);
        // Tip with one button whose callback sends the total logout.
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(
            Localization.Get("UITIP_HINT"), Localization.Get("NET_9"),
            new string[] { Localization.Get("重新登陆") }
            , null, OnHandleReloginFail));
        return null;
    }

    void OnHandleReloginFail(int vIndex, object vObj)
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT);
    }

    object OnHandleClearRelog(object arg)
    {
        SetIsTrigger(false);
        m_ReConnectBeforMainUI = false;
        return null;
    }

    object OnHandleRecordLastSceneId(object arg)
    {
        m_LastCacheSceneId = m_LastSceneId;
        // arg must be a boxed uint, or this cast throws; e.g. recording 5 then 8 leaves
        // m_LastSceneId 8 and m_LastCacheSceneId 5.
        m_LastSceneId = (uint)arg;
        return null;
    }

    object OnHandleEnableNetworkCheck(object arg)
    {
        m_EnableNetworkCheck = (bool)arg;
        return null;
    }

    object OnHandleEnterScene(object arg)
    {
        // Only the enter-scene reply that ends a relogin is handled; normal scene entries pass
        // through.
        if (!IsTrigger())
            return null;

        SetIsTrigger(false);
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_TRANSPARENT, -1f);
        SendEvent(GameEvent.WebEvent.EVENT_WEB_RELOGIN_FINISH);
        return null;
    }
}
