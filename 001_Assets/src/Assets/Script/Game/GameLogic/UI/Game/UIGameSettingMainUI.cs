/*
 * Shows the settings panel: three on/off switches (voice, auto-fire, hide control), three quality
 * toggles, a return button, logout and a link button. Each m_Switch entry must have children named
 * "NameLabel", "Slider", "OnLabel" and "OffLabel", which the code finds by name each time it needs
 * them. A change handler turns the slider position into 0 or 1, stores it under a configuration
 * key in GlobalValueManager, then calls RefreshSwitch. RefreshSwitch rereads every stored value
 * and snaps each slider and label to match it, so the stored value decides what is shown.
 */
using UnityEngine;
using zenvodor.protocol;

public class UIGameSettingMainUI : UIBase
{
    public UILabel m_QQLabel;
    /// <summary>
    /// The index is fixed in code: 0 is voice, 1 is auto-fire and 2 is hide control. Start, the
    /// three change handlers and RefreshSwitch all use these indices, so reordering the array in
    /// the inspector swaps settings.
    /// </summary>
    public GameObject[] m_Switch = new GameObject[3]; 
    /// <summary>
    /// Index 0 is low, 1 is mid and 2 is high. This matches the case order in RefreshSwitch and the
    /// number each OnQualityControlChange handler passes.
    /// </summary>
    public UIToggle[] m_QualitySwitch = new UIToggle[3];
    void Start()
    {
        SetTitle("设置");
        // Switch names are written here by index, so they must follow the same order as the
        // configuration keys used in the handlers below.
        OtherTool.GetChildWithName("NameLabel", m_Switch[0].transform).gameObject.GetComponent<UILabel>().text = "语音";
        OtherTool.GetChildWithName("NameLabel", m_Switch[1].transform).gameObject.GetComponent<UILabel>().text = "自动喷火";
        OtherTool.GetChildWithName("NameLabel", m_Switch[2].transform).gameObject.GetComponent<UILabel>().text = "隐藏控制";
        m_QQLabel.text = Localization.Get("COMMON_SERVER_QQ");
        // Brings the sliders and on/off labels into line with the stored values before the user
        // touches anything.
        RefreshSwitch();
    }
    void OnEnable()
    {
        InitButtonMessage(transform);
    }
    void OnDisable()
    {
    }
    void OnClickReturn()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI,"UIGameSettingMainUI");
    }
    public void OnVoiceChange()
    {
        // Anything below the midpoint counts as off. For example, a drag to 0.4 stores 0, and
        // RefreshSwitch then moves the slider to 0.25.
        if (OtherTool.GetChildWithName("Slider", m_Switch[0].transform).gameObject.GetComponent<UISlider>().value < 0.5f)
        {
            GlobalValueManager.SetValue<int>("CONFIGURE_VOICE_ENABLE", 0);
        }
        else
        {
            GlobalValueManager.SetValue<int>("CONFIGURE_VOICE_ENABLE", 1);
        }
        RefreshSwitch();
    }
    public void OnAutoFireChange()
    {
        if (OtherTool.GetChildWithName("Slider", m_Switch[1].transform).gameObject.GetComponent<UISlider>().value < 0.5f)
        {
            GlobalValueManager.SetValue<int>("CONFIGURE_AUTO_FIRE_ENABLE", 0);
        }
        else
        {
            GlobalValueManager.SetValue<int>("CONFIGURE_AUTO_FIRE_ENABLE", 1);
        }
        RefreshSwitch();
    }
    public void OnVisibleControlChange()
    {
        if (OtherTool.GetChildWithName("Slider", m_Switch[2].transform).gameObject.GetComponent<UISlider>().value < 0.5f)
        {
            GlobalValueManager.SetValue<int>("CONFIGURE_VISIBLE_CONTROL_ENABLE", 0);
        }
        else
        {
            GlobalValueManager.SetValue<int>("CONFIGURE_VISIBLE_CONTROL_ENABLE", 1);
        }
        RefreshSwitch();
    }
    public void OnQualityControlChange0()
    {
        // The number passed here is the toggle's index in m_QualitySwitch. RefreshSwitch casts the
        // stored quality back to EQuality to pick which toggle is on.
        GlobalValueManager.SetGlobalQuality(0);
        RefreshSwitch();
    }

    public void OnQualityControlChange1()
    {
        GlobalValueManager.SetGlobalQuality(1);
        RefreshSwitch();
    }

    public void OnQualityControlChange2()
    {
        GlobalValueManager.SetGlobalQuality(2);
        RefreshSwitch();
    }
    void RefreshSwitch()
    {
        // The default of 1 makes a switch that was never stored show as on.
        int value = GlobalValueManager.GetValue<int>("CONFIGURE_VOICE_ENABLE", 1);
        if (value == 1)
        {
            // The rest positions 0.75 and 0.25 sit on either side of the 0.5 threshold the
            // handlers use. A refresh therefore never changes the value a handler would read back.
            OtherTool.GetChildWithName("Slider", m_Switch[0].transform).gameObject.GetComponent<UISlider>().value = 0.75f;
            OtherTool.GetChildWithName("OnLabel", m_Switch[0].transform).gameObject.SetActive(true);
            OtherTool.GetChildWithName("OffLabel", m_Switch[0].transform).gameObject.SetActive(false);
        }
        else
        {
            OtherTool.GetChildWithName("Slider", m_Switch[0].transform).gameObject.GetComponent<UISlider>().value = 0.25f;
            OtherTool.GetChildWithName("OnLabel", m_Switch[0].transform).gameObject.SetActive(false);
            OtherTool.GetChildWithName("OffLabel", m_Switch[0].transform).gameObject.SetActive(true);
        }

        value = GlobalValueManager.GetValue<int>("CONFIGURE_AUTO_FIRE_ENABLE", 1);
        if (value == 1)
        {
            OtherTool.GetChildWithName("Slider",m_Switch[1].transform).gameObject.GetComponent<UISlider>().value = 0.75f;
            OtherTool.GetChildWithName("OnLabel", m_Switch[1].transform).gameObject.SetActive(true);
            OtherTool.GetChildWithName("OffLabel", m_Switch[1].transform).gameObject.SetActive(false);
        }
        else 
        {
            OtherTool.GetChildWithName("Slider", m_Switch[1].transform).gameObject.GetComponent<UISlider>().value = 0.25f;
            OtherTool.GetChildWithName("OnLabel", m_Switch[1].transform).gameObject.SetActive(false);
            OtherTool.GetChildWithName("OffLabel", m_Switch[1].transform).gameObject.SetActive(true);
        }

        value = GlobalValueManager.GetValue<int>("CONFIGURE_VISIBLE_CONTROL_ENABLE", 1);
        if (value == 1)
        {
            OtherTool.GetChildWithName("Slider",m_Switch[2].transform).gameObject.GetComponent<UISlider>().value = 0.75f;
            OtherTool.GetChildWithName("OnLabel", m_Switch[2].transform).gameObject.SetActive(true);
            OtherTool.GetChildWithName("OffLabel", m_Switch[2].transform).gameObject.SetActive(false);
        }
        else 
        {
            OtherTool.GetChildWithName("Slider", m_Switch[2].transform).gameObject.GetComponent<UISlider>().value = 0.25f;
            OtherTool.GetChildWithName("OnLabel", m_Switch[2].transform).gameObject.SetActive(false);
            OtherTool.GetChildWithName("OffLabel", m_Switch[2].transform).gameObject.SetActive(true);
        }


        int quality=  GlobalValueManager.GetGlobalQuality();
        // A stored quality outside low, mid and high matches no case, and all three toggles keep
        // their current state.
        switch ((GlobalConst.EQuality)(quality))
        {
            case GlobalConst.EQuality.low:
                m_QualitySwitch[0].value = true;
                m_QualitySwitch[1].value = false;
                m_QualitySwitch[2].value = false;
                break;
            case GlobalConst.EQuality.mid:
                m_QualitySwitch[0].value = false;
                m_QualitySwitch[1].value = true;
                m_QualitySwitch[2].value = false;
                break;
            case GlobalConst.EQuality.high:
                m_QualitySwitch[0].value = false;
                m_QualitySwitch[1].value = false;
                m_QualitySwitch[2].value = true;
                break;
        }
    }
    public void Logout()
    {
        // Logout resets the user data, clears the switch-user init flag and clears
        // NetGameFlow.m_InitGame before raising the change-user event with argument 2.
        DataUserManager.Singleton().ResetData();
        DataUserManager.Singleton().GetUserInstance().SetIsInitInSwitchUser(false);
        ///清理login缓存数据
        NetGameFlow.Singleton().m_InitGame = false;
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CHANGE_USER, 2);
    }
    public void OpenURL()
    {
        // Hands the BBSURL string from the app master config to Application.OpenURL.
        Application.OpenURL(DataConfigAppMaster.Singleton().m_Info.BBSURL);
    }
}
