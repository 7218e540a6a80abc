/*
 * Reports client start-up progress to the portal. OnEnable subscribes eight game events, and
 * OnDisable removes the same handlers. Each handler passes one FlowType to TraceFlow. In release
 * builds TraceFlow signs the device hash, status and time with MD5 and sends them as a GET
 * request. _TraceFlowCB parses the XML reply and logs warnings for the known negative state codes.
 * A flag shared across calls lets the enter-scene status go out only when another status has been
 * traced since the last one was sent.
 */
using UnityEngine;
using System;
using System.Xml;

public class IxvoNo_Statistic : IxvoNo_Tencent
{
    private bool m_IsEnableSendEnterGameScene = false;
	
	/// <summary>
	/// These integers are sent as the status query parameter and must match the server's numbering
	/// listed in TraceFlow's comment.
	/// </summary>
	public enum FlowType
	{
		BeforeLoadResources = 1,		
		SuccessLoadResources = 2,		
		BeforeSDKLogin = 3,		
		FailSDKLogin = 4,		
		SuccessSDKLogin = 5,		
		BeforeCreateCharacter = 6,		
		SuccessCreateCharacter = 7,		
		SuccessEnterScene = 8,
	}
	
	protected override void OnEnable ()
	{
		base.OnEnable ();
	    RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_DOWNDLOAD_START, OnHandleDownloadStart);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_SUCCESS_LOAD, OnHandleDownloadFinish);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_BEFOR_SDK_LOGIN, OnHandleBeforSDKLogin);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_FAIL_SDK_LOGIN, OnHnaldeFailSDKLogin);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_SUCCESS_SDK_LOGIN, OnHandleSuccessSDKLogin);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_BEFORE_CREATE_CHAR, OnHandleBeforeCreateChar);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_SUCCESS_CREATE_CHAR, OnHandleSuccessCreateChar);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_SUCCESS_ENTER_GAME_SCENE, OnHandleSuccessEnterGameScene);
	}
	
    protected override void OnDisable()
	{
		base.OnDisable ();
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_DOWNDLOAD_START, OnHandleDownloadStart);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_SUCCESS_LOAD, OnHandleDownloadFinish);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_BEFOR_SDK_LOGIN, OnHandleBeforSDKLogin);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_FAIL_SDK_LOGIN, OnHnaldeFailSDKLogin);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_SUCCESS_SDK_LOGIN, OnHandleSuccessSDKLogin);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_BEFORE_CREATE_CHAR, OnHandleBeforeCreateChar);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_SUCCESS_CREATE_CHAR, OnHandleSuccessCreateChar);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_SUCCESS_ENTER_GAME_SCENE, OnHandleSuccessEnterGameScene);
	}
	
	public void TraceFlow(FlowType aFlowType, string vUserName = "")
	{
		// verify = md5(hash + key + status + time);
		// status	1	系统准备读取热更新资源前。
		//	2	系统读取完成热更新资源后。
		//	3	游戏登录环节，开始调用SDK登录接口前。
		//	4	游戏登录环节，SDL登录失败。
		//	5	游戏登录环节，SDL登录成功。
		//	6	创建角色，调用SDK接口前。
		//	7	创建角色，创建成功。
		//	8	成功进入游戏
		
		if (GlobalConst.IsRelease)
        {
            // Any status other than entering the scene arms the flag. SuccessEnterScene is sent
            // only while the flag is armed, and sending it disarms the flag. So SuccessSDKLogin,
            // SuccessEnterScene, SuccessEnterScene sends two requests, not three.
            if (aFlowType != FlowType.SuccessEnterScene)
            {
                SetEnableSendEnterGameScene(true);
            }
            else
            {
                if (GetEnableSendEnterGameScene())
                {
                    SetEnableSendEnterGameScene(false);
                }
                else
                {
                    return;
                }
            }

			string key = "STATISTIC_KEY_PLACEHOLDER";
			string hash = IxvoNo_Base.GetDeviceHash();
			string time = IxvoNo_Base.GetTimeStamp();
			int flow = (int)aFlowType;
			// The input is concatenated in the order hash, key, numeric status, time, and the same
			// time string goes out as times so the server can rebuild it. For SuccessSDKLogin the
			// status contributes "5".
			string verify = TextEncode.Convert.MD5ByString(hash + key + flow + time);
			string version = GlobalValueManager.GetClientVersion();
			string platform = IxvoNoDef.GetPlatform().ToString();
			// Values are inserted without URL escaping; userName stays empty for the first five
			// statuses because those handlers pass no name.
			string url = string.Format("{0}/device_status_register?hash={1}&status={2}&platform={3}&gameName={4}&verify={5}&times={6}&userName={7}",
 			                          mPortalURL, hash, flow, platform, GlobalConst.gameName, verify, time,vUserName);
			LogManager.Log("url:" + url);
			HttpRequest request = HttpRequest.Singleton();
			// The reply arrives later through _TraceFlowCB; TraceFlow itself returns before any
			// result is known.
			request.GET( url, _TraceFlowCB);
		}
	}
	
	private void _TraceFlowCB(string url, string error, string reply, object userData)
	{
		// On a transport error or an empty body, the failure is logged and parsing is skipped.
		if (error != null || reply == string.Empty)
		{
			
			Debug.LogError(url +"_TraceFlowCB Error:" + error);

			return;
		}
		
		XmlDocument doc = new XmlDocument();
		// A null resolver keeps LoadXml from fetching any external resources the reply refers to.
		doc.XmlResolver = null;
		doc.LoadXml(reply);
		
		LogManager.Log(doc.OuterXml);
		// <belravel><state value="0">OK</state></belravel>
		XmlNode rootNode = doc.SelectSingleNode("belravel");

		XmlNode stateNode = rootNode.SelectSingleNode("state");
		XmlElement stateElement = stateNode as XmlElement;
		if (stateElement != null)
		{			
			// Only the value attribute is read. XmlConvert.ToInt32 throws if it is not an integer.
			// Zero, as in the sample reply, and any other unlisted code fall to default and log
			// nothing.
			int state = System.Xml.XmlConvert.ToInt32(stateElement.GetAttribute("value"));
			switch(state)
			{
				case -1:
				LogManager.LogWarning(" 参数错误");
				break;
				case -2:
				LogManager.LogWarning(" 验证串错误");
				break;
				case -3:
				LogManager.LogWarning("status 取值不符合规范");
				break;
				default:
				break;
			}
				
		}	
	}
    
    object OnHandleDownloadStart(object vArg)
    {
        TraceFlow(FlowType.BeforeLoadResources);
        return null;
    }
    object OnHandleDownloadFinish(object vArg)
    {
        TraceFlow(FlowType.SuccessLoadResources);
        return null;
    }
    object OnHandleBeforSDKLogin(object vArg)
    {
        TraceFlow(FlowType.BeforeSDKLogin);
        return null;
    }
    object OnHnaldeFailSDKLogin(object vArg)
    {
        TraceFlow(FlowType.FailSDKLogin);
        return null;
    }

    object OnHandleSuccessSDKLogin(object vArg)
    {
        TraceFlow(FlowType.SuccessSDKLogin);
        return null;
    }

    object OnHandleBeforeCreateChar(object vArg)
    {
        TraceFlow(FlowType.BeforeCreateCharacter, m_UserName);
        return null;
    }

    object OnHandleSuccessCreateChar(object vArg)
    {
		TraceFlow(FlowType.SuccessCreateCharacter, m_UserName);
        return null;
    }

    object OnHandleSuccessEnterGameScene(object vArg)
    {
        TraceFlow(FlowType.SuccessEnterScene, m_UserName);
        return null;
    }
    /// <summary>
    /// The openId is read on every call, so each traced event carries the current login result's id
    /// rather than a cached one.
    /// </summary>
    private string m_UserName
    {
        get
        {
            return TencentUserDataMgr.Singleton().m_TencentLoginResult.openId;
        }
    }
    private void SetEnableSendEnterGameScene(bool vEnable)
    {
        m_IsEnableSendEnterGameScene = vEnable;
    }
    private bool GetEnableSendEnterGameScene()
    {
        return m_IsEnableSendEnterGameScene;
    }
}
