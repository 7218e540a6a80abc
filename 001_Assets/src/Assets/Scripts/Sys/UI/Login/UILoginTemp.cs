/*
 * Simple account and password login screen that pre-fills both fields from GlobalValueManager. A
 * button click stores the entered values plus a fixed server IP and port, then requests a
 * connection. A click is rejected if either field contains forbidden words, and clicks are
 * throttled to one per 7 seconds. When the enter-scene reply arrives, it loads level 1000 on the
 * road type and switches to UIMainInterface.
 */
using UnityEngine;
using zenvodor.protocol;

public class UILoginTemp : UIBase {
    public UILabel m_Account;
    public UILabel m_Password;
	/// <summary>
	/// Server address and port sent with the connect request; m_Port must parse as an int or
	/// int.Parse throws in the click handler.
	/// </summary>
	public string m_IP = "203.0.113.10";
	public string m_Port = "6666";
	/// <summary>
	/// Realtime of the last accepted click; 0 means no click has been accepted yet.
	/// </summary>
	private float m_MarkTime;
	
	void Start () {
        m_Account.text = GlobalValueManager.GetAccount();
        m_Password.text = GlobalValueManager.GetPSW();
	}

    void OnButtonClick() {
    }

    void OnEnable() {
        InitButtonMessage(transform);
		RegistFunctionWithButtonID(ButtonID.UILogin.Login, new RegistFunction(OnLoginClicked));
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, new RegistFunction(OnHandleEnterScene));
    }

    void OnDisable() {
		UnRegistFunctionWithButtonID(ButtonID.UILogin.Login, new RegistFunction(OnLoginClicked));
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, new RegistFunction(OnHandleEnterScene));
    }

    object OnLoginClicked(object arg) {
        // Both fields are trimmed before the forbidden-word check, matching how they are stored
        // below.
        if(DataConfigForbidden.Singleton().ContainForbiddenWords(m_Account.text.Trim()) ||  DataConfigForbidden.Singleton().ContainForbiddenWords(m_Password.text.Trim())) {
            Facade.Singleton().SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,new UITipShowInfo(Localization.Get("UITIP_HINT"),
                    Localization.Get("CONTAIN_FORBIDDEN_WORDS"), 
                    new string[]{Localization.Get("UITIP_SUBMIT")}, null, null, null, true, true));          
            return null;
        }

		// Throttle: the first click stamps the time and continues, while later clicks within 7
		// seconds of the last accepted one return silently. For example, with a click accepted at
		// 10.0s, a click at 15.5s is dropped and one at 17.2s is accepted and restamps.
		if (Mathf.Approximately(m_MarkTime, 0f)) {
			m_MarkTime = Time.realtimeSinceStartup;
		} else {
			if (Time.realtimeSinceStartup - m_MarkTime < 7f) {
				return null;
			}else{
				m_MarkTime = Time.realtimeSinceStartup;			
			}	
		}
        LogManager.Log("IP:" + m_IP + " Port:" + m_Port);
		GlobalValueManager.SetAccount(m_Account.text.Trim());
        GlobalValueManager.SetPSW(m_Password.text.Trim());
        GlobalValueManager.SetIP(m_IP);
        GlobalValueManager.SetPort(int.Parse(m_Port));

        // The connect request carries IP then port, both as strings.
        SendEvent(GameEvent.WebEvent.EVENT_WEB_REQUEST_CONNECT, new string[] { m_IP, m_Port });
        return null;
    }

    object OnHandleEnterScene(object arg) {
        zenvodor.protocol.ss2c.EnterScene info = arg as zenvodor.protocol.ss2c.EnterScene;
        if (info == null)
        {
            Debug.LogError("elem == null");
        }

        // The reply's contents are not read; any enter-scene event starts the same fixed level.
        DataLevelSendInfo netInfo = new DataLevelSendInfo();

        netInfo.ID = 1000;
        netInfo.MainType =(int)RoadMainType.eMainType_Road;
        netInfo.SubType =(int)RoadSubType.eSubType_Road;
        netInfo.MapPrefab = "Scene_0_1";

        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, netInfo);

        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");

        return null;
    }
}
