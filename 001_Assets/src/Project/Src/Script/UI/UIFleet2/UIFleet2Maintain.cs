/// <summary>
/// Shows the fleet maintenance panel: the localized labels, the maintenance time from
/// FleetMyData.maintaining_time (split by TimeUtils.GetTimeSince2009 into year, month, day, hour
/// and minute) and the cost followed by a localized suffix. The maintain button sends ReqMaintain.
/// While the panel is enabled, EVENT_FLEET_DATA_UPDATE redraws it and EVENT_FLEET_FREE closes it.
/// </summary>
public class UIFleet2Maintain : UIBase
{
    public UILabel m_title;
    public UILabel m_txt1;
    public UILabel m_txt2;
    public UILabel m_txt3;
    public UILabel m_txtTime;
    public UILabel m_txtCost;
    public UIButton m_btnMaintain;

    private void Start()
    {
        m_title.text = Localization.Get("FLEET_MAINTAIN_1");
        m_txt1.text = Localization.Get("FLEET_MAINTAIN_2");
        m_txt2.text = Localization.Get("FLEET_MAINTAIN_3");
        m_txt3.text = Localization.Get("FLEET_MAINTAIN_4");
        m_btnMaintain.GetComponentInChildren<UILabel>().text = Localization.Get("FLEET_MAINTAIN_5");
        ShowInfo();
    }

    private void OnEnable()
    {
        RegistEvent(GameEvent.EventFleet.EVENT_FLEET_DATA_UPDATE, OnUpdateFleet);
        RegistEvent(GameEvent.EventFleet.EVENT_FLEET_FREE, OnFreeFleet);
    }

    private void OnDisable()
    {
        UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_DATA_UPDATE, OnUpdateFleet);
        UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_FREE, OnFreeFleet);
    }

    private void ShowInfo() {
        uint year, month, day, hour, minute;
        TimeUtils.GetTimeSince2009(FleetMyData.Instance().maintaining_time, out year, out month, out day, out hour, out minute);
        // The date is built with fixed Chinese unit characters for year, month, day, hour and
        // minute between the numbers.
        m_txtTime.text = year + "年" +month + "月" +day + "日"+ hour +"时"+ minute+"分"; 
        m_txtCost.text = FleetMyData.Instance().maintainCost + Localization.Get("FLEET_UPGRADE_8");
    }

    public void OnClickExit()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);
    }

    public void OnClickMaintain()
    {
        LogManager.Log("click -> OnClickMaintain");
        // Only sends the request; the display refreshes through OnUpdateFleet when
        // EVENT_FLEET_DATA_UPDATE arrives.
        FleetDataManager.Instance.ReqMaintain(true);
    }

    //event call back
    private object OnUpdateFleet(object pSender)
    {
        ShowInfo();
        return null;
    }

    private object OnFreeFleet(object pSender)
    {
        // Closes itself by object name, as the exit button does.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);
        return null;
    }
}
