/*
 * Fills one row of the fleet points ranking from a FleetPointInfo and, on click, asks the UI
 * system to open the leader's detail screen. A null entry blanks the row by setting its panel
 * alpha to 0 and clearing every label, so a page can keep a fixed number of rows on a partly
 * filled last page. The highlight marks the player's own fleet.
 */
using UnityEngine;

public class UIFleet2PointRankItem : Controller
{
    public UISprite m_bg;
    public UISprite m_bg2;
    public UILabel m_txtRank;
    public UILabel m_txtFleetName;
    public UILabel m_txtLeader;
    public UILabel m_txtLv;
    public UILabel m_txtFunds;
    public UISprite m_lightShow;

    private FleetPointInfo m_info = null;

    void Start()
    {
        
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    public void ShowInfo(FleetPointInfo elem)
    {
        m_info = elem;
        if (m_info != null)
        {
            // Needs a UIPanel on the same object. Alpha 1 undoes the blanking left by an earlier
            // null entry.
            this.gameObject.GetComponent<UIPanel>().alpha = 1;
            m_txtRank.text = m_info.rank.ToString();
            m_txtFleetName.text = m_info.name;
            m_txtLeader.text = m_info.leader_name;
            m_txtLv.text = m_info.show_integer.ToString();
            // Shows members over capacity, for example 12 members of 30 reads "12/30".
            m_txtFunds.text = m_info.member_count + "/" + m_info.maxPerson;
            // 设置明亮状态
            bool isLightState = FleetDataManager.Instance.HasCarTeam && (m_info.fleet_id == FleetMyData.Instance().fleet_id);
            // The highlight needs both that the player is in a fleet and that this row's fleet_id
            // equals the player's fleet_id.
            m_lightShow.gameObject.SetActive(isLightState);

        }
        else
        {
            this.gameObject.GetComponent<UIPanel>().alpha = 0;
            m_txtRank.text = string.Empty;
            m_txtFleetName.text = string.Empty;
            m_txtLeader.text = string.Empty;
            m_txtLv.text = string.Empty;
            m_txtFunds.text = string.Empty;
            // 设置明亮状态
            m_lightShow.gameObject.SetActive(false);
        }
    }

    // 点击查看详情
    public void OnClickItem()
    {
        // Blank rows ignore clicks.
        if (m_info == null) return;

        ShowUIInfo tInfo = new ShowUIInfo();
        tInfo.UIName = "UIPlayerDetailInfo";
        // The leader's id is the payload handed to UIPlayerDetailInfo.
        tInfo.pSender = m_info.leader_id;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, tInfo);
    }

}
