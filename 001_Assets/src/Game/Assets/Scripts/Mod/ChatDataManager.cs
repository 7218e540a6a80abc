/*
 * Keeps the client's chat history per channel and turns network packets, local tips and system
 * notices into display text. Each incoming item is taken from a small ChatInfo pool, filled, and
 * routed by insertChatInfo into the world, friend or guild list, usually with a cloned copy in
 * mNoticeAndHornList; trimmed entries go back to the pool and EVENT_INFO_UPDATE is raised. SendMsg
 * filters and encodes outgoing text, picks how a horn message is paid for, and stamps a
 * per-channel send time that getCDByType turns into a remaining cooldown. Offline guild messages
 * are buffered, sorted and merged after a short Invoke delay. Static helpers build colour-tagged,
 * localized names and fill XX/YY/ZZ placeholders in notice templates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using zenvodor.app.chat;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using static GameEvent;
using System.Text.RegularExpressions;
using zenvodor.app.scene;
using zenvodor.app.unit;


/// <summary>
/// Uses RegistEvent, UnRegistEvent, SendEvent and SetIsInit inherited from DataUserBase, and
/// MonoBehaviour-style Awake, Start, OnEnable, OnDisable and Invoke callbacks.
/// </summary>
public class ChatDataManager : DataUserBase
{
    /// <summary>
    /// Overwritten by every insertChatInfo call and by getChatInfoString with its argument; it
    /// refers to a pooled object, so its fields are reset once that object is trimmed and returned
    /// to the pool.
    /// </summary>
    public ChatInfo lastChatInfo;
    /// <summary>
    /// 存储聊天信息
    /// </summary>
    public List<ChatInfo> m_chatInfoPool = new List<ChatInfo>();
	/// <summary>
	/// 聊天类型CD时间
	/// </summary>
	private Dictionary<ChatType, float> channelCDDic = new Dictionary<ChatType, float>();
	/// <summary>
	/// 世界聊天list
	/// </summary>
    public List<ChatInfo> mWorldChatInfoList = new List<ChatInfo>();
	/// <summary>
	/// 好友聊天list
	/// </summary>
    public List<ChatInfo> mFriendChatInfoList = new List<ChatInfo>();
	/// <summary>
	/// 车队聊天list
	/// </summary>
    public List<ChatInfo> mGuildChatInfoList = new List<ChatInfo>();

	/// <summary>
	///系统、世界、喇叭聊天合集list 
	/// </summary>
	public List<ChatInfo> mNoticeAndHornList = new List<ChatInfo>();

    /// <summary>
    /// 每个聊天频道保存最近50条记录
    /// </summary>
    private int msg_max_count = 50;
    public ChatDataManager()
    {

    }

    /// <summary>
    /// 车队离线消息
    /// </summary>
    private List<CarBandChatTxtInfo> guildChatList = new List<CarBandChatTxtInfo>();

    /// <summary>
    /// Set to the component in Awake; Singleton falls back to constructing one with new if it is
    /// read before any Awake has run.
    /// </summary>
    private static ChatDataManager chatManager = null;
    
    void Awake()
    {
        // A later Awake replaces any instance Singleton built earlier, so callers holding the old
        // reference see a different object.
        chatManager = this;
    }

    void Start()
    {
        // Twenty preallocated entries; more are created on demand by getChatInfoInPool once these
        // run out.
        for(int i=0;i<20;i++)
        {
            ChatInfo info = new ChatInfo();
            m_chatInfoPool.Add(info);
        }
    }

    /// <summary>
    /// putChatInfoIntoPool resets only some fields and leaves sender_idx and sender_name as they
    /// were, so every caller here sets the sender fields itself after taking an object.
    /// </summary>
    public ChatInfo getChatInfoInPool()
    {
        if(m_chatInfoPool.Count>0)
        {
            ChatInfo info = m_chatInfoPool[0];
            m_chatInfoPool.RemoveAt(0);
            return info;
        }
        else
        {
            // An empty pool allocates a fresh object; it joins the pool only when it is later
            // trimmed and returned.
            return new ChatInfo();
        }
    }

    /// <summary>
    /// Null is ignored. There is no duplicate check, so the same object must not be returned twice
    /// or it would be handed out to two callers.
    /// </summary>
    public void putChatInfoIntoPool(ChatInfo info)
    {
        if(info!=null)
        {
            info.chat_size = 0;
            info.chat_txt = string.Empty;
            // Returned objects default to the world channel until the next user sets chat_type.
            info.chat_type = ChatType.kWorldChat;
            info.client_uid = null;
            info.notice_info = null;
            info.guild_idx = 0;
            m_chatInfoPool.Add(info);
        }
    }

	/// <summary>
	/// Called by SendMsg after a request is sent, regardless of the server's answer.
	/// </summary>
	public void setCDTime(ChatType type)
	{
		
		channelCDDic[type] = Time.time;
	}

	/// <summary>
	/// Returns the seconds left before the channel may send again. Example: cooldown 5, last send
	/// at Time.time 10, now 12 gives 5 - 2 = 3; at 15 it gives 5 - 5 = 0, and past 15 the first
	/// branch returns 0. Channels whose cooldown is 0 always yield 0.
	/// </summary>
	public float getCDByType(ChatType type)
	{
		float value;
		if (channelCDDic.TryGetValue (type, out value)) {
			float now = Time.time;
			if (now - value > ChatDataManager.getCDTimeByType (type)) {

				return 0;
			} else {
				return ChatDataManager.getCDTimeByType (type) - (now - value);
			}				
		} else {

			return 0;
		}
	}

    /// <summary>
    /// 获取聊天管理类的对象实例
    /// </summary>
    /// <returns>聊天管理对象实例</returns>
    public static ChatDataManager Singleton()
    {
        if (chatManager == null)
        {
            chatManager = new ChatDataManager();
        }

        return chatManager;
    }
    /// <summary>
    /// 主动提示用户第一次初始化
    /// </summary>
    public override void SetIsInit(bool IsInit)
    {
        base.SetIsInit(IsInit);
        if (IsInit)
        {

            return;
        }
        else
        {
            mWorldChatInfoList.Clear();
            mFriendChatInfoList.Clear();
            mGuildChatInfoList.Clear();
            mNoticeAndHornList.Clear();
        }

    }

    /// <summary>
    /// 添加网络包订阅事件
    /// </summary>
    void OnEnable()
    {
        // Each registration is paired with an UnRegistEvent in OnDisable, so packets arriving
        // while the component is disabled are not handled here.
        RegistEvent((ushort)WebEvent.kMSGIDX_CHAT, OnHandleChatInfo);
        RegistEvent((ushort)WebEvent.kMSGIDX_REP_CAR_BAND_CHAT_LIST, OnHandleGuildChatListInfo);
        RegistEvent((ushort)WebEvent.kMSGIDX_REP_GAG_RESULT, OnHandleGagResult);
        RegistEvent((ushort)WebEvent.kMSGIDX_REP_NOTICE_SYSTEM, OnHandleNoticeSysInfo);
		RegistEvent ((ushort)FightingEvent.EVENT_FIGHT_CHANGE_USER, OnHandleChangleUser);
    }

    /// <summary>
    /// 取消网络包订阅事件
    /// </summary>
    void OnDisable()
    {
        UnRegistEvent((ushort)WebEvent.kMSGIDX_CHAT, OnHandleChatInfo);
        UnRegistEvent((ushort)WebEvent.kMSGIDX_REP_CAR_BAND_CHAT_LIST, OnHandleGuildChatListInfo);
        UnRegistEvent((ushort)WebEvent.kMSGIDX_REP_GAG_RESULT, OnHandleGagResult);
        UnRegistEvent((ushort)WebEvent.kMSGIDX_REP_NOTICE_SYSTEM, OnHandleNoticeSysInfo);
		UnRegistEvent ((ushort)FightingEvent.EVENT_FIGHT_CHANGE_USER, OnHandleChangleUser);
    }

	/// <summary>
	/// Clears the same four lists as SetIsInit(false) when the fighting user changes; returning
	/// null satisfies the handler signature.
	/// </summary>
	object OnHandleChangleUser(object pSender)
	{
		mWorldChatInfoList.Clear();
		mFriendChatInfoList.Clear();
		mGuildChatInfoList.Clear();
		mNoticeAndHornList.Clear();
		return null;
	}

	/// <summary>
	/// Removes world, friend and gang entries from the combined list, keeping horn, notice, system
	/// and any other types, then drops the oldest until at most 5 remain. Example: 8 entries with 3
	/// world messages leave 5 and nothing is trimmed.
	/// </summary>
	public void resetNoticeList()
	{
		if(mNoticeAndHornList.Count<1)
		{
			return;
		}

		List<ChatInfo> newNoticeHornList = new List<ChatInfo>();

		for(int i=0;i<mNoticeAndHornList.Count;i++)
		{
			ChatInfo tempInfo = mNoticeAndHornList [i];
			if(tempInfo.chat_type!= ChatType.kWorldChat &&tempInfo.chat_type!= ChatType.kFriendChat&&tempInfo.chat_type!= ChatType.kGangChat)
			{
				newNoticeHornList.Add (tempInfo);
			}
		}
		// The field is replaced by a new list instance, so any outside reference to the old list
		// keeps the unfiltered entries.
		mNoticeAndHornList = newNoticeHornList;
		while (mNoticeAndHornList.Count>5) {
			mNoticeAndHornList.RemoveAt (0);
		}
	}

    /// <summary>
    /// True once dealChatListInfo has merged the buffer; the next guild list response clears the
    /// buffer and lowers the flag before adding.
    /// </summary>
    private bool isAdded = false;
    /// <summary>
    /// 处理车队聊天信息接收
    /// </summary>
    /// <param name="pSender">包数据接收对象</param>
    /// <returns>返回null。。。。</returns>
    object OnHandleGuildChatListInfo(object pSender)
    {
        if (isAdded)
        {
            guildChatList.Clear();
            isAdded = false;
        }
        RepCarBandChatList repInfo = pSender as RepCarBandChatList;
        guildChatList.AddRange(repInfo.list);
        guildChatList.Sort(new GuildChatInfoSort());
        // Invoke looks the method up by its string name, so renaming dealChatListInfo silently
        // stops the merge.
        Invoke("dealChatListInfo", 0.8f);
        return null;
    }
    /// <summary>
    /// 处理系统消息
    /// </summary>
    object OnHandleNoticeSysInfo(object pSender)
    {
        RepNoticeSystem repInfo = pSender as RepNoticeSystem;
        ChatInfo info = getChatInfoInPool();
        info.chat_type = ChatType.kSysChat;
        info.sender_idx = 0;
        info.sender_name = string.Empty;
        info.notice_info = repInfo;
        insertChatInfo(info);
        return null;
    }

    object OnHandleGagResult(object pSender)
    {
        RepGagResult repInfo = pSender as RepGagResult;
        // Only status 1 produces a local notice line; other statuses are ignored.
        if (repInfo.status == 1)
        {
            //show tip
            ChatInfo info = getChatInfoInPool();
            info.chat_type = ChatType.kNoticeChat;
            info.sender_idx = 0;
            info.chat_txt = Localization.Get("CHAT_27", true);
            info.sender_name = string.Empty;
            insertChatInfo(info);
        }
        return null;
    }
    /// <summary>
    /// 处理聊天信息接收
    /// </summary>
    object OnHandleChatInfo(object pSender)
    {
        ChatInfo chatInfo = pSender as ChatInfo;
        ChatInfo info = getChatInfoInPool();
        cloneInfoToInfo(chatInfo, info);
        insertChatInfo(info);
        return null;
    }
    /// <summary>
    /// Converts the sorted buffer into gang-channel entries and inserts the whole block at the
    /// front of mGuildChatInfoList, ahead of live messages. Unlike insertChatInfo it neither trims
    /// to msg_max_count nor copies into mNoticeAndHornList, and it raises
    /// EVENT_GUIDE_CHAT_INFO_UPDATE instead of EVENT_INFO_UPDATE.
    /// </summary>
    private void dealChatListInfo()
    {
        if (isAdded)
        {
            return;
        }
        // The flag is raised before the emptiness check, so an empty response also counts as
        // merged.
        isAdded = true;

        int showCount = guildChatList.Count;
        if (showCount < 1)
        {
            return;
        }

        ChatInfo chatInfo;
        CarBandChatTxtInfo listInfo;
        List<ChatInfo> tempInfoList = new List<ChatInfo>();
        for (int i = 0; i < showCount; i++)
        {
            listInfo = guildChatList[i];
            chatInfo = getChatInfoInPool();
            chatInfo.chat_type = ChatType.kGangChat;
            chatInfo.sender_idx = listInfo.sender_id;
            chatInfo.chat_txt = listInfo.chat_txt;
            chatInfo.sender_name = listInfo.sender_name;
            tempInfoList.Add(chatInfo);
        }
        // Inserting the block at index 0 keeps ascending time order: buffered times 100 and 200
        // ahead of a live message at 300 give [100, 200, 300].
        mGuildChatInfoList.InsertRange(0, tempInfoList);

        SendEvent(GameEvent.EventChat.EVENT_GUIDE_CHAT_INFO_UPDATE);
    }

    private bool isShowTip = false;
    /// <summary>
    /// Runs once per instance, because isShowTip is never lowered here: posts one random tip as a
    /// notice line, requests offline guild messages once, then passes the charge bill list to
    /// ShopDataManager.
    /// </summary>
    public void showChatTip()
    {
        if (isShowTip)
        {
            return;
        }
        isShowTip = true;

        List<TipConfigInfo> tipList = DataConfigTip.Singleton().getChatTipList();
        // UnityEngine.Random.Range with ints excludes the upper bound, so index falls in 0 to
        // Count - 1.
        int index = Random.Range(0, tipList.Count);
        TipConfigInfo tempInfo = tipList[index];


        ChatInfo info = getChatInfoInPool();
        info.chat_type = ChatType.kNoticeChat;
        info.sender_idx = 0;
        info.chat_txt = tempInfo.text;
        info.sender_name = string.Empty;
        insertChatInfo(info);

		// Guarded both here and by isReqGuildChatList inside ReqGuildChatList, so the request goes
		// out at most once.
		if (!isReqGuildChat) {
			Singleton ().ReqGuildChatList ();
			isReqGuildChat = true;
		}

        ShopDataManager.checkTecentBillList(ShopDataManager.getChargeBillList());
    }

    /// <summary>
    /// 克隆聊天相关信息数据
    /// </summary>
    /// <param name="from">聊天信息来源</param>
    /// <param name="to">聊天信息目标</param>
    private void cloneInfoToInfo(ChatInfo from, ChatInfo to)
    {
        to.chat_type = from.chat_type;
        to.sender_idx = from.sender_idx;
        to.chat_txt = from.chat_txt;
        to.sender_name = from.sender_name;
        to.chat_size = from.chat_size;
        to.guild_idx = from.guild_idx;
        to.notice_info = from.notice_info;
    }

    /// <summary>
    /// isReqGuildChatList guards ReqGuildChatList itself; isReqGuildChat guards the call from
    /// showChatTip. Neither is reset in this class.
    /// </summary>
    private bool isReqGuildChatList = false;
    private bool isReqGuildChat = false;
     
    /// <summary>
    /// 插入聊天信息
    /// </summary>
    /// <param name="info">聊天信息对象</param>
    public void insertChatInfo(ChatInfo info, bool needF = false)
    {
        switch (info.chat_type)
        {
            case ChatType.kWorldChat:
                {
                    mWorldChatInfoList.Add(info);
                    ChatInfo noticeInfo = getChatInfoInPool();
                    cloneInfoToInfo(info, noticeInfo);
                    mNoticeAndHornList.Add(noticeInfo);
                    // Trimming happens after adding: the 51st entry pushes index 0 back into the
                    // pool, leaving 50.
                    if (mWorldChatInfoList.Count > msg_max_count)
                    {
                        putChatInfoIntoPool(mWorldChatInfoList[0]);
                        mWorldChatInfoList.RemoveAt(0);
                    }
                }

                break;
            case ChatType.kWorldHornChat:
                {
                    mWorldChatInfoList.Add(info);
                    ChatInfo noticeInfo = getChatInfoInPool();
                    cloneInfoToInfo(info, noticeInfo);
                    mNoticeAndHornList.Add(noticeInfo);
                    if (mWorldChatInfoList.Count > msg_max_count)
                    {
                        putChatInfoIntoPool(mWorldChatInfoList[0]);
                        mWorldChatInfoList.RemoveAt(0);
                    }
                }

                break;
            case ChatType.kNoticeChat:
                {
                    mWorldChatInfoList.Add(info);
                    ChatInfo noticeInfo = getChatInfoInPool();
                    cloneInfoToInfo(info, noticeInfo);
                    mNoticeAndHornList.Add(noticeInfo);
                    if (mWorldChatInfoList.Count > msg_max_count)
                    {
                        putChatInfoIntoPool(mWorldChatInfoList[0]);
                        mWorldChatInfoList.RemoveAt(0);
                    }
                }

                break;
            case ChatType.kSysChat:
                {
                    mWorldChatInfoList.Add(info);
                    ChatInfo noticeInfo = getChatInfoInPool();
                    cloneInfoToInfo(info, noticeInfo);
                    mNoticeAndHornList.Add(noticeInfo);
                    if (mWorldChatInfoList.Count > msg_max_count)
                    {
                        putChatInfoIntoPool(mWorldChatInfoList[0]);
                        mWorldChatInfoList.RemoveAt(0);
                    }
                }

                break;
            case ChatType.kFriendChat:
                {
                    mFriendChatInfoList.Add(info);
                    ChatInfo noticeInfo = getChatInfoInPool();
                    cloneInfoToInfo(info, noticeInfo);
                    mNoticeAndHornList.Add(noticeInfo);
                    if (mFriendChatInfoList.Count > msg_max_count)
                    {
                        putChatInfoIntoPool(mFriendChatInfoList[0]);
                        mFriendChatInfoList.RemoveAt(0);
                    }
                    // Only friend messages play the message sound.
                    SoundManager.Singleton().m_SoundEffect.Play("Message_tip");
                }
                break;
            case ChatType.kGangChat:
                {
                    // Trimming happens before adding: at 50 entries the oldest is recycled, so the
                    // list holds 50 after the insert.
                    if (mGuildChatInfoList.Count > msg_max_count-1)
                    {
                        putChatInfoIntoPool(mGuildChatInfoList[0]);
                        mGuildChatInfoList.RemoveAt(0);
                    }
                    // needF puts the entry at the front and skips the combined-list copy, matching
                    // how dealChatListInfo prepends history.
                    if(needF)
                    {
                        mGuildChatInfoList.Insert(0, info);
                    }
                    else
                    {
                        mGuildChatInfoList.Add(info);
                        ChatInfo noticeInfo = getChatInfoInPool();
                        cloneInfoToInfo(info, noticeInfo);
                        mNoticeAndHornList.Add(noticeInfo);
                    }
                }

                break;
        }

        // The stored list entry itself is the event payload, so listeners see the same object that
        // later trimming may recycle.
        lastChatInfo = info;
        SendEvent(GameEvent.EventChat.EVENT_INFO_UPDATE,info);
    }


    /// <summary>
    /// 请求车队离线消息
    /// </summary>
    public void ReqGuildChatList()
    {
		if (isReqGuildChatList) {
			return;
		}
		isReqGuildChatList = true;

        LogManager.Log("请求车队离线消息");

        ReqCarBandChatList msg = new ReqCarBandChatList();
        SendEvent(WebEvent.kMSGIDX_REQ_CAR_BAND_CHAT_LIST, msg);
    }

    /// <summary>
    /// Sends a request of the given notice type on every call, with no guard or cooldown.
    /// </summary>
    public void ReqNoticeSys(int type)
    {


        LogManager.Log("请求公告测试消息");

        ReqNoticeSystem msg = new ReqNoticeSystem();
        msg.type = (NoticeSystemType)type;

        SendEvent(WebEvent.kMSGIDX_REQ_NOTICE_SYSTEM, msg);
    }

    /// <summary>
    /// 发送聊天消息
    /// </summary>
    public void SendMsg(string text , ChatType type)
    {
        LogManager.Log("send btn clicked!");

        // The out argument overwrites text with the filtered result.
        DataConfigForbidden.Singleton().ContainForbiddenWords(text, out text);

        if (!string.IsNullOrEmpty(text))
        {
            ushort slot = 0;
            HornType hornType = HornType.kUse;
            // For horn messages, an owned item's slot is used with kUse; with none, kBuyUse is
            // chosen if a purchase is allowed, leaving slot 0; otherwise the method returns
            // without sending or starting a cooldown.
            if (type == ChatType.kWorldHornChat)
            {
                List<DataItemInfo> hornList = DataUserManager.Singleton().GetItemDataManager().GetItemList(16001u);
                if (hornList.Count > 0)
                {
                    slot = hornList[0].slot;
                    hornType = HornType.kUse;
                }
                else
                {
                    if (ShopDataManager.Singleton().canBuyLaba())
                    {
                        hornType = HornType.kBuyUse;
                    }
                    else
                    {
                        return;
                    }

                }
            }
            // The terminator is appended before encoding, so chat_size counts it: "hi" becomes 3
            // bytes, and two CJK characters become 3 + 3 + 1 = 7 bytes in UTF-8.
            text = text+"\0";
            ReqChat req = new ReqChat();
            req.chat_type = type;
            req.receiver_idx = 0;
            req.chat_txt = Encoding.UTF8.GetBytes(text);
            req.chat_size = (ushort)req.chat_txt.Length;
            req.horn_type = hornType;
            req.slot = slot;
            req.ToBin();
            SendEvent(WebEvent.kMSGIDX_REQ_CHAT, req);
			setCDTime (type);
        }

       
    }

    /// <summary>
    /// Builds one colour-tagged line of channel label, sender name and text, with each tag closed
    /// by "[-]" and followed by a space. Null input returns an empty string; non-null input also
    /// becomes lastChatInfo.
    /// </summary>
    public string getChatInfoString(ChatInfo info)
    {
        string resultString = string.Empty;
        //[946D15][11014][-]：[4e8736]123[-]
        lastChatInfo = info;
        if (lastChatInfo != null)
        {
            resultString += getTextColorByType(lastChatInfo.chat_type) + getNameByType(lastChatInfo.chat_type) + "[-] ";
            resultString += getTextColorByType(lastChatInfo.chat_type) + lastChatInfo.sender_name + "[-] ";
            //find {100303,304}
            int startPos = 0;
            int endPos = 0;
            string tempRes;
            string tempString = lastChatInfo.chat_txt;

            // Matches one or more digits in braces, such as "{12}"; text with a comma inside the
            // braces, as in the example above, does not match and is kept.
            string pattern = @"\{\d\d*\}";
            MatchCollection colletion = Regex.Matches(lastChatInfo.chat_txt, pattern);
            string result;
            string newChatTxt = string.Empty;
            if (colletion.Count > 0)
            {
                // Each match is searched in the remaining text and cut out with everything before
                // it kept. Example: "a{12}b{3}c" first keeps "a" and leaves "b{3}c", then keeps
                // "b" and leaves "c", giving "abc".
                foreach (Match item in colletion)
                {
                    result = item.Value;
                    startPos = tempString.IndexOf(result);
                    endPos = startPos + result.Length;
                    if (startPos > -1)
                    {
                        tempRes = tempString.Substring(0, startPos);
                        if (!string.IsNullOrEmpty(tempRes))
                        {
                            newChatTxt += tempRes;
                        }


                        if (!string.IsNullOrEmpty(result))
                        {
                            tempString = tempString.Substring(endPos);
                        }
                    }

                }
                newChatTxt += tempString;
            }
            else
            {
                newChatTxt += lastChatInfo.chat_txt;
            }
            resultString += getTextColorByType(lastChatInfo.chat_type) + newChatTxt + "[-] ";
        }

        return resultString;
    }

    /// <summary>
    /// Unlisted competition types give an empty string.
    /// </summary>
    public static string getCompetitionNameByType(CompetitionType type)
    {
        string reString = string.Empty;

        switch (type)
        {
            case CompetitionType.kCareer:
                reString = Localization.Get("RACE_CAREER_COMPETITION", true);
                break;
            case CompetitionType.kDrivingMaster:
                reString = Localization.Get("RACE_MASTER_COMPETITION", true);
                break;
            case CompetitionType.kGoldCup:
                reString = Localization.Get("RACE_GOLD_COMPETITION", true);
                break;
            case CompetitionType.kSpeedDiamond:
                reString = Localization.Get("RACE_CLASSICAL_COMPETITION", true);
                break;
            case CompetitionType.kRace:
                reString = Localization.Get("RACE_RELAY_COMPETITION", true);
                break;
            case CompetitionType.kFights:
                reString = Localization.Get("RACE_REWARD_COMPETITION", true);
                break;
            case CompetitionType.kCarGroup:
                reString = Localization.Get("RACE_CARTEAM_COMPETITION", true);
                break;
            case CompetitionType.kOnline:
                reString = Localization.Get("RACE_ONLINE_COMPETITION", true);
                break;
            default:
                break;
        }

        return reString;
    }

	/// <summary>
	/// Returns the opening colour tag for a channel; system and notice share one tag, and unlisted
	/// types fall back to the friend-channel tag.
	/// </summary>
	public static string getTextColorByType(ChatType type)
	{
        switch (type)
        {
			
            case ChatType.kWorldChat:
                return "[947a1b]";
            case ChatType.kFriendChat:
                return "[4e8736]";
            case ChatType.kGangChat:
                return "[9d2c32]";
            case ChatType.kSysChat:
                return "[fff681]";
            case ChatType.kWorldHornChat:
                return "[982f34]";
            case ChatType.kNoticeChat:
                return "[fff681]";
            default:
                return "[4e8736]";
        }
	}

    /// <summary>
    /// Name tag used by fillItem for system, horn and notice rows.
    /// </summary>
    public static string getSysNameColor()
    {
        return "[9a6e15]";
    }

    /// <summary>
    /// Compares against the logged-in user's ID: one tag for the local user, another for everyone
    /// else. getNameColorByUseID returns the same pair.
    /// </summary>
    public static string getTextColorByUseID(uint userId)
    {
        if(userId == DataUserManager.Singleton().GetUserInfo().ID)
        {
            return "[73c7ff]";
        }
        else
        {
            return "[ffffff]";
        }
    }

    public static string getNameColorByUseID(uint userId)
    {
        if (userId == DataUserManager.Singleton().GetUserInfo().ID)
        {
            return "[73c7ff]";
        }
        else
        {
            return "[ffffff]";
        }
    }

    /// <summary>
    /// Wraps a localized channel label in 【】; unlisted types reuse the world-channel key.
    /// </summary>
    public static string getNameByType(ChatType type)
    {
        switch (type)
        {
            case ChatType.kWorldChat:
                return "【"+Localization.Get("CHAT_7",true)+"】";
            case ChatType.kWorldHornChat:
                return "【" + Localization.Get("CHAT_8", true) + "】";
            case ChatType.kNoticeChat:
                return "【" + Localization.Get("CHAT_9", true) + "】";
            case ChatType.kSysChat:
                return "【" + Localization.Get("CHAT_10", true) + "】";
            case ChatType.kFriendChat:
                return "【" + Localization.Get("CHAT_11", true) + "】";
            case ChatType.kGangChat:
                return "【" + Localization.Get("CHAT_12", true) + "】";
            default:
                return "【" + Localization.Get("CHAT_7", true) + "】";
        }
    }

    /// <summary>
    /// Messages from the local user show a localized label instead of the sender's name.
    /// </summary>
    public static string getNameByInfo(ChatInfo info)
    {
        if(info.sender_idx == DataUserManager.Singleton().GetUserInfo().ID)
        {
            return "【" + Localization.Get("CHAT_13", true) + "】"; 
        }
        else
        {
            return "【" + info.sender_name + "】";
        }
    }

    /// <summary>
    /// World and friend cooldowns come from DataConfigGame, gang and horn are fixed at 5 seconds,
    /// and every other channel is 0, for which getCDByType always returns 0.
    /// </summary>
    public static float getCDTimeByType(ChatType type)
    {
        switch (type)
        {
            case ChatType.kWorldChat:
                return (float)DataConfigGame.WorldInterval;
            case ChatType.kFriendChat:
                return (float)DataConfigGame.FirendInterval;
            case ChatType.kGangChat:
                return 5.0f;
            case ChatType.kWorldHornChat:
                return 5.0f;
            default:
                return 0.0f;
        }
    }
    /// <summary>
    /// Sets a list cell's colours, name label and text from one entry; null leaves the cell
    /// unchanged. System, horn and notice rows use fixed labels and the system name tag, other rows
    /// colour by whether the sender is the local user.
    /// </summary>
    public static void fillItem(ChatItem cell,ChatInfo info,bool isNotice = false)
    {
        if (info == null)
            return;
        if (info.chat_type == ChatType.kSysChat)
        {
            cell.nameColor = getSysNameColor();
            cell.infoColor = getTextColorByType(info.chat_type);
            // Must run before the text is read below, because it writes chat_txt and the sender
            // fields into the entry.
            getNoticeMsg(info);
            cell.nameText = "【" + Localization.Get("CHAT_10", true) + "】";
        }
        else if (info.chat_type == ChatType.kWorldHornChat)
        {
            cell.nameColor = getSysNameColor();
            cell.infoColor = getTextColorByType(info.chat_type);
            cell.nameText = "【" + Localization.Get("CHAT_8", true) + "】" + getNameByInfo(info);
        }
        else if (info.chat_type == ChatType.kNoticeChat)
        {
            cell.nameColor = getSysNameColor();
            cell.infoColor = getTextColorByType(info.chat_type);
            cell.nameText = "【" + Localization.Get("CHAT_9", true) + "】";
        }
        else
        {
            cell.nameColor = getNameColorByUseID(info.sender_idx);
            cell.infoColor = getTextColorByUseID(info.sender_idx);
            cell.nameText = getNameByInfo(info);
        }
        // A leading space separates the text from the name label.
        string resultStr = " " + info.chat_txt;

        cell.text = resultStr;
    }

    /// <summary>
    /// Picks a localized template by notice type and fills XX, YY and ZZ with the player name, car
    /// name, level, star count or time values from the matching sub-record. Types that carry a
    /// player also copy its name and ID into the entry. Results are written into the entry in
    /// place; unlisted types, and skill notices with no driver config, leave chat_txt unchanged.
    /// Requires notice_info to be set.
    /// </summary>
    public static void getNoticeMsg(ChatInfo chatInfo)
    {
        RepNoticeSystem sysInfo = chatInfo.notice_info;
        CarConfigInfo carInfo;
        string rsString = string.Empty;
        switch(sysInfo.type)
        {
            case NoticeSystemType.kBuyCar:
                chatInfo.sender_name = sysInfo.m_NscBuyCar.char_name;
                chatInfo.sender_idx = sysInfo.m_NscBuyCar.char_idx;
                carInfo = DataConfigCar.Singleton().getCarConfigInfo(sysInfo.m_NscBuyCar.car_item_idx);
                rsString = Localization.Get("CHAT_14", true);
                rsString = rsString.Replace("XX", chatInfo.sender_name);
                rsString = rsString.Replace("YY", carInfo.Name);
                chatInfo.chat_txt = rsString;
                break;
            case NoticeSystemType.kCarMaxCount:
                chatInfo.sender_name = sysInfo.m_NscCollectCarCountMax.char_name;
                chatInfo.sender_idx = sysInfo.m_NscCollectCarCountMax.char_idx;
                rsString = Localization.Get("CHAT_15", true);
                rsString = rsString.Replace("XX", chatInfo.sender_name);
                chatInfo.chat_txt = rsString;
                break;
            case NoticeSystemType.kMainUnitQuality:
                chatInfo.sender_name = sysInfo.m_NscMainThingLevel.char_name;
                chatInfo.sender_idx = sysInfo.m_NscMainThingLevel.char_idx;
                rsString = Localization.Get("CHAT_16", true);
                rsString = rsString.Replace("XX", chatInfo.sender_name);
                // sub_type is 1-based: 1 maps to index 0 and MAIN_UNIT_1, and values outside 1 to
                // 5 give an empty name.
                rsString = rsString.Replace("YY", getMainUnitName((int)sysInfo.m_NscMainThingLevel.sub_type-1));
                chatInfo.chat_txt = rsString;
                break;
            case NoticeSystemType.kCarMainUnitMaxQuality:
                chatInfo.sender_name = sysInfo.m_NscAllMainThingLevel.char_name;
                chatInfo.sender_idx = sysInfo.m_NscAllMainThingLevel.char_idx;
                carInfo = DataConfigCar.Singleton().getCarConfigInfo(sysInfo.m_NscAllMainThingLevel.car_item_idx);
                rsString = Localization.Get("CHAT_17", true);
                rsString = rsString.Replace("XX", chatInfo.sender_name);
                rsString = rsString.Replace("YY", carInfo.Name);
                chatInfo.chat_txt = rsString;
                break;
            case NoticeSystemType.kPartsQuality:
                chatInfo.sender_name = sysInfo.m_NscPartsLevel.char_name;
                chatInfo.sender_idx = sysInfo.m_NscPartsLevel.char_idx;
                rsString = Localization.Get("CHAT_18", true);
                rsString = rsString.Replace("XX", chatInfo.sender_name);
                rsString = rsString.Replace("YY", getPartName((int)sysInfo.m_NscPartsLevel.sub_type-1));
                rsString = rsString.Replace("ZZ", sysInfo.m_NscPartsLevel.star.ToString());
                chatInfo.chat_txt = rsString;
                break;
            case NoticeSystemType.kSkillQuality:
                // The skill index is read as a UnitModType, mapped to a drive type, and combined
                // with the level to find the driver config.
                int     skillType = ProfileDataManager.Instance.GetDriveType((UnitModType)(sysInfo.m_NscSkillLevel.skill_idx));
			    DriverConfigInfo driverLvInfo = DataConfigDriver.Singleton().GetConfigDriverWithType((uint)skillType , sysInfo.m_NscSkillLevel.level);
                chatInfo.sender_name = sysInfo.m_NscSkillLevel.char_name;
                chatInfo.sender_idx = sysInfo.m_NscSkillLevel.char_idx;
                if (driverLvInfo != null)
                {
                    rsString = Localization.Get("CHAT_19", true);
                    rsString = rsString.Replace("XX", chatInfo.sender_name);
                    rsString = rsString.Replace("YY", driverLvInfo.Name);
                    rsString = rsString.Replace("ZZ", sysInfo.m_NscSkillLevel.level.ToString());
                    chatInfo.chat_txt = rsString;
                }
                break;
            case NoticeSystemType.kCarGalleryFullStar:
                chatInfo.sender_name = sysInfo.m_NscCareerAllMaxStar.char_name;
                chatInfo.sender_idx = sysInfo.m_NscCareerAllMaxStar.char_idx;
                rsString = Localization.Get("CHAT_20", true);
                rsString = rsString.Replace("XX", chatInfo.sender_name);
                chatInfo.chat_txt = rsString;
                break;
            case NoticeSystemType.kVIPLevel:
                chatInfo.sender_name = sysInfo.m_NscVipLevel.char_name;
                chatInfo.sender_idx = sysInfo.m_NscVipLevel.char_idx;
                rsString = Localization.Get("CHAT_21", true);
                rsString = rsString.Replace("XX", chatInfo.sender_name);
                rsString = rsString.Replace("YY", sysInfo.m_NscVipLevel.vip_level.ToString());
                chatInfo.chat_txt = rsString;
                break;
            case NoticeSystemType.kServerInMaintain:
                chatInfo.chat_txt = Localization.Get("CHAT_22", true);
                break;
            case NoticeSystemType.kMaintainBullet:
                rsString = Localization.Get("CHAT_23", true);
                string s1 = TimeUtils.GetTimeFormat(sysInfo.m_NscServicingBulletin.minute_close);
                string s2 = TimeUtils.GetTimeFormat(sysInfo.m_NscServicingBulletin.start_time_minute);
                rsString = rsString.Replace("XX", s1);
                rsString = rsString.Replace("YY", s2);
                chatInfo.chat_txt = rsString;
                break;
            case NoticeSystemType.kLottery:
                rsString = Localization.Get("CHAT_24", true);
                chatInfo.sender_name = sysInfo.m_NscIndiana.char_name;
                chatInfo.sender_idx = sysInfo.m_NscIndiana.char_idx;
                rsString = rsString.Replace("XX", chatInfo.sender_name);
                chatInfo.chat_txt = rsString;
                break;
            case NoticeSystemType.kGalaRankAward:
                rsString = Localization.Get("CHAT_25", true);
                // Unlisted rank types leave XX replaced with an empty string.
                rsString = rsString.Replace("XX", getCompetitionNameByType(sysInfo.m_NscRankAward.rank_type));
                chatInfo.chat_txt = rsString;
                break;
            case NoticeSystemType.kPvpLevelUp:
                rsString = Localization.Get("CHAT_28", true);
                // car_level 1 to 6 becomes a letter grade; any other value gives an empty string.
                rsString = rsString.Replace("XX", ChatDataManager.getCarQuiltyName(sysInfo.m_NscPVPType_13.car_level));
                chatInfo.chat_txt = rsString;
                break;
            case NoticeSystemType.kGroupLevelUp:
                rsString = Localization.Get("CHAT_29", true);
                rsString = rsString.Replace("XX", sysInfo.m_NscGroupLevel.group_name);
                rsString = rsString.Replace("YY", sysInfo.m_NscGroupLevel.group_level.ToString());
                chatInfo.chat_txt = rsString;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Maps 1 to 6 onto C, B, A, S, SS and SSS; anything else returns an empty string.
    /// </summary>
    public static string getCarQuiltyName(int type)
    {
        string reString = string.Empty;
        switch (type)
        {
            case 1:
                reString = "C";
                break;
            case 2:
                reString = "B";
                break;
            case 3:
                reString = "A";
                break;
            case 4:
                reString = "S";
                break;
            case 5:
                reString = "SS";
                break;
            case 6:
                reString = "SSS";
                break;
            default:
                break;
        }

        return reString;
    }

    /// <summary>
    /// Indices 0 to 4 map to the MAIN_UNIT keys; other values return an empty string.
    /// </summary>
    public static string getMainUnitName(int pos)
    {
        string resultLv = string.Empty;
        switch (pos)
        {
            case 0:
                resultLv = Localization.Get("MAIN_UNIT_1", true);
                break;
            case 1:
                resultLv = Localization.Get("MAIN_UNIT_2", true);
                break;
            case 2:
                resultLv = Localization.Get("MAIN_UNIT_3", true);
                break;
            case 3:
                resultLv = Localization.Get("MAIN_UNIT_4", true);
                break;
            case 4:
                resultLv = Localization.Get("MAIN_UNIT_5", true);
                break;
        }
        return resultLv;
    }

    /// <summary>
    /// Indices 0 to 4 map to the SUB_UNIT keys; other values return an empty string.
    /// </summary>
    public static string getPartName(int pos)
    {
        string reString = string.Empty;
        switch (pos)
        {
            case 0:
                reString = Localization.Get("SUB_UNIT_1", true);
                break;
            case 1:
                reString = Localization.Get("SUB_UNIT_2", true);
                break;
            case 2:
                reString = Localization.Get("SUB_UNIT_3", true);
                break;
            case 3:
                reString = Localization.Get("SUB_UNIT_4", true);
                break;
            case 4:
                reString = Localization.Get("SUB_UNIT_5", true);
                break;
        }

        return reString;
    }
}

/// <summary>
/// Orders guild messages by ascending send_time through the difference of the two times: x at 200
/// and y at 100 give 100, placing x after y.
/// </summary>
public class GuildChatInfoSort : IComparer<CarBandChatTxtInfo>
{
    public int Compare(CarBandChatTxtInfo x, CarBandChatTxtInfo y)
    {
        return (int)(x.send_time - y.send_time);
    }
}
