/*
 * Spawns a prop at this object's position and rotation on Start, and again m_RefreshTime seconds
 * after ActiveProps reports that the prop was used.
 */
using UnityEngine;

/// <summary>
/// 道具刷新点：在自己的位置放出道具，道具被吃掉后过 m_RefreshTime 秒再放出一个。
/// </summary>
public class GamePropsRefresh : Controller
{
    public GamePropsBase m_PropsPrefab;
    public float m_RefreshTime = 5.0f;

    private bool m_IsWaitRefresh = false;
    private float m_RefreshTimer = 0.0f;

    void Start()
    {
        RefreshProps();
    }

    /// <summary>
    /// 道具被使用，开始等待刷新
    /// </summary>
    public void ActiveProps(GamePropsBase Target)
    {
        // Each call restarts the countdown, so a second call before it ends resets it to the full
        // time.
        m_IsWaitRefresh = true;
        m_RefreshTimer = m_RefreshTime;
    }

    void Update()
    {
        if (!m_IsWaitRefresh)
        {
            return;
        }
        m_RefreshTimer -= Time.deltaTime;
        if (m_RefreshTimer <= 0.0f)
        {
            m_IsWaitRefresh = false;
            RefreshProps();
        }
    }

    private void RefreshProps()
    {
        // A null result from the manager skips this spawn, and no retry follows because the wait
        // flag is already cleared.
        GamePropsBase tProps = GamePropsManager.Singleton().GetNewProps(m_PropsPrefab);
        if (tProps == null)
        {
            return;
        }
        tProps.transform.position = transform.position;
        tProps.transform.rotation = transform.rotation;
        tProps.InitWithFather(this);
    }
}
