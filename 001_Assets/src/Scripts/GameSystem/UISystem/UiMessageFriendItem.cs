/*
 * Shows a friend-gift row in the message list, adding the sender's name and portrait to the base
 * fields. While enabled, it listens for the portrait-loaded event, so a portrait that arrives
 * later replaces the first one. A click sends a read-mail request for the message id.
 */
using UnityEngine;
using static GameEvent;
using static zenvodor.protocol.ss2c;
using zenvodor.app.mail;



public class UIMessageFriendItem : UIMessageItemBase
{
    public UILabel m_FriendNameLabel;

    public UITexture m_playerIcon;

    void Start()
    {
		m_ItemType =    EMsgItemType.FRIEND;
    }

    void OnEnable()
    {
        // Registration here is paired with the removal in OnDisable, so a disabled row receives no
        // portrait events.
        Facade.Singleton().RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }

    void OnDisable()
    {
        Facade.Singleton().UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }


    public override void InitInfo(int idx, UIMessageItemBase.ContentInfo info)
    {
        base.InitInfo(idx, info);
        
    }
    protected override void ShowInfo()
    {
        base.ShowInfo();

        m_FriendNameLabel.text = m_ContentInfo.frient_name;

        SetPortraitWithPic();

    }

    void SetPortraitWithPic()
    {
        m_playerIcon.mainTextureUnconvertedMaterial = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(m_ContentInfo.friend_avatar_idx);
    }
    private object OnHandleLoadedPortrait(object vArg)
    {
        Texture2D tPortraitTexture2D = GetPortraitFile.Singleton().GetWithId(m_ContentInfo.friend_avatar_idx);
        LogManager.Log("OnHandleLoadedPortrait:" + tPortraitTexture2D);
        // vArg is not read: every row looks up its own avatar id on each event, and it keeps its
        // current texture when the lookup returns null.
        if (tPortraitTexture2D != null)
        {
            m_playerIcon.mainTextureUnconvertedMaterial = tPortraitTexture2D;
        }

        return null;
    }
    

    public void OnRecvClick()
    {
        HandleClick();
    }
    public override void HandleClick()
    {
        EmailDataManager.Singleton().SendReadMailMsg(m_ContentInfo.id);
    }

}
