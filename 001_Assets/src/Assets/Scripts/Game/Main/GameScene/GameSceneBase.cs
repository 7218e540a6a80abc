/*
 * Holds a level's numeric ID and type fields, which are read back through enum casts. Posts fight
 * events when loading starts and when it finishes: the first carries the sender, the second the
 * raw main type. Network checking is set by posting IsConnectNet, which starts false.
 * InitConnectNet turns the flag on before posting it.
 */
using UnityEngine;
using zenvodor.app.scene;

/// <summary>
/// Base of every level (race, main UI, shop ...) that GameSceneManager creates.
/// 关卡基类：由 GameSceneManager 创建并填写 ID、主类型、子类型。
/// </summary>
public class GameSceneBase : Controller
{
    [HideInInspector]
    public uint m_ID;
    [HideInInspector]
    public uint m_MainType;
    [HideInInspector]
    public uint m_SubType;
    [HideInInspector]
    public int m_Level;
    [HideInInspector]
    public int m_maxDistance;

    //关卡内是否检测网络连接
    protected bool IsConnectNet = false;

    protected Camera mMainCamera;

    public CompetitionType MainType
    {
        // A plain cast, so any stored number is accepted, even one with no CompetitionType member.
        get { return (CompetitionType)m_MainType; }
    }

    public InstanceRuleType SubType
    {
        get { return (InstanceRuleType)m_SubType; }
    }

    protected virtual void Awake()
    {
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    protected virtual void Update()
    {
    }

    /// <summary>
    /// 当场景被显示开始加载时回调
    /// </summary>
    public virtual void InitSceneStart(object pSender)
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_START, pSender);
    }

    /// <summary>
    /// 当场景加载完毕时回调
    /// </summary>
    public virtual void InitSceneOver()
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, m_MainType);
    }

    /// <summary>
    /// 关卡的镜头是关卡下的摄像机
    /// </summary>
    protected virtual void InitMainCamera()
    {
        // Takes the first Camera found on an active object here or below; the result is null if
        // there is none.
        mMainCamera = GetComponentInChildren<Camera>();
    }

    /// <summary>
    /// 关卡开始时按本关卡设置网络检测
    /// </summary>
    public void SetIsConnectNet()
    {
        SendEvent(GameEvent.WebEvent.EVENT_WEB_ENABLE_NETWORK_CONDITION_CHECK, IsConnectNet);
    }

    /// <summary>
    /// 游戏结束后恢复网络检测
    /// </summary>
    public void InitConnectNet()
    {
        IsConnectNet = true;
        SetIsConnectNet();
    }
}
