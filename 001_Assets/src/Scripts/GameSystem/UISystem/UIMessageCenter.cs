/*
 * Runs the message-centre screen, with tabs for notices, system mail and friend requests. The grid
 * is rebuilt from NoticeDataManager or EmailDataManager on a tab click, on ShowUI, and on mail or
 * notice events. A click on a row's button is handed to that row. Button and web-event handlers
 * are bound in OnEnable and removed in OnDisable, so they act only while the screen is enabled.
 * Row texts merge config entries with server data through GetNoticeContent or GetMailContent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameEvent;
using static zenvodor.protocol.ss2c;
using zenvodor.app.mail;
using zenvodor.app.game_notice;

/// <summary>
/// 消息中心: 公告, 系统邮件, 好友请求三个标签页; 点击一项的按钮 (RecvButton) 查看它
/// </summary>
public class UIMessageCenter : UIBase
{
    public UIGrid m_Grid;
    public GameObject m_NoticeItemPrefab;
    public GameObject m_EmailItemPrefab;
    public GameObject m_FriendItemPrefab;

    /// <summary>
    /// Remembers the last tab, so showing or refreshing the screen lists the same one; notices come
    /// first.
    /// </summary>
    private UIMessageItemBase.EMsgItemType m_CurType = UIMessageItemBase.EMsgItemType.NOTICE;
    /// <summary>
    /// Holds the rows this screen created; ShowList destroys all of them before building new ones.
    /// </summary>
    private List<GameObject> m_ItemList = new List<GameObject>();

    void Awake()
    {
        // Covers only the buttons present on wake; rows added later are wired in ShowList.
        InitButtonMessage(transform);
    }

    void OnEnable()
    {
        RegistFunctionWithButtonID(ButtonID.UIMessageCenter.ReturnButton, OnClickReturnButton);
        RegistFunctionWithButtonID(ButtonID.UIMessageCenter.NoticeButton, OnClickNoticeButton);
        RegistFunctionWithButtonID(ButtonID.UIMessageCenter.EmailButton, OnClickEmailButton);
        RegistFunctionWithButtonID(ButtonID.UIMessageCenter.FriendButton, OnClickFriendButton);
        RegistFunctionWithButtonID(ButtonID.UIMessageCenter.RecvButton, OnClickRecvButton);

        // List, delete and award replies all use the same handler, which rebuilds the current tab.
        RegistEvent(WebEvent.kMSGIDX_REP_MAIL_LIST, OnHandleMsgChange);
        RegistEvent(WebEvent.kMSGIDX_NOTIFY_DELETE_MAIL, OnHandleMsgChange);
        // A read-mail reply goes to its own handler, which opens the detail view and then
        // refreshes.
        RegistEvent(WebEvent.kMSGIDX_REP_READ_MAIL, OnHandleReadMail);
        RegistEvent(WebEvent.kMSGIDX_REP_GAME_NOTICE_LIST, OnHandleMsgChange);
        RegistEvent(WebEvent.kMSGIDX_REP_GAME_NOTICE_UPDATE, OnHandleMsgChange);
        RegistEvent(WebEvent.kMSGIDX_REP_GAME_NOTICE_DELETE, OnHandleMsgChange);
        RegistEvent(WebEvent.kMSGIDX_REP_CHAR_NOTICE_AWARD_LIST, OnHandleMsgChange);
        RegistEvent(WebEvent.kMSGIDX_REP_GET_NOTICE_RESULT, OnHandleMsgChange);
    }

    void OnDisable()
    {
        // Mirrors OnEnable entry for entry, so each handler is bound only while the screen is
        // enabled.
        UnRegistFunctionWithButtonID(ButtonID.UIMessageCenter.ReturnButton, OnClickReturnButton);
        UnRegistFunctionWithButtonID(ButtonID.UIMessageCenter.NoticeButton, OnClickNoticeButton);
        UnRegistFunctionWithButtonID(ButtonID.UIMessageCenter.EmailButton, OnClickEmailButton);
        UnRegistFunctionWithButtonID(ButtonID.UIMessageCenter.FriendButton, OnClickFriendButton);
        UnRegistFunctionWithButtonID(ButtonID.UIMessageCenter.RecvButton, OnClickRecvButton);

        UnRegistEvent(WebEvent.kMSGIDX_REP_MAIL_LIST, OnHandleMsgChange);
        UnRegistEvent(WebEvent.kMSGIDX_NOTIFY_DELETE_MAIL, OnHandleMsgChange);
        UnRegistEvent(WebEvent.kMSGIDX_REP_READ_MAIL, OnHandleReadMail);
        UnRegistEvent(WebEvent.kMSGIDX_REP_GAME_NOTICE_LIST, OnHandleMsgChange);
        UnRegistEvent(WebEvent.kMSGIDX_REP_GAME_NOTICE_UPDATE, OnHandleMsgChange);
        UnRegistEvent(WebEvent.kMSGIDX_REP_GAME_NOTICE_DELETE, OnHandleMsgChange);
        UnRegistEvent(WebEvent.kMSGIDX_REP_CHAR_NOTICE_AWARD_LIST, OnHandleMsgChange);
        UnRegistEvent(WebEvent.kMSGIDX_REP_GET_NOTICE_RESULT, OnHandleMsgChange);
    }

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
        // Rebuilds the remembered tab every time the screen is shown.
        ShowList(m_CurType);
    }

    private object OnClickReturnButton(object pSender)
    {
        // Hides this screen by sending its id with the hide event.
        SendEvent(UIEvent.EVENT_UI_HIDE_UI, GlobalConst.UIMessageCenter);
        return null;
    }

    private object OnClickNoticeButton(object pSender)
    {
        ShowList(UIMessageItemBase.EMsgItemType.NOTICE);
        return null;
    }

    private object OnClickEmailButton(object pSender)
    {
        ShowList(UIMessageItemBase.EMsgItemType.EMAIL);
        return null;
    }

    private object OnClickFriendButton(object pSender)
    {
        ShowList(UIMessageItemBase.EMsgItemType.FRIEND);
        return null;
    }

    /// <summary>
    /// 一项的按钮: 由这一项处理 (公告打开详情, 邮件请求读取)
    /// </summary>
    private object OnClickRecvButton(object pSender)
    {
        // pSender is expected to be the clicked button's GameObject, and the row component is
        // looked up on its parent. A parent without one is ignored.
        UIMessageItemBase tItem = (pSender as GameObject).transform.parent.GetComponent<UIMessageItemBase>();
        if (tItem != null)
        {
            tItem.HandleClick();
        }
        return null;
    }

    /// <summary>
    /// 邮件或公告变化: 刷新列表和主界面的提示
    /// </summary>
    private object OnHandleMsgChange(object pSender)
    {
        ShowList(m_CurType);
        // After rebuilding the list, UPDATE_MAIL_SHOW is raised for the prompt elsewhere.
        SendEvent(WebEvent.kMSGIDX_UPDATE_MAIL_SHOW);
        return null;
    }

    /// <summary>
    /// 读取邮件的回复: 打开这封邮件的详情
    /// </summary>
    private object OnHandleReadMail(object pSender)
    {
        RepReadMail tRep = pSender as RepReadMail;
        RepMailListElem tMail;
        // The detail opens only if the reply is a RepReadMail and its message_idx is still in
        // m_DicAllMail.
        if (tRep != null && EmailDataManager.Singleton().m_DicAllMail.TryGetValue(tRep.message_idx, out tMail))
        {
            UIMessageItemBase.ContentInfo tInfo = GetMailContent(tMail);
            // For the detail view, the attribute entries are appended to the item list so both
            // appear in one list. Rows built in ShowList keep them apart.
            tInfo.m_ListItem.AddRange(tInfo.m_ListAttr);
            ShowUIInfo tShowInfo = new ShowUIInfo();
            tShowInfo.UIName = "UiMessageDetail";
            tShowInfo.pSender = tInfo;
            SendEvent(UIEvent.EVENT_UI_SHOW_UI, tShowInfo);
        }
        // The refresh runs whether or not the detail opened.
        return OnHandleMsgChange(pSender);
    }

    /// <summary>
    /// 显示一个标签页的列表
    /// </summary>
    private void ShowList(UIMessageItemBase.EMsgItemType vType)
    {
        m_CurType = vType;
        // DestroyImmediate removes the old rows now, before Reposition lays out the grid in this
        // same frame; a deferred Destroy would leave them counted.
        foreach (GameObject tItem in m_ItemList)
        {
            DestroyImmediate(tItem);
        }
        m_ItemList.Clear();

        if (vType == UIMessageItemBase.EMsgItemType.NOTICE)
        {
            foreach (GameNoticeInfoDB tNotice in NoticeDataManager.Singleton().m_DicAllNotice.Values)
            {
                AddItem(m_NoticeItemPrefab, GetNoticeContent(tNotice));
            }
        }
        else
        {
            foreach (RepMailListElem tMail in EmailDataManager.Singleton().m_DicAllMail.Values)
            {
                // Mails of type FRIEND_ASK_ACCEPT go to the FRIEND tab and every other mail to
                // EMAIL. On the EMAIL tab, a normal mail gives false == false and is added.
                bool tIsFriend = tMail.message_type == (uint)EMailContentType.FRIEND_ASK_ACCEPT;
                if (tIsFriend == (vType == UIMessageItemBase.EMsgItemType.FRIEND))
                {
                    AddItem(tIsFriend ? m_FriendItemPrefab : m_EmailItemPrefab, GetMailContent(tMail));
                }
            }
        }
        // New rows get their buttons wired here, since the call in Awake only saw the buttons that
        // existed then.
        InitButtonMessage(m_Grid.transform);
        m_Grid.Reposition();
    }

    private void AddItem(GameObject vPrefab, UIMessageItemBase.ContentInfo vInfo)
    {
        GameObject tItem = (GameObject)Instantiate(vPrefab);
        // Setting parent keeps world scale, so the local scale is reset to one under the grid.
        tItem.transform.parent = m_Grid.transform;
        tItem.transform.localScale = Vector3.one;
        tItem.SetActive(true);
        // The index is the list count before the add, so rows are numbered 0, 1, 2 in creation
        // order.
        tItem.GetComponent<UIMessageItemBase>().InitInfo(m_ItemList.Count, vInfo);
        m_ItemList.Add(tItem);
    }

    /// <summary>
    /// 公告的内容: 文字取自公告配置 (没有时用公告的标题), 奖励取自公告
    /// </summary>
    private UIMessageItemBase.ContentInfo GetNoticeContent(GameNoticeInfoDB vNotice)
    {
        UIMessageItemBase.ContentInfo tInfo = new UIMessageItemBase.ContentInfo();
        NoticeConfigInfo tConfig = DataConfigNotice.Singleton().GetInfo(vNotice.notice_idx);
        tInfo.id = vNotice.notice_idx;
        // Each text falls back separately. Without a config, Title, Intro and Content use the
        // notice title, and Tips and Button stay empty.
        tInfo.Title = tConfig != null ? tConfig.Title : vNotice.title;
        tInfo.Intro = tConfig != null ? tConfig.Intro : vNotice.title;
        tInfo.Tips = tConfig != null ? tConfig.Tips : string.Empty;
        tInfo.Content = tConfig != null ? tConfig.Content : vNotice.title;
        tInfo.Button = tConfig != null ? tConfig.Button : string.Empty;
        // A notice shows as new until NoticeDataManager reports it awarded.
        tInfo.IsNew = !NoticeDataManager.Singleton().IsAwarded(vNotice.notice_idx);
        // The time shown is the current local time, not a time read from the notice.
        tInfo.time = GetSendTime(DateTime.Now);
        // At most one award entry is made, and only when its count is above zero.
        if (vNotice.award_count > 0)
        {
            UIMessageItemBase.ItemInfo tItem = new UIMessageItemBase.ItemInfo();
            tItem.mType = vNotice.award_type;
            tItem.mItemType = vNotice.award_idx;
            tItem.mItemCount = vNotice.award_count;
            tInfo.m_ListItem.Add(tItem);
        }
        return tInfo;
    }

    /// <summary>
    /// 邮件的内容: 文字取自邮件配置, 附件的物品和属性取自邮件
    /// </summary>
    private UIMessageItemBase.ContentInfo GetMailContent(RepMailListElem vMail)
    {
        UIMessageItemBase.ContentInfo tInfo = new UIMessageItemBase.ContentInfo();
        EamilConfigInfo tConfig = DataConfigEmail.Singleton().GetInfo(vMail.message_type);
        tInfo.id = vMail.message_idx;
        // Without a config, the texts keep ContentInfo's default values.
        if (tConfig != null)
        {
            tInfo.Title = tConfig.Title;
            tInfo.Intro = tConfig.Intro;
            tInfo.Content = tConfig.Content;
            tInfo.Button = tConfig.Button;
        }
        tInfo.IsNew = !vMail.has_read;
        tInfo.time = vMail.send_time;
        tInfo.friend_char_idx = vMail.sender;
        tInfo.frient_name = vMail.sender_name;
        tInfo.friend_avatar_idx = vMail.avatar_idx;
        // One item entry is made for each of the first item_type_count type ids, with no count
        // set.
        for (int i = 0; i < vMail.item_type_count; i++)
        {
            UIMessageItemBase.ItemInfo tItem = new UIMessageItemBase.ItemInfo();
            tItem.mType = EAwardType.ITEM;
            tItem.mItemType = vMail.create_item_type_idx[i];
            tInfo.m_ListItem.Add(tItem);
        }
        for (int i = 0; i < vMail.count_char_mod; i++)
        {
            UIMessageItemBase.ItemInfo tItem = new UIMessageItemBase.ItemInfo();
            tItem.mType = EAwardType.CHAR_MOD;
            tItem.mItemType = vMail.char_mod_type[i];
            // Attribute counts come from Main_content by position, or 0 when it is null; they go
            // to m_ListAttr, not m_ListItem.
            tItem.mItemCount = vMail.Main_content != null ? (uint)vMail.Main_content.GetAttrCount(i) : 0;
            tInfo.m_ListAttr.Add(tItem);
        }
        return tInfo;
    }

    private SendTime GetSendTime(DateTime vTime)
    {
        SendTime tTime = new SendTime();
        // The year is stored as a ushort and the other fields as bytes; seconds are dropped.
        tTime.year = (ushort)vTime.Year;
        tTime.month = (byte)vTime.Month;
        tTime.day = (byte)vTime.Day;
        tTime.hour = (byte)vTime.Hour;
        tTime.minute = (byte)vTime.Minute;
        return tTime;
    }
}
