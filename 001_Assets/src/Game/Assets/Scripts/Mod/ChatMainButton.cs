/*
 * Shows the newest entry of ChatDataManager's notice-and-horn list, which is the last element at
 * index count−1, in m_HornItem, and hides the item while that list is empty.
 */
using UnityEngine;

/// <summary>
/// ChatMainButton, 主界面的聊天按钮: 显示最新的一条喇叭或公告.
/// </summary>
public class ChatMainButton : MonoBehaviour
{
    public ChatItem m_HornItem;

    public void showHornAndNotice()
    {
        int tCount = ChatDataManager.Singleton().mNoticeAndHornList.Count;
        if (tCount == 0)
        {
            m_HornItem.gameObject.SetActive(false);
            return;
        }
        m_HornItem.gameObject.SetActive(true);
        ChatDataManager.fillItem(m_HornItem, ChatDataManager.Singleton().mNoticeAndHornList[tCount - 1], true);
    }
}
