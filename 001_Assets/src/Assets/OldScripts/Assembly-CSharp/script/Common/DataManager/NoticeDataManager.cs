/*
 * Holds the game notices keyed by notice index, plus the notice indices whose reward this
 * character has taken, both filled from server events while enabled. A full notice list replaces
 * the dictionary, while update and delete events change single entries. The award list is rebuilt
 * on a full character list and otherwise only grows. GetUnreadNoticeCount therefore counts notices
 * whose reward is not yet recorded.
 */
using System.Collections.Generic;
using UnityEngine;
using zenvodor.app.game_notice;
using static zenvodor.protocol.ss2c;
using static zenvodor.protocol.c2ss;

/// <summary>
/// 游戏公告数据：保存服务器的公告列表与本角色已领取奖励的公告，领取奖励时发出请求
/// </summary>
public class NoticeDataManager : Controller
{
    private static NoticeDataManager m_Instance = null;
    public static NoticeDataManager Singleton()
    {
        // Set in Awake; null before Awake runs.
        return m_Instance;
    }

    //notice_idx / 公告
    public Dictionary<uint, GameNoticeInfoDB> m_DicAllNotice = new Dictionary<uint, GameNoticeInfoDB>();
    //已领取奖励的公告
    private List<uint> m_ListAwarded = new List<uint>();

    void Awake()
    {
        m_Instance = this;
    }

    private void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GAME_NOTICE_LIST, OnHandleNoticeList);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GAME_NOTICE_UPDATE, OnHandleNoticeUpdate);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GAME_NOTICE_DELETE, OnHandleNoticeDel);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CHAR_NOTICE_AWARD_LIST, OnHandleCharNoticeList);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GET_NOTICE_RESULT, OnHandleNoticeAwardResult);
    }

    private void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GAME_NOTICE_LIST, OnHandleNoticeList);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GAME_NOTICE_UPDATE, OnHandleNoticeUpdate);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GAME_NOTICE_DELETE, OnHandleNoticeDel);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CHAR_NOTICE_AWARD_LIST, OnHandleCharNoticeList);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GET_NOTICE_RESULT, OnHandleNoticeAwardResult);
    }

    private object OnHandleNoticeList(object pSender)
    {
        NotifyNoticeList list = pSender as NotifyNoticeList;
        if (list == null)
            return null;
        // Unlike the mail list, a full notice list drops notices it does not contain.
        m_DicAllNotice.Clear();
        for (int i = 0; i < list.amount; i++)
        {
            GameNoticeInfoDB data = list.elems[i].data;
            m_DicAllNotice[data.notice_idx] = data;
        }
        return null;
    }

    private object OnHandleNoticeUpdate(object pSender)
    {
        RepGameNoticeUpdate rep = pSender as RepGameNoticeUpdate;
        if (rep == null)
            return null;
        // Adds or replaces the notice under message_idx.
        m_DicAllNotice[rep.message_idx] = rep.data;
        return null;
    }

    private object OnHandleNoticeDel(object pSender)
    {
        RepGameNoticeDel rep = pSender as RepGameNoticeDel;
        if (rep == null)
            return null;
        // Removing an unknown index does nothing.
        m_DicAllNotice.Remove(rep.message_idx);
        return null;
    }

    private object OnHandleCharNoticeList(object pSender)
    {
        NotifyCharNoticeList rep = pSender as NotifyCharNoticeList;
        if (rep == null)
            return null;
        // A full update clears the list first, and any other type adds to it. For example, stored
        // {1, 2} plus an incremental {2, 3} gives {1, 2, 3}.
        if (rep.type == ECharNoticeUpdateType.ECNGT_FULL)
            m_ListAwarded.Clear();
        for (int i = 0; i < rep.char_notices.count; i++)
        {
            if (!m_ListAwarded.Contains(rep.char_notices.notice_idx[i]))
                m_ListAwarded.Add(rep.char_notices.notice_idx[i]);
        }
        return null;
    }

    private object OnHandleNoticeAwardResult(object pSender)
    {
        NotifyNoticeAwardResult rep = pSender as NotifyNoticeAwardResult;
        if (rep == null)
            return null;
        // The reply records the index at once, so IsAwarded and the unread count change without a
        // new character list.
        if (!m_ListAwarded.Contains(rep.notice_idx))
            m_ListAwarded.Add(rep.notice_idx);
        return null;
    }

    /// <summary> 请求公告列表 </summary>
    public void SendNoticeListMsg()
    {
        ReqGetCharNoticeList req = new ReqGetCharNoticeList();
        req.ToBin();
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_GET_CHAR_NOTICE_LIST, req);
    }

    /// <summary> 领取公告奖励 </summary>
    public void SendGetNoticeAward(uint vNoticeIdx)
    {
        ReqGetNoticeAward req = new ReqGetNoticeAward();
        req.message_idx = vNoticeIdx;
        req.ToBin();
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_NOTICE_AWARD, req);
    }

    /// <summary> 本角色是否已领取过这个公告的奖励 </summary>
    public bool IsAwarded(uint vNoticeIdx)
    {
        // Contains scans the list, so the cost grows with the number of awarded notices.
        return m_ListAwarded.Contains(vNoticeIdx);
    }

    /// <summary> 还没领取奖励的公告数 </summary>
    public int GetUnreadNoticeCount()
    {
        int count = 0;
        foreach (uint idx in m_DicAllNotice.Keys)
        {
            // A notice counts as unread until its index is in the award list.
            if (!m_ListAwarded.Contains(idx))
                count++;
        }
        return count;
    }
}
