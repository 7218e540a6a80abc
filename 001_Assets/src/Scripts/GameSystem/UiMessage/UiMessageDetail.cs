/*
 * Shows the detail panel for an email or friend message. ShowUI takes a ContentInfo and fills
 * title, button text and content, with the friend name and amount substituted. It looks the mail
 * up in EmailDataManager's dictionary to set the cancel button and close label, and it shows up to
 * four reward slots. Each button handler hides the panel first and then acts only if the mail is
 * still in the dictionary: cancel deletes it, close deletes it when the mail config allows, and
 * receive takes rewards, accepts a friend request or deletes. Receive may also raise a tip whose
 * OK button opens a race screen through OnClickInfo.
 */
using UnityEngine;
using System;
using static GameEvent;
using static zenvodor.protocol.ss2c;
using zenvodor.app.mail;

public class UiMessageDetail : UIBase
{
    public UILabel m_TitleText;
    public UILabel m_ContentText;
    public UILabel m_RecvButtonText;
    public GameObject m_ItemObj;
    public GameObject m_CancelButton;

    /// <summary>
    /// This is the id the click handlers use to look the mail up again in the dictionary.
    /// </summary>
    private ulong m_message_idx;
    private UIMessageItemBase.ContentInfo m_content_info;

    void Start()
    {

    }
    void OnEnable()
    {
    }

