/*
 * Displays one fleet member row. ShowInfo stores the member data, sets the portrait, name and
 * points, and picks which action button to show; the click handlers then act on that stored data.
 * Points show the member's value only when isSame is set, otherwise 0. While the row is enabled it
 * listens for the portrait-loaded event and swaps in the texture for the stored avatar id once one
 * is available.
 */
using UnityEngine;
using zenvodor.app.team;
using static zenvodor.protocol.ss2c;

public class UIFleetMemberItem : Controller
{
    public UISprite m_leader;
    public UITexture m_playerTexture;
    public UILabel m_txt_name;
    public UILabel m_txt_point;

    public UIButton m_btn_kick;//剔除
    public UIButton m_btn_out;//退出

    bool m_isLeader = false;
    public bool isSame = false;//积分是否有效

    CarTeamMemberData m_memberInfo;

    void Start()
    { 
                   
    }


    void OnEnable()
    {
        RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }

    public void ShowInfo(CarTeamMemberData data)
    {
        m_memberInfo = data;
        if (m_memberInfo != null)
        {
            SetPortraitWithPic();
            m_leader.gameObject.SetActive(m_isLeader);
            m_txt_name.text = m_memberInfo.name;
            m_txt_point.text = isSame ? m_memberInfo.integer.ToString() : "0";

            // True for any member other than the local user, so other members' rows show the kick
            // button and the user's own row shows the quit button.
            bool is_elder = m_memberInfo.char_idx != DataUserManager.Singleton().GetUserInfo().ID;
            m_btn_kick.gameObject.SetActive(is_elder);
            m_btn_out.gameObject.SetActive(!is_elder);
        }
    }

    public void OnClickItem()
    {
        ShowUIInfo uiInfo = new ShowUIInfo();
        uiInfo.UIName = "UIPlayerDetailInfo";
        uiInfo.pSender = m_memberInfo.char_idx;

        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, uiInfo);
    }

    public void OnClickKick()
    {
        // The kick request identifies the member by its pos field, not by char_idx.
        CarTeamDataManager.Instance.ReqKickMember(m_memberInfo.pos);
    }

    public void OnClickQuitTeam()
    {
        CarTeamDataManager.Instance.ReqQuitFleet();
    }

    private void SetPortraitWithPic()
    {
        m_playerTexture.mainTextureUnconvertedMaterial = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(m_memberInfo.avatar_idx);
    }

    private object OnHandleLoadedPortrait(object vArg)
    {
        // Rows that have not been filled yet ignore the event.
        if (null == m_memberInfo)
        {
            return null;
        }
        Texture2D headPic = GetPortraitFile.Singleton().GetWithId(m_memberInfo.avatar_idx);
        LogManager.Log("OnHandleLoadedPortrait:" + headPic);
        if (headPic != null)
        {
            m_playerTexture.mainTextureUnconvertedMaterial = headPic;
        }
        return null;
    }
}
