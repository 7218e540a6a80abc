/*
 * One row in the friend ranking list. show() stores the FriendInfo and fills in the portrait,
 * name, worth, coloured rank, cup count and the state of the send button. A name or portrait that
 * arrives later through events refreshes the row. The send button asks the friends manager to give
 * power to that player, and a row click opens that player's details.
 */
using UnityEngine;

public class UIFriendPotRankItem : Controller 
{
    public UITexture RoleTexture;
    public UILabel PotLabel;
    public UILabel RoleNameLabel;
    public UILabel GoldLabel;
    public UILabel RankLabel;
    public UISprite m_bg;
    public UIButton m_btnSend;
    public UISprite m_sendSpr;
    public UISprite m_sendFinishSpr;
    public UISprite m_noSendSpr;

    private FriendInfo m_info;

	void Start () 
    {
	
	}

    void Awake()
    {
    }

    void Update()
    {
        
    }

    void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL, OnHandleReceiveNameFromPortal);
        RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL, OnHandleReceiveNameFromPortal);
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }

    public void show(FriendInfo info)
    {
        m_info = info;
        SetPortraitWithPic();
        RoleNameLabel.text = DataConfigPlayer.Singleton().GetPlayerName(m_info.char_idx);
        GoldLabel.text = "身价 " + AwardTool.ChangeValue(m_info.worth, 0);
        // Ranks 1 to 3 are tinted with the NGUI colour tag [ffc341] and all others with white.
        if(m_info.ranking >=1 && m_info.ranking <= 3)
        {
            RankLabel.text = "[ffc341]" + m_info.ranking;
        }
        else
        {
            RankLabel.text = "[ffffff]"+ m_info.ranking.ToString();
        }

        DataUserInfo user = DataUserManager.Singleton().GetUserInfo();
        // For the player's own row the cup count comes from the local user data, and SetSendButton
        // hides the send button.
        bool isSelf = (m_info.char_idx == user.ID);
        PotLabel.text = isSelf ? user.cup.ToString() : m_info.cup.ToString();
        SetSendButton();
    }

    //生成时给个好友赠送体力的推送
    public void OnClickSendButton()
    {
        LogManager.Log("点击赠送体力按钮");
        FriendsDataManager.Instance.ReqGivePowerToPlayer(m_info.char_idx, true);
        // The button is redrawn at once from m_info's flags; whether those have changed yet
        // depends on ReqGivePowerToPlayer.
        SetSendButton();
    }

    //设置赠送按钮
    private void SetSendButton()
    { 
        DataUserInfo user = DataUserManager.Singleton().GetUserInfo();
        bool isSelf = (m_info.char_idx == user.ID);
        m_btnSend.gameObject.SetActive(!isSelf);
        // When the friend's receiving is full, only the cannot-send sprite shows; otherwise
        // be_present picks between the send and sent sprites.
        if(m_info.be_present_isFull)
        {
            m_noSendSpr.gameObject.SetActive(true);
            m_sendSpr.gameObject.SetActive(false);
            m_sendFinishSpr.gameObject.SetActive(false);
        }
        else
        {
            m_noSendSpr.gameObject.SetActive(false);
            m_sendSpr.gameObject.SetActive(!m_info.be_present);
            m_sendFinishSpr.gameObject.SetActive(m_info.be_present);
        }
        
    }

    public void OnClickItem()
    {
        ShowUIInfo showUIinfo = new ShowUIInfo();
        showUIinfo.UIName = "UIPlayerDetailInfo";
        showUIinfo.pSender = m_info.char_idx;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIinfo);
    }

    private object OnHandleReceiveNameFromPortal(object arg)
    {
        RoleNameLabel.text = DataConfigPlayer.Singleton().GetPlayerName(m_info.char_idx);
        return null;
    }

    public void SetPortraitWithPic()
    {
        // This returns whatever portrait is available now; a portrait that loads later is applied
        // by OnHandleLoadedPortrait.
        RoleTexture.mainTextureUnconvertedMaterial = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(m_info.char_idx);
    }

    private object OnHandleLoadedPortrait(object vArg)
    {
        // The event can come before show() has set m_info.
        if (m_info == null)
            return null;
        // The event does not say whose portrait loaded, so each row fetches its own and assigns it
        // only when it exists.
        Texture2D aTex = GetPortraitFile.Singleton().GetWithId(m_info.char_idx);
        LogManager.Log("OnHandleLoadedPortrait:" + aTex);
        if (aTex != null)
        {
            RoleTexture.mainTextureUnconvertedMaterial = aTex;
        }
        return null;
    }


}
