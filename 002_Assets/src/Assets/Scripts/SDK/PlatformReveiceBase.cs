/*
 * Channel receivers share a login flag, the relogin prompt event and an overridable logout hook.
 */
using UnityEngine;

// 接收渠道SDK Java层回调(UnitySendMessage)的基类.
public class PlatformReveiceBase : Controller
{
    protected bool mLogined = false;

    // 需要重新登录时提示玩家.
    protected void ShowRequestLogin()
    {
        SendEvent(GameEvent.SysEvent.EVENT_SYS_SHOW_REQ_LOGIN, null);
    }

    // 渠道注销后回到登录界面.
    protected virtual void RequsetLogout()
    {
    }
}
