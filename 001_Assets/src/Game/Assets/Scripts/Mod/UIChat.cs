/*
 * Chat screen that rebuilds its whole message list from ChatDataManager when it is shown, when its
 * tab changes, and when a chat update event arrives while it is enabled. The tabs, their labels
 * and their channels are matched by array index, so a tab's position decides both its text and the
 * list it shows. Sending checks the current channel's cool-down before passing the text to
 * ChatDataManager. Face buttons only append a brace-wrapped id to the input text.
 */
using UnityEngine;
using System.Collections.Generic;
using zenvodor.app.chat;
using static zenvodor.protocol.ss2c;
using static GameEvent;

/// <summary>
/// 聊天界面: 世界, 喇叭, 好友, 车队四个频道的聊天列表, 输入框, 表情和发送
/// </summary>
public class UIChat : UIBase
{
    /// <summary>
    /// 频道标签: 世界, 喇叭, 好友, 车队
    /// </summary>
    public UIToggle[] m_TabList;
    public UIGrid m_Grid;
    public GameObject m_ItemPrefab;
    public UIInput m_ChatInput;
    public GameObject m_FacePanel;
    public ChatFaceGrid[] m_FacePages;

    /// <summary>
    /// Indexed by tab position: the tab at index i shows channel m_TabChatType[i] and label
    /// m_TabName[i]. Both arrays must be at least as long as m_TabList, or Start and OnTabChange
    /// index past their end.
    /// </summary>
    private static readonly ChatType[] m_TabChatType = { ChatType.kWorldChat, ChatType.kWorldHornChat, ChatType.kFriendChat, ChatType.kGangChat };
    private static readonly string[] m_TabName = { "CHAT_7", "CHAT_8", "CHAT_11", "CHAT_12" };

    private ChatType m_CurType = ChatType.kWorldChat;
    /// <summary>
    /// Rows created by ShowList; each call destroys and forgets them before building the new ones.
    /// </summary>
    private List<GameObject> m_ItemList = new List<GameObject>();

    void Start()
    {
        for (int i = 0; i < m_TabList.Length; i++)
        {
            m_TabList[i].GetComponentInChildren<UILabel>().text = Localization.Get(m_TabName[i], true);
        }

        //表情, 每页8个
        for (int i = 0; i < m_FacePages.Length; i++)
        {
            List<int> tFaceList = new List<int>();
            // Face ids start at 1 with eight per page: page 0 gets 1 to 8, page 1 gets 9 to 16
            // (1*8+1 = 9 up to 1*8+8 = 16).
            for (int j = 1; j <= 8; j++)
            {
                tFaceList.Add(i * 8 + j);
            }
            m_FacePages[i].ClickFun = OnClickFace;
            m_FacePages[i].initData(i, tFaceList);
        }
        m_FacePanel.SetActive(false);
    }

    void OnEnable()
    {
        // Registered on enable and removed on disable in pairs, so a hidden screen does not
        // rebuild its list on chat updates.
        RegistEvent(GameEvent.EventChat.EVENT_INFO_UPDATE, OnHandleChatInfoUpdate);
        RegistEvent(GameEvent.EventChat.EVENT_GUIDE_CHAT_INFO_UPDATE, OnHandleGuildChatInfoUpdate);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.EventChat.EVENT_INFO_UPDATE, OnHandleChatInfoUpdate);
        UnRegistEvent(GameEvent.EventChat.EVENT_GUIDE_CHAT_INFO_UPDATE, OnHandleGuildChatInfoUpdate);
    }

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
        ShowList();
    }

    private object OnHandleChatInfoUpdate(object pSender)
    {
        ShowList();
        return null;
    }

    private object OnHandleGuildChatInfoUpdate(object pSender)
    {
        // The guild update only matters to the fleet tab, so other tabs ignore it.
        if (m_CurType == ChatType.kGangChat)
        {
            ShowList();
        }
        return null;
    }

    /// <summary>
    /// 切换频道
    /// </summary>
    public void OnTabChange()
    {
        // A tab change fires for the toggle turned off as well as for the one turned on; only the
        // one now on switches the channel.
        if (UIToggle.current == null || !UIToggle.current.value)
        {
            return;
        }
        int tIndex = System.Array.IndexOf(m_TabList, UIToggle.current);
        if (tIndex >= 0)
        {
            m_CurType = m_TabChatType[tIndex];
            ShowList();
        }
    }

    /// <summary>
    /// 显示当前频道的聊天
    /// </summary>
    private void ShowList()
    {
        foreach (GameObject tItem in m_ItemList)
        {
            // Destroyed at once rather than at the end of the frame, so the grid's Reposition
            // below does not still count the old rows.
            DestroyImmediate(tItem);
        }
        m_ItemList.Clear();

        List<ChatInfo> tList;
        switch (m_CurType)
        {
            case ChatType.kFriendChat:
                tList = ChatDataManager.Singleton().mFriendChatInfoList;
                break;
            case ChatType.kGangChat:
                tList = ChatDataManager.Singleton().mGuildChatInfoList;
                break;
            case ChatType.kWorldHornChat:
                // The horn tab filters the world list by chat type into a new list on each call;
                // the other tabs read the manager's lists directly.
                tList = ChatDataManager.Singleton().mWorldChatInfoList.FindAll(p => p.chat_type == ChatType.kWorldHornChat);
                break;
            default:
                tList = ChatDataManager.Singleton().mWorldChatInfoList;
                break;
        }
        foreach (ChatInfo tInfo in tList)
        {
            GameObject tItem = (GameObject)Instantiate(m_ItemPrefab);
            // Setting the parent keeps the item's world scale, so the local scale is forced back
            // to one under the grid.
            tItem.transform.parent = m_Grid.transform;
            tItem.transform.localScale = Vector3.one;
            tItem.SetActive(true);
            ChatDataManager.fillItem(tItem.GetComponent<ChatItem>(), tInfo);
            m_ItemList.Add(tItem);
        }
        m_Grid.Reposition();
    }

    /// <summary>
    /// 发送: 空的不发, 冷却中的提示剩余时间
    /// </summary>
    public void OnClickSend()
    {
        string tText = m_ChatInput.value;
        if (string.IsNullOrEmpty(tText.Trim()))
        {
            return;
        }
        float tCD = ChatDataManager.Singleton().getCDByType(m_CurType);
        // CeilToInt rounds a remaining 2.3 seconds up to 3, so the hint never shows 0 while the
        // cool-down is still running.
        if (tCD > 0)
        {
            SendEvent(UIEvent.EVENT_UI_SHOW_UITIPTEXT, new UITipTextShowInfo("发言太快了，请" + Mathf.CeilToInt(tCD) + "秒后再发", 2f));
            return;
        }
        ChatDataManager.Singleton().SendMsg(tText, m_CurType);
        // The input is cleared only after a send; a refused line stays in the box so it can be
        // sent again.
        m_ChatInput.value = string.Empty;
    }

    public void OnClickFaceButton()
    {
        m_FacePanel.SetActive(!m_FacePanel.activeSelf);
    }

    /// <summary>
    /// 点击表情: 在输入框里加入 {表情id}
    /// </summary>
    private object OnClickFace(object pSender)
    {
        // Appends at the end rather than at the caret: clicking face 9 with "hi" typed gives
        // "hi{9}".
        m_ChatInput.value = m_ChatInput.value + "{" + (int)pSender + "}";
        return null;
    }

    public void OnClickClose()
    {
        SendEvent(UIEvent.EVENT_UI_HIDE_UI, GlobalConst.UIChat);
    }
}
