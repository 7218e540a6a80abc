
/// <summary>
/// 与服务器连接的状态: 连上为 NET_RUN, 断开或连接失败为 NET_CLOSE
/// </summary>
public class NetClient : Controller
{
    public enum ENetState
    {
        NET_CLOSE,
        NET_RUN,
    }

    private static NetClient m_Instance;
    /// <summary>
    /// The state starts as NET_CLOSE and changes only when a connection event arrives.
    /// </summary>
    private ENetState m_NetState = ENetState.NET_CLOSE;

    public static NetClient Instance
    {
        get { return m_Instance; }
    }

    public ENetState NetState
    {
        get { return m_NetState; }
    }

    void Awake()
    {
        // The newest instance to awaken becomes Instance. Before any Awake, Instance is null.
        m_Instance = this;
    }

    void OnEnable()
    {
        // Disconnect and connect timeout both lead to NET_CLOSE, so the state cannot tell a
        // dropped link from a failed attempt. Events are only seen while the component is enabled,
        // and the state keeps its last value across a disable.
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_CONNECTED, OnHandleConnected);
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_DISCONNECT, OnHandleClosed);
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_CONNECT_TIME_OUT, OnHandleClosed);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CONNECTED, OnHandleConnected);
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_DISCONNECT, OnHandleClosed);
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CONNECT_TIME_OUT, OnHandleClosed);
    }

    object OnHandleConnected(object arg)
    {
        m_NetState = ENetState.NET_RUN;
        return null;
    }

    object OnHandleClosed(object arg)
    {
        m_NetState = ENetState.NET_CLOSE;
        return null;
    }
}
