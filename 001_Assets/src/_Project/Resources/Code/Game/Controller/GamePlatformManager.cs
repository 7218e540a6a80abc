/*
 * Applies the scene's channel settings in Awake and maps the channel to screen names. Awake copies
 * m_Platform into IxvoNoDef and, for a non-empty m_Channel, adds the PlatformsPortal_<channel>
 * component unless one already exists, so the fields take effect only if set before Awake, as
 * GameScene does by building Main inactive. Singleton returns the last instance to run Awake, and
 * null before any has.
 */
using System;
using UnityEngine;

// 场景里的渠道设置: 本包接哪个渠道(m_Channel), 登录走哪条通道(m_Platform).
// 启动时把通道写入IxvoNoDef.m_Platform, 挂上该渠道的Portal, 并给出该渠道的登录界面和创建角色界面.
public class GamePlatformManager : Controller
{
	private static GamePlatformManager m_Instance = null;

	public Platform m_Platform = Platform.None;
	// 空: 不接渠道(UILogin账号登录); 否则为 360, Amigo, Anzhi, Baidu, Belravel, Coolpad, Huawei, Lenovo, Oppo, PP, Tencent, UC, Vivo, WDJ, Xiaomi, iOS 之一.
	public string m_Channel = string.Empty;

	public static GamePlatformManager Singleton()
	{
		return m_Instance;
	}

	void Awake()
	{
		m_Instance = this;
		IxvoNoDef.m_Platform = m_Platform;
		if (!string.IsNullOrEmpty(m_Channel))
		{
			// An unqualified type name is searched in the calling assembly and mscorlib; an
			// unknown channel adds nothing.
			Type portal = Type.GetType("PlatformsPortal_" + m_Channel);
			if (portal != null && FindObjectOfType(portal) == null)
			{
				gameObject.AddComponent(portal);
			}
		}
	}

	public string GetCurrentLoginUI()
	{
		switch (m_Channel)
		{
		case "Tencent": return GlobalConst.UILoginTencent;
		case "PP": return GlobalConst.UILoginPPHelper;
		case "360": return GlobalConst.UILogin360;
		case "Baidu": return GlobalConst.UILoginBaidu;
		case "Vivo": return GlobalConst.UILoginVivo;
		case "Xiaomi": return GlobalConst.UILoginXiaomi;
		case "Oppo": return GlobalConst.UILoginOppo;
		case "Anzhi": return GlobalConst.UILoginAnzhi;
		case "Lenovo": return GlobalConst.UILoginLenovo;
		case "Coolpad": return GlobalConst.UILoginCoolpad;
		case "iOS": return GlobalConst.UILoginiOS;
		case "Huawei": return GlobalConst.UILoginHuawei;
		case "UC": return GlobalConst.UILoginUC;
		case "Amigo": return GlobalConst.UILoginAmigo;
		case "WDJ": return GlobalConst.UILoginWDJ;
		case "Belravel": return GlobalConst.UILoginBelravel;
		}
		// An empty or unlisted channel gets the default login screen.
		return GlobalConst.UILogin;
	}

	public string GetCurrentCreateCharacterUI()
	{
		if (m_Channel == "PP")
		{
			return GlobalConst.UIPPCreateCharacter;
		}
		return GlobalConst.UICreateCharacter;
	}
}
