/*
 * Holds the shared base for one row in the message list. A ContentInfo record carries a message's
 * text, new flag, send time, reward item and attribute lists, and friend-gift fields. InitInfo
 * stores that record with the row index and then calls the virtual ShowInfo. ShowInfo fills the
 * intro and content labels, hides the new marker for read messages and writes a relative age
 * string built by GetTimeString. Subclasses extend ShowInfo and HandleClick, and the detail panels
 * read the same ContentInfo type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameEvent;
using zenvodor.app.game_notice;

public class UIMessageItemBase:MonoBehaviour
{
    /// <summary>
    /// 消息类型
    /// </summary>
    public enum EMsgItemType
    {
        NOTICE = 1,
        EMAIL = 2,
        FRIEND = 4,
    }

    /// <summary>
    /// 内容项
    /// </summary>
    public class ContentInfo
    {
        public ulong id;//消息id
        public string Intro;//简介
        public string Title;
        public string Tips;
        public string Content;
        public string Button;
        public bool IsNew;//是否是新的
        public zenvodor.app.mail.SendTime time;//发送的时间
        /// <summary>
        /// Both reward lists start empty rather than null, so callers can test Count directly.
        /// </summary>
        public List<ItemInfo> m_ListItem = new List<ItemInfo>();//道具
        public List<ItemInfo> m_ListAttr = new List<ItemInfo>();//属性

        //好友赠送
        public uint friend_char_idx;//女孩卡牌id
        public string frient_name;//送经验的玩家昵称
        public uint frined_gold;//送出的经验
        public uint friend_avatar_idx;//送经验的玩家icon
    }
    /// <summary>
    /// 物品结构
    /// </summary>
    public struct ItemInfo
    {
        public zenvodor.app.game_notice.EAwardType mType;//类型
        public uint mItemType;//物品类型
        public uint mItemCount;//数量
    }

    public UILabel m_IntroLabel;
    public UILabel m_ContentLabel;
    public UISprite m_RecvDateSprite;
    public UILabel m_RecvDateLabel;
    public UISprite m_NewSprite;

	protected	int				m_ItemIndex;
	protected   EMsgItemType   m_ItemType;
	protected	ContentInfo		m_ContentInfo;

	/// <summary>
	/// 初始化信息
	/// </summary>
	/// <param name="idx"></param>
	/// <param name="info"></param>
	public virtual void InitInfo( int idx , ContentInfo info)
	{
		m_ItemIndex = idx;
        m_ContentInfo = info;
        
		// ShowInfo is virtual, so this call runs the subclass override, which reads m_ContentInfo;
		// the fields above must be assigned first.
		ShowInfo();
	}

	/// <summary>
	/// 显示消息
	/// </summary>
    protected virtual void ShowInfo()
    {
        m_IntroLabel.text = m_ContentInfo.Intro;
        // This only hides the marker and never switches it on, so for a new message the sprite
        // keeps whatever active state it already has.
        if (m_ContentInfo.IsNew == false) 
        {
            m_NewSprite.gameObject.SetActive(false);
        }
        m_ContentLabel.text = m_ContentInfo.Content;

        m_RecvDateLabel.text = GetTimeString();
    }
	public virtual void HandleClick()
	{

    }

    //添加日期转换的字符串
    private string GetTimeString()
    {
        // Seconds are fixed at zero and the time is read as local time. A field out of range, such
        // as month 0, makes the DateTime constructor throw ArgumentOutOfRangeException.
        DateTime SendTime = new DateTime((int)m_ContentInfo.time.year,
                                        (int)m_ContentInfo.time.month,
                                        (int)m_ContentInfo.time.day,
                                        (int)m_ContentInfo.time.hour,
                                        (int)m_ContentInfo.time.minute,
                                        0, 0);
        TimeSpan dtiff = DateTime.Now.Subtract(SendTime);
        string tString = "刚刚";
        // The checks run from oldest down and the first match wins. At 30 hours, TotalHours fails
        // the 120, 72 and 48 tests but passes 24, so the result is "yesterday". Exactly 1 hour, or
        // a send time in the future, stays at the "just now" default.
        if (dtiff.TotalHours > 24 * 5)
        {
            tString = "5天前";
        }
        else if (dtiff.TotalHours > 24 * 3)
        {
            tString = "3天前";
        }
        else if (dtiff.TotalHours > 48)
        {
            tString = "前天";
        }
        else if (dtiff.TotalHours > 24)
        {
            tString = "昨天";
        }
        else if (dtiff.TotalHours > 1)
        {
            tString = "24小时内";
        }

        return tString;

    }

}
