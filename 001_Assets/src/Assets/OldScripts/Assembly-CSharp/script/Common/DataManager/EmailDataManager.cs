/*
 * Holds mail list entries keyed by message_idx, filled from the server's list, read and delete
 * replies while the component is enabled. Read state and body are kept on the stored entries, so a
 * later list refresh carries them over. Request methods call ToBin before sending their event. The
 * two unread counters split mail into friend requests and everything else.
 */
using System.Collections.Generic;
using UnityEngine;
using zenvodor.app.mail;
using static zenvodor.protocol.ss2c;
using static zenvodor.protocol.c2ss;

/// <summary>
/// 邮件数据：保存服务器发来的邮件列表（以邮件索引为键），读信、收附件、删信时发出请求
/// </summary>
public class EmailDataManager : Controller
{
    private static EmailDataManager m_Instance = null;
    public static EmailDataManager Singleton()
    {
        // Returns the instance set in Awake, or null before Awake runs.
        return m_Instance;
    }

    //message_idx / 邮件
    public Dictionary<ulong, RepMailListElem> m_DicAllMail = new Dictionary<ulong, RepMailListElem>();

    void Awake()
    {
        m_Instance = this;
    }

    private void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_MAIL_LIST, OnHandleMailList);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_READ_MAIL, OnHandleReadMail);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_NOTIFY_DELETE_MAIL, OnHandleDeleteMail);
    }

    private void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_MAIL_LIST, OnHandleMailList);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_READ_MAIL, OnHandleReadMail);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_NOTIFY_DELETE_MAIL, OnHandleDeleteMail);
    }

    private object OnHandleMailList(object pSender)
    {
        RepMailList list = pSender as RepMailList;
        if (list == null)
            return null;
        for (int i = 0; i < list.amount; i++)
        {
            RepMailListElem elem = list.elems[i];
            RepMailListElem old;
            // A refreshed entry keeps has_read and Main_content from the stored one, so opened
            // mail stays read with its body. A list never removes mail that it does not contain.
            if (m_DicAllMail.TryGetValue(elem.message_idx, out old))
            {
                elem.has_read = old.has_read;
                elem.Main_content = old.Main_content;
            }
            m_DicAllMail[elem.message_idx] = elem;
        }
        return null;
    }

    private object OnHandleReadMail(object pSender)
    {
        RepReadMail rep = pSender as RepReadMail;
        if (rep == null)
            return null;
        RepMailListElem elem;
        // A read reply for an index that is not stored is ignored.
        if (m_DicAllMail.TryGetValue(rep.message_idx, out elem))
        {
            elem.has_read = true;
            elem.Main_content = rep.mail_content;
        }
        return null;
    }

    private object OnHandleDeleteMail(object pSender)
    {
        // Uses the ss2c ReqDeleteMail type, because the c2ss namespace has a request with the same
        // name.
        zenvodor.protocol.ss2c.ReqDeleteMail rep = pSender as zenvodor.protocol.ss2c.ReqDeleteMail;
        if (rep == null)
            return null;
        for (int i = 0; i < rep.amount; i++)
        {
            // Indices that are not stored are skipped by Remove.
            m_DicAllMail.Remove(rep.elems[i]);
        }
        return null;
    }

    /// <summary> 请求邮件列表 </summary>
    public void SendMailListMsg()
    {
        ReqMailList req = new ReqMailList();
        req.ToBin();
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_MAIL_LIST, req);
    }

    /// <summary> 请求读取邮件内容 </summary>
    public void SendReadMailMsg(ulong vMessageIdx)
    {
        ReqReadMail req = new ReqReadMail();
        // Only the index is sent; the body arrives in the read reply handled by OnHandleReadMail.
        req.mail_message_idx = vMessageIdx;
        req.ToBin();
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_READ_MAIL, req);
    }

    /// <summary> 提取附件，vDelete为1时提取后删除邮件 </summary>
    public void SendTakeMailMsg(ulong vMessageIdx, byte vDelete)
    {
        ReqTakeMail req = new ReqTakeMail();
        req.mail_message_idx = vMessageIdx;
        req.delete_mail = vDelete;
        req.ToBin();
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TAKE_MAIL, req);
    }

    /// <summary> 删除邮件 </summary>
    public void SendDeleteMailMsg(ulong[] vMessageIdxs)
    {
        zenvodor.protocol.c2ss.ReqDeleteMail req = new zenvodor.protocol.c2ss.ReqDeleteMail();
        // amount is the count of indices passed in.
        req.amount = (ushort)vMessageIdxs.Length;
        for (int i = 0; i < vMessageIdxs.Length && i < req.elems.Length; i++)
        {
            req.elems[i] = vMessageIdxs[i];
        }
        req.ToBin();
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_DELETE_MAIL, req);
    }

    /// <summary> 未读的系统邮件数（不含好友请求） </summary>
    public int GetUnreadMailCount()
    {
        int count = 0;
        foreach (RepMailListElem elem in m_DicAllMail.Values)
        {
            // Friend-request mail (FRIEND_ASK_ACCEPT) is counted only by GetUnreadFriendMailCount,
            // so the two counts never overlap.
            if (!elem.has_read && elem.message_type != (uint)EMailContentType.FRIEND_ASK_ACCEPT)
                count++;
        }
        return count;
    }

    /// <summary> 未读的好友请求邮件数 </summary>
    public int GetUnreadFriendMailCount()
    {
        int count = 0;
        foreach (RepMailListElem elem in m_DicAllMail.Values)
        {
            if (!elem.has_read && elem.message_type == (uint)EMailContentType.FRIEND_ASK_ACCEPT)
                count++;
        }
        return count;
    }
}