    void OnDisable()
    {

    }

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);

        // pSender must be a ContentInfo; any other type makes the as-cast give null, and the next
        // line then throws NullReferenceException.
        m_content_info = pSender as UIMessageItemBase.ContentInfo;
        m_message_idx = m_content_info.id;

        m_TitleText.text = m_content_info.Title;
        m_RecvButtonText.text = m_content_info.Button;

        //发送人名称
        RepMailListElem tMailListElem = null;
        // Placeholders are swapped for NGUI colour-tagged values. Content "|name| gave |num|" with
        // name A and amount 50 becomes "  [FFFF00]A[-] gave [FFFF00]50[-]" once the two leading
        // spaces are added.
        string ss = m_content_info.Content.Replace("|name|", "[FFFF00]" + m_content_info.frient_name + "[-]");
        m_ContentText.text = "  " + ss.Replace("|num|", "[FFFF00]" + m_content_info.frined_gold + "[-]");
        // The lookup result is not checked. A missing mail leaves tMailListElem null, and every
        // condition below tests for null first, so the cancel button ends up hidden.
        EmailDataManager.Singleton().m_DicAllMail.TryGetValue(m_message_idx, out tMailListElem);
        // A friend request from someone already in the friends list gets a relabelled button and
        // no cancel. A request from someone not yet a friend keeps cancel, so the mail can be
        // deleted through OnCancelClick.
        if (tMailListElem != null && FriendsDataManager.Instance.GetFriendInfo(tMailListElem.sender) != null && tMailListElem.message_type == ((uint)EMailContentType.FRIEND_ASK_ACCEPT))
        {
            m_RecvButtonText.text = "关闭";
            m_CancelButton.SetActive(false);
        }
        else if (tMailListElem != null && tMailListElem.message_type == ((uint)EMailContentType.FRIEND_ASK_ACCEPT))
        {
            m_CancelButton.SetActive(true);
        }
        else
        {
            m_CancelButton.SetActive(false);
        }
        // For this mail type the reward list is emptied, so all four slots below are hidden. Clear
        // acts on the ContentInfo object that was passed in.
        if (tMailListElem != null && tMailListElem.message_type == ((uint)(EMailContentType.DAILY_REWARD_RACE_MODE_CLEAR_NOTICE)))
        {
            m_content_info.m_ListItem.Clear();
        }
        //显示奖励信息

        for (int i = 0; i < 4; i++)
        {

            // Slots are found by the child names SpriteFrame1 to SpriteFrame4 under m_ItemObj, so
            // items past the fourth are not shown.
            Transform tChild = OtherTool.GetChildWithName("SpriteFrame" + (i + 1).ToString(), m_ItemObj.transform);
            if (i < m_content_info.m_ListItem.Count)
            {
                zenvodor.app.game_notice.EAwardType mType = m_content_info.m_ListItem[i].mType;//类型
                uint tItemId = m_content_info.m_ListItem[i].mItemType;//物品类型

                UITexture m_ListItemTexture = OtherTool.GetChildWithName("ItemTexture", tChild).gameObject.
                    GetComponent<UITexture>();
                // Award types without a case leave the slot's texture unchanged. CHAR_MOD and
                // CAR_MOD use the attribute icon loader, keyed by the number as text.
                switch (mType)
                {
                    case zenvodor.app.game_notice.EAwardType.ITEM:
                        ItemConfigInfo tItemInfo = DataConfigItem.Singleton().getItemConfigInfo(tItemId);
                        m_ListItemTexture.mainTexture = ResourcesManager.Singleton().LoadIconItemTexture(tItemInfo.Icon);
                        break;
                    case zenvodor.app.game_notice.EAwardType.ATTR:
                        {
                            uint tItemType = m_content_info.m_ListItem[i].mItemType;
                            m_ListItemTexture.mainTexture = ResourcesManager.Singleton().LoadIconAttrTexture(tItemType.ToString());
                        }
                        break;
                    case zenvodor.app.game_notice.EAwardType.CHAR_MOD:
                        {
                            uint tItemType = m_content_info.m_ListItem[i].mItemType;
                            m_ListItemTexture.mainTexture = ResourcesManager.Singleton().LoadIconAttrTexture(tItemType.ToString());
                        }
                        break;
                    case zenvodor.app.game_notice.EAwardType.CAR_MOD:

                        {
                            uint tItemType = m_content_info.m_ListItem[i].mItemType;
                            m_ListItemTexture.mainTexture = ResourcesManager.Singleton().LoadIconAttrTexture(tItemType.ToString());

                        }
                        break;
                }

                m_ListItemTexture.MakePixelPerfect();
                // The scale is applied after MakePixelPerfect, so the native size is enlarged by
                // 20 percent.
                m_ListItemTexture.transform.localScale = Vector3.one * 1.2f;


                UILabel m_ListItemFrame = OtherTool.GetChildWithName("Label", tChild).gameObject.
             GetComponent<UILabel>();

                m_ListItemFrame.text = "+" + m_content_info.m_ListItem[i].mItemCount;
            }
            else
            {
                tChild.gameObject.SetActive(false);
            }

        }
    }

    public void OnCancelClick()
    {
        // The panel is hidden first. The delete request is sent only if the mail is still in the
        // dictionary.
        base.SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UiMessageDetail");

        RepMailListElem tMailListElem = null;
        if (EmailDataManager.Singleton().m_DicAllMail.TryGetValue(m_message_idx, out tMailListElem))
        {
            ulong[] tMessageId = new ulong[1] { m_message_idx };
            EmailDataManager.Singleton().SendDeleteMailMsg(tMessageId);
        }
    }
    public void OnClickClose()
    {
        base.SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UiMessageDetail");
        RepMailListElem tMailListElem = null;
        if (EmailDataManager.Singleton().m_DicAllMail.TryGetValue(m_message_idx, out tMailListElem))
        {
            // A mail whose config AutoDelete is 0 is deleted on close; any other value sends no
            // delete here.
            if (DataConfigEmail.Singleton().GetInfo(tMailListElem.message_type).AutoDelete == 0)
            {
                ulong[] tMessageId = new ulong[1] { m_message_idx };
                EmailDataManager.Singleton().SendDeleteMailMsg(tMessageId);
            }
        }
    }
    public void OnRecvClick()
    {
        base.SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UiMessageDetail");
        RepMailListElem tMailListElem = null;
        if (EmailDataManager.Singleton().m_DicAllMail.TryGetValue(m_message_idx, out tMailListElem))
        {
            EamilConfigInfo tConfigMail = DataConfigEmail.Singleton().GetInfo(tMailListElem.message_type);
            // A Content_1 that is non-empty and not "0" raises a tip. The mail id travels as the
            // tip's payload and comes back to OnClickInfo as an object. The tip does not stop the
            // take or delete steps below.
            if (tConfigMail.Content_1.Length > 0 && tConfigMail.Content_1 != "0")
            {
                Facade.Singleton().SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo("提示",
                                            tConfigMail.Content_1, new string[] { tConfigMail.Button_1 },
                                            null, OnClickInfo, m_message_idx));
            }


            // A mail carrying char mods or items is taken with SendTakeMailMsg instead of deleted.
            // A sound then plays for each char_mod_type entry whose value is 3 or 4.
            if (tMailListElem.count_char_mod > 0 || tMailListElem.item_type_count > 0)
            {
                EmailDataManager.Singleton().SendTakeMailMsg(m_message_idx, 1);

                //处理音效
                for (int i = 0; i < tMailListElem.char_mod_type.Length; i++)
                {
                    switch (tMailListElem.char_mod_type[i])
                    {
                        case 3:
                            SoundManager.Singleton().m_SoundEffect.Play("Buy_Diamond");
                            break;
                        case 4:
                            SoundManager.Singleton().m_SoundEffect.Play("Buy_Coin");
                            break;
                        default:
                            break;
                    }
                }
                //处理好友请求
            }
            else if (tMailListElem.message_type == ((uint)EMailContentType.FRIEND_ASK_ACCEPT)
                && FriendsDataManager.Instance.GetFriendInfo(tMailListElem.sender) == null)
            {
                // This branch is reached only for a friend request from someone not yet a friend.
                // A friend count equal to Friend_Limit already trips the >= check: the tip is
                // shown and the method returns without deleting the mail.
                if (FriendsDataManager.Instance.GetFriendsCount() >= DataConfigGame.Friend_Limit)
                {
                    base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo("提示", "好友已达" + DataConfigGame.Friend_Limit + "个人上限啦", new string[] { "确定" }, null, null));
                    return;
                }

                // Below the limit, the request mail is deleted and ReqCarePlayer is sent for the
                // sender.
                ulong[] tMessageId = new ulong[1] { m_message_idx };
                EmailDataManager.Singleton().SendDeleteMailMsg(tMessageId);
                FriendsNetManager.Instance.ReqCarePlayer(tMailListElem.sender);
            }
            else
            {
                // Every other mail without rewards is deleted on receive.
                ulong[] tMessageId = new ulong[1] { m_message_idx };
                EmailDataManager.Singleton().SendDeleteMailMsg(tMessageId);
            }
        }
    }

    private void OnClickInfo(int idx, object vObj)
    {
        // Only the tip's OK button acts; any other button index returns at once.
        if (idx != (int)ETipButtonIndex.BUTTON_OK)
        {
            return;
        }
        // The unboxing needs a boxed ulong, which holds when the payload is OnRecvClick's
        // m_message_idx.
        ulong tMailId = (ulong)vObj;
        RepMailListElem tMailListElem = null;
        if (EmailDataManager.Singleton().m_DicAllMail.TryGetValue(tMailId, out tMailListElem))
        {
            // This switch reads Main_content.message_type, not the top-level message_type used
            // elsewhere in this class. Types without a case open nothing.
            switch ((EMailContentType)tMailListElem.Main_content.message_type)
            {
                case EMailContentType.CAREER_MODE_START_EXPIRE:
                    base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UICareerRacingInterface");
                    break;
                case EMailContentType.BUSINESSMAN_MODE_START_EXPIRE:
                    base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIOwnersRacingInterface");
                    break;
                case EMailContentType.REWARD_MODE_END_EXPIRE:
                    base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIRewardRacingStartInterface");
                    break;
                case EMailContentType.CLASSIC_MODE_CLEAR_4TH:
                    base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIClassicRacingStartInterface");
                    break;
                case EMailContentType.TEAM_MODE_RANKING_ARRIVE:
                    base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIRelayRaceInterface");
                    break;
                case EMailContentType.DAILY_REWARD_RACE_MODE_CLEAR_NOTICE:
                    base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIDailyRewardRacingInterface");
                    break;
                default:
                    break;
            }
        }
    }
}
