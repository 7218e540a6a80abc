/*
 * Base component holding the current login platform and login flag, which Awake resets to None and
 * false.
 */
using UnityEngine;

// 腾讯平台上抽象相同类型功能的基类
public class TencentPlatformBase:Controller {
	
	public EPlatform m_Platform;							// 目前玩家的登录平台
	public bool m_IsLogin;									// 玩家是否已登陆


	protected virtual void Awake () {
		m_IsLogin = false;
		m_Platform = EPlatform.ePlatform_None;
	}
}
