/*
 * Fills one row of the fleet ranking with rank, fleet name, leader name, score and member count,
 * and highlights the row when it is the player's own fleet. A null entry blanks the row by zeroing
 * its panel alpha and clearing every label, so a page can keep a fixed set of rows when the list
 * is short. Clicking a filled row asks the UI system to open the player detail view for the
 * fleet's master.
 */
using UnityEngine;

public class UIFleetRankItem : Controller {

    public UISprite m_bg;
    public UISprite m_bg2;
    public UILabel m_txtRank;
    public UILabel m_txtFleetName;
    public UILabel m_txtLeader;
    public UILabel m_txtPoint;
    public UILabel m_txtMember;

    public UISprite m_lightShow;

    FleetRankInfo m_info;

    void Start()
    { 
    }
    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    public void ShowInfo(FleetRankInfo elem)
    {
        m_info = elem;
        if (m_info != null)
        {
            gameObject.GetComponent<UIPanel>().alpha = 1f;
            m_txtRank.text = m_info.ranking.ToString();
            m_txtFleetName.text = m_info.fleet_name;
            m_txtLeader.text = m_info.master_name;
            m_txtPoint.text = m_info.score.ToString();
            // Capacity is written as a fixed 100; for example, 37 members shows "37/100".
            m_txtMember.text = m_info.member_count + "/" + 100;

            // The highlight needs both a current fleet membership and a matching fleet id.
            bool isMy =CarTeamDataManager.Instance.HasCarTeam()&& (m_info.fleet_id == FleetMyData.Instance().fleet_id);
            m_lightShow.gameObject.SetActive(isMy);
        }
        else
        {
            gameObject.GetComponent<UIPanel>().alpha = 0f;
            m_txtRank.text = string.Empty;
            m_txtFleetName.text = string.Empty;
            m_txtLeader.text = string.Empty;
            m_txtPoint.text = string.Empty;
            m_txtMember.text = string.Empty;
            m_lightShow.gameObject.SetActive(false);
        }
    }


    public void OnClickItem()
    {
        if (m_info == null)
        {
            return;
        }
        ShowUIInfo uiInfo = new ShowUIInfo();
        uiInfo.UIName = "UIPlayerDetailInfo";
        uiInfo.pSender = m_info.master_char_idx;

        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, uiInfo);
    }

    private void SetPortraitWithPic()
    {
        if (m_info == null)
        {
            return;
        }
    }

    private object OnHandleLoadedPortrait(object vArg)
    {
        if (m_info != null)
        {
            Texture2D headPic = GetPortraitFile.Singleton().GetWithId(m_info.master_char_idx);
            if (headPic != null)
            {
            } 
        }
        return null;
    }

}
