/*
 * Keeps one lazily created WebViewManager with two flags; Init clears the showing flag and
 * subscribes to the close event, whose handler clears it again.
 */
using UnityEngine;

/// <summary>
/// 网页视图管理：启动时初始化，记录网页视图是否已初始化、是否正在显示（没有真正的网页）
/// </summary>
public class WebViewManager : Controller
{
    private static WebViewManager m_Instance;

    public bool m_IsInited = false;
    public bool m_IsShowing = false;

    public static WebViewManager Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = new GameObject("WebViewManager").AddComponent<WebViewManager>();
        }

        return m_Instance;
    }

    public void Init()
    {
        // Repeat calls stop here, so the close handler is registered only once.
        if (m_IsInited)
            return;
        m_IsInited = true;
        m_IsShowing = false;
        RegistEvent(GameEvent.EventWebView.CLOSE_WEBVIEW, OnHandleCloseWebView);
    }

    private object OnHandleCloseWebView(object vArg)
    {
        m_IsShowing = false;
        return null;
    }
}
