/*
 * Shows one team row: leader, team name, morale value and member count from a RepCarTeamListElem.
 * On click it passes itself to m_callback, so the owner can read m_info and m_type.
 */
using zenvodor.app.team;
using static zenvodor.protocol.ss2c;
using UnityEngine;

public class UIFleetItem : Controller
{
    public UILabel m_txt_leaderName;

    public UILabel m_txt_teamName;

    public UILabel m_txt_morale;

    public UILabel m_txtPeople;

    public UISprite m_bg;

    public UISprite m_bg2;

    public UISprite m_isSelect;

    public RepCarTeamListElem m_info;
    /// <summary>
    /// Set by the owner; receives this item on click, and is skipped when null.
    /// </summary>
    public RegistFunction m_callback;

    /// <summary>
    /// Set by the owner before ShowInfo; friend teams show the "none" text instead of a morale
    /// value.
    /// </summary>
    public CarTeamsType m_type;

    void Start()
    {
        m_isSelect.gameObject.SetActive(false);
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    public void ShowInfo(RepCarTeamListElem data)
    {
        m_info = data;
        // Null data clears nothing, so the labels keep whatever they showed before.
        if (m_info != null)
        {
            m_txt_leaderName.text = m_info.master_name;
            m_txt_teamName.text = m_info.team_name;
            // morale_index indexes CarTeam_Worth, the same table the world-team creation toggles
            // use.
            m_txt_morale.text = m_type == CarTeamsType.FRIEND_TEAM ? "无" : AwardTool.ChangeValue(DataConfigGame.CarTeam_Worth[m_info.morale_index], 0);
            // Capacity is shown as a fixed 100, e.g. "37/100".
            m_txtPeople.text = m_info.member_count + "/" + 100;
        }
    }

    public void OnClickItem()
    {
        if (m_callback != null)
        {
            m_callback(this);
        }
    }

    void SetPortraitWithPic()
    {
    }

    object OnHandleLoadedPortrait(object vArg)
    {
        if (m_info == null)
        {
            return null;
        }

        // Portrait is looked up by the leader's master_char_idx.
        Texture2D portrait = GetPortraitFile.Singleton().GetWithId(m_info.master_char_idx);
        LogManager.Log("OnHandleLoadedPortrait:" + portrait);
        if (portrait != null)
        {
        }
        return null;
    }
}
