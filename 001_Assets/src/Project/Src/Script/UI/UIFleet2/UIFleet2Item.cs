/// <summary>
/// Displays one row of a fleet list. ShowInfo binds a FleetInfo to the leader, name, morale
/// (formatted by AwardTool.ChangeValue) and member labels, and shows the applied text if the fleet
/// id is in FleetDataManager.Instance.tmpApplyDic; null blanks every label. While enabled, the row
/// sets the applied text when EVENT_FLEET_ADD_APPLY_LIST carries its own fleet. Clicking passes the
/// row itself to m_callback.
/// </summary>
public class UIFleet2Item : Controller
{
    public UILabel m_txt_leaderName;
    public UILabel m_txt_teamName;
    public UILabel m_txt_morale;
    public UILabel m_txtPeople;
    public UILabel m_txtApply;
    public UISprite m_bg;
    public UISprite m_bg2;

    public UISprite m_isSelect;

    public FleetInfo m_info;
    public RegistFunction m_callback;

    private void Start()
    {
        // The selection sprite starts hidden; nothing in this class shows it again.
        m_isSelect.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        RegistEvent(GameEvent.EventFleet.EVENT_FLEET_ADD_APPLY_LIST, OnAddApplyList);
    }

    private void OnDisable()
    {
        UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_ADD_APPLY_LIST, OnAddApplyList);
    }

    public void ShowInfo(FleetInfo data)
    {
        m_info = data;
        if (m_info != null)
        {
            m_txt_leaderName.text = m_info.leader_name;
            m_txt_teamName.text = m_info.name;
            m_txt_morale.text = AwardTool.ChangeValue(m_info.morale);
            // Shown as current/max, e.g. 12/30.
            m_txtPeople.text = m_info.member_count + "/" + m_info.maxPerson;

            bool haveApplyed = FleetDataManager.Instance.tmpApplyDic.ContainsKey(m_info.fleet_id);

            m_txtApply.text = haveApplyed ? Localization.Get("CAR_TEAM_64") : string.Empty;
        }
        else
        {
            m_txt_leaderName.text = string.Empty;
            m_txt_teamName.text = string.Empty;
            m_txt_morale.text = string.Empty;
            m_txtPeople.text = string.Empty;
            m_txtApply.text = string.Empty;
        }
    }

    private object OnAddApplyList(object pSender)
    {
        FleetInfo fleetInfo = pSender as FleetInfo;
        if(fleetInfo != null && fleetInfo.fleet_id == m_info.fleet_id)
        {
            m_txtApply.text = Localization.Get("CAR_TEAM_64");
        }
        return null;
    }

    public void OnClickItem()
    {
        // The owner receives this row and can read its m_info.
        if (m_callback != null)
            m_callback(this);
    }
}
