/*
 * Displays one row of the fleet level ranking: rank, fleet name, leader, level and funds. A null
 * entry makes the row invisible by setting its UIPanel alpha to 0 and clearing the text. The row
 * is highlighted when the player is in a fleet with the same fleet id, and clicking it opens
 * UIPlayerDetailInfo for the row's leader.
 */
using UnityEngine;

public class UIFleet2LvRankItem : Controller 
{
    public UISprite m_bg;
    public UISprite m_bg2;
    public UILabel m_txtRank;
    public UILabel m_txtFleetName;
    public UILabel m_txtLeader;
    public UILabel m_txtLv;
    public UILabel m_txtFunds;
    public UISprite m_lightShow;

    private FleetLvInfo m_info;


	// Use this for initialization
	void Start () 
	{

	}

    void OnEnable()
    {

    }
    void OnDisable()
    {

    }

    public void ShowInfo(FleetLvInfo elem)
    {
        m_info = elem;
        if (m_info != null)
        {
            // Needs a UIPanel on this same object; alpha rather than deactivation hides padding
            // rows.
            gameObject.GetComponent<UIPanel>().alpha = 1.0f;
            m_txtRank.text = m_info.rank.ToString();
            m_txtFleetName.text = m_info.name;
            m_txtLeader.text = m_info.leader_name;

            m_txtLv.text = m_info.lv.ToString();
            m_txtFunds.text = m_info.funds.ToString();
            // HasCarTeam is checked first, so the player's own fleet id only counts while the
            // player is in a fleet.
            bool isMaster = FleetDataManager.Instance.HasCarTeam && m_info.fleet_id == FleetMyData.Instance().fleet_id;
            m_lightShow.gameObject.SetActive(isMaster);
        }
        else
        {
            gameObject.GetComponent<UIPanel>().alpha = 0f;
            m_txtRank.text =string.Empty;
            m_txtFleetName.text = string.Empty;
            m_txtLeader.text = string.Empty;
            m_txtLv.text = string.Empty;
            m_txtFunds.text = string.Empty;
            m_lightShow.gameObject.SetActive(false);
        }
	}
    
    public void OnClickItem()
    {
        // Blank padding rows ignore clicks.
        if(m_info == null)
            return;
        ShowUIInfo uiInfo = new ShowUIInfo();
        uiInfo.UIName = "UIPlayerDetailInfo";
        uiInfo.pSender = m_info.leader_id;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, uiInfo);
    }
}
