/*
 * Keeps the client-side cache of friends, of other players' formation entries and of looked-up
 * player names and pictures, filling it from server replies that arrive as events and answering
 * queries from the rest of the game. Handlers registered in OnEnable write into the dictionaries
 * and set the isChange, friendPersonChange and globalCarrerUpdate flags, and GetFriends and
 * GetGlobalPlayerCarrerList rebuild their cached lists only while those flags are set. Most
 * outgoing requests go through FriendsNetManager after a Can check that may show a tip. Names and
 * pictures of unknown players are queued by id and sent in one batch only after a level has
 * finished loading, and each id leaves the queue when its reply arrives. FriendInfo holds one
 * player's row and a present timer that a five-second poll resets.
 */
using UnityEngine;
using System.Collections.Generic;
using static zenvodor.protocol.ss2c;
using static zenvodor.protocol.c2ss;
using zenvodor.app.unit;
using zenvodor.app.scene;
using zenvodor.app.girl;
using static GameEvent;

/// <summary>
/// Single instance reached through Instance, which the constructor assigns, so the most recently
/// constructed manager wins.
/// </summary>
public class FriendsDataManager : DataUserBase
{
    /// <summary>
    /// Built lazily by GetSelfInfo and set back to null by SetIsInit(false), so identity fields are
    /// read again after a reset.
    /// </summary>
    FriendInfo m_selfInfo;

    /// <summary>
    /// Set after the first Tencent reply is handled so later replies are ignored; cleared only by
    /// SetIsInit(false).
    /// </summary>
    private bool getTencentFriends;
    /// <summary>
    /// Set when the last chunk of the friend list arrives and cleared by SetIsInit(false).
    /// </summary>
    private bool getGameFriends;

    //player global data
    private bool reqRunning;
    /// <summary>
    /// True from a level-finish event until total logout; queued name lookups are sent only while
    /// it is true.
    /// </summary>
    private bool sceneFinish;
    /// <summary>
    /// True while checkSceneFinish is being polled, so addToReqList starts at most one polling
    /// loop.
    /// </summary>
    private bool isCheckSceneFinish;

    /// <summary>
    /// Name and picture per char id; the first entry received for an id is kept and later ones are
    /// ignored.
    /// </summary>
    private Dictionary<uint, playerGlobalData> m_playerDic = new Dictionary<uint, playerGlobalData>();
    /// <summary>
    /// Ids whose name lookup is pending; key and value are both the id, and presence alone tells
    /// addToReqList the id is already queued.
    /// </summary>
    private Dictionary<uint, uint> m_playerReqDic = new Dictionary<uint, uint>();

    /// <summary>
    /// Friends keyed by char_idx; once the list is finished it also holds the player's own entry,
    /// so its count includes self.
    /// </summary>
    public Dictionary<uint, FriendInfo> m_friendsDic = new Dictionary<uint, FriendInfo>();
    /// <summary>
    /// Entries from the global formation index, merged with friends by GetGlobalPlayerCarrerList.
    /// </summary>
    private Dictionary<uint, FriendInfo> m_globalPlayerCarrerDic = new Dictionary<uint, FriendInfo>();
    /// <summary>
    /// Cached merge of friends and global entries; a rebuild empties the old list object and
    /// replaces it with a new one.
    /// </summary>
    private List<FriendInfo> m_globalPlayerCarrerList = new List<FriendInfo>();

    /// <summary>
    /// Replaced by a reference to the dictionary held by the IxvoNoThirdParty singleton rather than
    /// filled here.
    /// </summary>
    private Dictionary<uint, TencentUserInfoDetail> m_txFriendsDic = new Dictionary<uint, TencentUserInfoDetail>();
    /// <summary>
    /// Snapshot returned by GetFriends; refilled in place, so callers holding it see each rebuild.
    /// </summary>
    private List<FriendInfo> m_friendList = new List<FriendInfo>();
    /// <summary>
    /// Dirty flag for m_friendList; any handler that changes friends or present state sets it, as
    /// does the timer poll.
    /// </summary>
    private bool isChange = true;

    /// <summary>
    /// friendPersonChange marks the friend half and globalCarrerUpdate the global half of the
    /// merged list; either one forces a rebuild.
    /// </summary>
    bool friendPersonChange = true;
    bool globalCarrerUpdate = true;
    /// <summary>
    /// True until the first level finishes after start or logout; that first finish sends a random
    /// city change.
    /// </summary>
    private bool isFrist = true;

    public FriendsDataManager()
    {
        m_instance = this;
    }

    private static FriendsDataManager m_instance = null;
    public static FriendsDataManager Instance
    {
        get { return m_instance; }
    }

    /// <summary>
    /// Passing false clears friend, global and Tencent data and sets every dirty flag so the next
    /// getter rebuilds; passing true only forwards to the base class.
    /// </summary>
    public override void SetIsInit(bool IsInit)
    {
        base.SetIsInit(IsInit);
        if (IsInit)
            return;

        m_friendsDic.Clear();
        m_globalPlayerCarrerDic.Clear();
        m_globalPlayerCarrerList.Clear();
        m_txFriendsDic.Clear();
        isChange = true;
        friendPersonChange = true;
        m_selfInfo = null;
        getTencentFriends = false;
        getGameFriends = false;
        globalCarrerUpdate = true;
    }

    /// <summary>
    /// Runs every five seconds; GetFriends is called first so m_friendList is current before it is
    /// indexed by that count, and each friend whose present timer expired marks the list dirty and
    /// raises EVENT_FRIEND_UPDATE with its id.
    /// </summary>
    private void UpdateFriendTime()
    {
        bool friendChanged = false;
        int length = GetFriends().Count;
        for (int i = 0; i < length; ++i)
        {
            friendChanged = m_friendList[i].Update();
            if (friendChanged)
            {
                isChange = true;
                SendEvent(GameEvent.EventFriend.EVENT_FRIEND_UPDATE, m_friendList[i].char_idx);
            }
        }
    }

    void OnEnable()
    {
        // Unity finds the method by its string name, first after five seconds and then every five;
        // renaming UpdateFriendTime silently stops the timer.
        InvokeRepeating("UpdateFriendTime", 5, 5);
        // Each handler registered here has a matching UnRegistEvent in OnDisable; add or remove
        // them in pairs.
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_FRIEND_DETAIL_INFO, OnHandleFriendDetailInfo);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_FRIEND_OP_RESULT, OnHandleFriendOPResult);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_ROBOT_REP_PLAYER_DETAIL_INFO, OnHandlePlayerDetailInfo);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_PRESENT_RESULT, OnHandlePresentResult);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_PLAYER_CARRER_INDEX, OnHandleGlobalPlayerCarrerIndex);
        RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_FRIENDS_INFO_DETAIL, OnHandleRepTencentUserInfoDetail);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_FRIEND_BIG_AWARD_DATA, OnHandleDailyRewardRankInfo);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_NAME_INIT_LIST, OnHandleGlobalNameList);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleLevelFinish);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT, OnHandleLTotalLogout);
    }

    void OnDisable()
    {
        CancelInvoke("UpdateFriendTime");
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_FRIEND_DETAIL_INFO, OnHandleFriendDetailInfo);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_FRIEND_OP_RESULT, OnHandleFriendOPResult);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_ROBOT_REP_PLAYER_DETAIL_INFO, OnHandlePlayerDetailInfo);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_PRESENT_RESULT, OnHandlePresentResult);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_PLAYER_CARRER_INDEX, OnHandleGlobalPlayerCarrerIndex);
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_FRIENDS_INFO_DETAIL, OnHandleRepTencentUserInfoDetail);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_FRIEND_BIG_AWARD_DATA, OnHandleDailyRewardRankInfo);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_NAME_INIT_LIST, OnHandleGlobalNameList);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleLevelFinish);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT, OnHandleLTotalLogout);
    }

    // Response detail info of friends
    private object OnHandleFriendDetailInfo(object pSender)
    {
        // The friend list can arrive in several chunks; entries are merged by char_idx, a later
        // entry for the same id replacing the earlier one, and is_finished marks the last chunk.
        RepFriendListDetailList data = pSender as RepFriendListDetailList;

        if (data == null)
            return null;

        isChange = true;
        friendPersonChange = true;

        // Loops to data.num rather than the array length, skipping null slots.
        for (int i = 0; i < data.num; i++)
        {
            if (data.elems[i] == null)
                continue;

            FriendInfo info = new FriendInfo(data.elems[i]);
            m_friendsDic[info.char_idx] = info;
            LogManager.Log("[sam]" + i + " 好友信息 = " + info.char_idx );
        }
        // Only on the last chunk: take the Tencent dictionary, mark the manager initialised and
        // add the player's own entry if the server did not send one.
        if (data.is_finished != 0)
        {
            m_txFriendsDic = IxvoNoThirdParty.Singleton().m_UserId2TencentFriendInfoDetail;
            LogManager.Log("[Sam]腾讯好友数量 " + m_txFriendsDic.Count);
            LogManager.Log("好友信息列表  好友数量 = " + m_friendsDic.Count);
            getGameFriends = true;
            AddTencentFriends();
            SetIsInit(true);

            // Added after SetIsInit(true), which clears nothing, so the self entry stays and later
            // counts include it.
            FriendInfo selfInfo = GetSelfInfo();
            if (!m_friendsDic.ContainsKey(selfInfo.char_idx))
                m_friendsDic.Add(selfInfo.char_idx,selfInfo);
        }

        return null;
    }
    #region 全局玩家布阵信息
    // Response global PlayerCarrer
    private object OnHandleGlobalPlayerCarrerIndex(object pSender)
    {
        // Merged by char_idx like the friend list, but globalCarrerUpdate is set only on the last
        // chunk, so earlier chunks show up only if the friend half is also dirty.
        RepGlobalPlayerCarrer data = pSender as RepGlobalPlayerCarrer;
        if (data == null)
            return null;

        for (int i = 0; i < data.num; i++)
        {
            if (data.elems[i] == null)
                continue;

            FriendInfo info = new FriendInfo(data.elems[i]);
            m_globalPlayerCarrerDic[info.char_idx] = info;
        }

        if (data.is_finished != 0)
        {
            globalCarrerUpdate = true;
        }

        return null;
    }
    #endregion 全局玩家布阵信息

    #region 好友增删
    //The response of the add or remove friend
    private object OnHandleFriendOPResult(object pSender)
    {
        // Both dirty flags are set before the operation is checked, so rejected or unknown
        // operations still force the lists to rebuild.
        RepFriendOPResult data = pSender as RepFriendOPResult;
        if (data == null)
            return null;

        isChange = true;
        friendPersonChange = true;

        FriendlistForClient info = data.info;
        string tip = string.Empty;
        switch ((FriendOperatorType)data.opt_type)
        {
            case FriendOperatorType.AddFriend:
                // A duplicate add is logged and the existing entry kept unchanged.
                if(IsFriends(info.char_idx) == true)
                {
                    Debug.LogError("[sam][错误]服->添加玩家-->已经有此好友-->id = " + info.char_idx);
                }
                else
                {
                    FriendInfo friendInfo = new FriendInfo(info);
                    m_friendsDic[friendInfo.char_idx] = friendInfo;

                    // Tip is the colour-tagged name followed by localized text.
                    tip = "[00ff00]" + info.name + "[-]" + Localization.Get("FRIEND_1");
                    TipManager.Instance.ShowTip(tip);
                }
                    break;
            case FriendOperatorType.RemoveFriend:
                FriendInfo removeInfo;
                // The name is read from the cached entry before it is removed, since the tip needs
                // it afterwards.
                if (m_friendsDic.TryGetValue(info.char_idx, out removeInfo) == false)
                {
                    Debug.LogError("[sam][错误]服->删除玩家-->没有此好友-->id = " + info.char_idx);
                }
                else
                {
                    tip = Localization.Get("FRIEND_2") + "[00ff00]" + removeInfo.name + "[-]" + Localization.Get("FRIEND_3");
                    TipManager.Instance.ShowTip(tip);

                    m_friendsDic.Remove(info.char_idx);
                }
                    break;
        }
        return null;
    }

    /// <summary>
    /// Sends only if CanCarePlayer passes; isFinish is passed through to the network request
    /// unchanged.
    /// </summary>
    public void ReqCarePlayer(uint char_id, int isFinish = 1,bool showWarn = true)
    {
        if (CanCarePlayer(char_id,showWarn) == false)
            return;
        FriendsNetManager.Instance.ReqCarePlayer(char_id,isFinish);
    }
    #endregion 好友增删

    #region 取消特别关心功能
    /// <summary>
    /// Sends nothing yet: it shows a cost confirmation popup, and the check and request happen in
    /// OnCancelCare.
    /// </summary>
    public void ReqCancelCarePlayer(uint char_id,bool showWarn = true)
    {
        PopupCancelCareCostTip(char_id, showWarn);
    }
    #endregion 取消特别关心功能

    #region 赠送体力
    /// <summary>
    /// Sends only if CanGivePowerToPlayer passes, and that check may show its own tip.
    /// </summary>
    public void ReqGivePowerToPlayer(uint char_id,bool showWarn = true)
    {
        if (CanGivePowerToPlayer(char_id,showWarn) == false)
            return;

        FriendsNetManager.Instance.ReqGivePowerToPlayer(char_id);
    }
    #endregion 赠送体力

    #region 获取玩家详细信息
    /// <summary>
    /// CanReqGetPlayerDetail currently returns true for every id, so this always sends.
    /// </summary>
    public void ReqGetPlayerDetail(uint char_id,bool showWarn = true)
    {
        if (CanReqGetPlayerDetail(char_id, showWarn) == false)
            return;

        FriendsNetManager.Instance.ReqGetPlayerDetail(char_id);
    }
    #endregion 获取玩家详细信息

    #region 世界玩家信息
    /// <summary>
    /// A null or empty list is dropped without a request.
    /// </summary>
    public void ReqPlayerGlobalData(List<uint> id_list)
    {
        if (null == id_list || id_list.Count == 0)
            return;

        FriendsNetManager.Instance.ReqPlayerGlobalData(id_list);
    }
    #endregion 世界玩家信息

    #region 玩家城市切换
    public void ReqChangeCity(uint city_id)
    {
        FriendsNetManager.Instance.ReqChangeCity(city_id);
    }
    #endregion 玩家城市切换

    #region 玩家查找
    public void ReqSearchPlayer(uint char_id)
    {
        FriendsNetManager.Instance.ReqSearchPlayer(char_id);
    }
    #endregion 玩家查找

    #region 增删消息逻辑
    /// <summary>
    /// Refuses an existing friend or a full list; the count includes the self entry, so with a
    /// limit of 50, 49 friends plus self already reach it.
    /// </summary>
    public bool CanCarePlayer(uint char_id,bool showWarn = true)
    {
        string tip = string.Empty;
        if (IsFriends(char_id) == true)
        {
            if(showWarn)
            {
                tip = Localization.Get("FRIEND_4");
                TipManager.Instance.ShowTip(tip);
            }
            return false;
        }
        else if (m_friendsDic.Count >= DataConfigGame.Friend_Limit)
        {
            if (showWarn)
            {
                tip = Localization.Get("FRIEND_5")+"(" + DataConfigGame.Friend_Limit +")";
                TipManager.Instance.ShowTip(tip);
            }
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Requires the player to be a friend and the currency of type Friend_CostType to cover
    /// Friend_CancelCost, compared as ulong; with a cost of 20 and a balance of 19 it refuses.
    /// </summary>
    public bool CanCancelCarePlayer(uint char_id, bool showWarn = true)
    {
        string tip = string.Empty;
        if (!IsFriends(char_id))
        {
            if (showWarn)
            {
                tip = Localization.Get("FRIEND_6");
                TipManager.Instance.ShowTip(tip);
            }
            return false;
        }
        else if (DataUserManager.Singleton().GetUserInfo().GetValueByModeType((UnitModType)DataConfigGame.Friend_CostType) < (ulong)DataConfigGame.Friend_CancelCost)
        {
            if (showWarn)
            {
                tip = AwardTool.GetTypeName((uint)DataConfigGame.Friend_CostType) + Localization.Get("TXT_1");
                TipManager.Instance.ShowTip(tip);
            }
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Checks run in order: not a friend refuses; an expired timer (PresentResetTime zero) allows
    /// even if be_present or be_present_isFull is still set from before the next Update reset;
    /// otherwise already given or full refuses.
    /// </summary>
    public bool CanGivePowerToPlayer(uint char_id, bool showWarn = true)
    {
        string tip = string.Empty;
        FriendInfo info = GetFriendInfo(char_id);
        if (IsFriends(char_id)==false || info == null)
        {
            if (showWarn)
            {
                tip = Localization.Get("FRIEND_6");
                TipManager.Instance.ShowTip(tip);
            }
            return false;
        }
        else if (info.PresentResetTime == 0)
        {
            return true;
        }
        else if (info.be_present)
        {
            if (showWarn)
            {
                tip = Localization.Get("FRIEND_7");
                TipManager.Instance.ShowTip(tip);
            }
            return false;
        }
        else if (info.be_present_isFull)
        {
            if (showWarn)
            {
                tip = Localization.Get("FRIEND_8");
                TipManager.Instance.ShowTip(tip);
            }
            return false;
        }
        else
        {
            return true;
        }
    }

    public bool CanReqGetPlayerDetail(uint char_id, bool showWarn = true)
    {
        string tip = string.Empty;
        return true;
    }

    /// <summary>
    /// char_id and showWarn ride in an object array as the popup's user data and come back to
    /// OnCancelCare in the same order.
    /// </summary>
    private void PopupCancelCareCostTip(uint char_id, bool showWarn)
    {
        string info = Localization.Get("FRIEND_9") + DataConfigGame.Friend_CancelCost + AwardTool.GetTypeName((uint)DataConfigGame.Friend_CostType);
        TipManager.Instance.ShowTip(info, OnCancelCare, null, new object[] { char_id, showWarn });
    }

    /// <summary>
    /// Only button index 0 continues; the check runs again here because state may have changed
    /// while the popup was open.
    /// </summary>
    void OnCancelCare(int index, object vObj)
    {
        if (index == 0)
        {
            // The casts must match the array built in PopupCancelCareCostTip, element 0 a uint and
            // element 1 a bool, or they throw InvalidCastException.
            uint char_id = (uint)((object[])vObj)[0];
            bool showWarn = (bool)((object[])vObj)[1];
            if (CanCancelCarePlayer(char_id, showWarn) == false)
                return;
            FriendsNetManager.Instance.ReqCancelCarePlayer(char_id);
        }
    }
    #endregion 增删消息逻辑

    /// <summary>
    /// 根据id判断是否是好友
    /// </summary>
    /// <param name="char_id"></param>
    /// <returns></returns>
    public bool IsFriends(uint char_id)
    {
        return m_friendsDic.ContainsKey(char_id);
    }
    /// <summary>
    /// 通过id获取好友信息
    /// </summary>
    /// <param name="char_id"></param>
    /// <returns></returns>
    public FriendInfo GetFriendInfo(uint char_id)
    {
        if (m_friendsDic.ContainsKey(char_id))
        {
            return m_friendsDic[char_id];
        }
        return null;
    }
    /// <summary>
    /// 通过id获取好友名字 若非好友 返回 神秘玩家
    /// </summary>
    /// <param name="char_id"></param>
    /// <returns></returns>
    public string GetFriendName(uint char_id)
    {
        if (m_friendsDic.ContainsKey(char_id))
        {
            return m_friendsDic[char_id].name;
        }
        if(char_id == DataUserManager.Singleton().GetUserInfo().ID)
        {
            return DataUserManager.Singleton().GetUserInfo().UserName;
        }
        return "神秘玩家";
    }

    /// <summary>
    /// 获取好友列表
    /// </summary>
    /// <returns></returns>
    public List<FriendInfo> GetFriends()
    {
        if (!isChange)
            return m_friendList;

        m_friendList.Clear();
        foreach (FriendInfo info in m_friendsDic.Values)
        {
            m_friendList.Add(info);
        }
        isChange = false;
        return m_friendList;
    }

    /// <summary>
    /// 获取自己的玩家信息
    /// </summary>
    /// <returns></returns>
    public FriendInfo GetSelfInfo()
    {
        DataUserInfo userInfo = DataUserManager.Singleton().GetUserInfo();
        if (m_selfInfo == null)
        {
            m_selfInfo = new FriendInfo();
            m_selfInfo.char_idx = userInfo.ID;
            m_selfInfo.name = userInfo.UserName;
            m_selfInfo.pic_id = userInfo.pic_id;
        }
        m_selfInfo.cup = userInfo.cup;
        m_selfInfo.worth = userInfo.morale;
        m_selfInfo.bigRewardScore = GetBigRewardScore(userInfo.ID);
        m_selfInfo.classicScore = userInfo.classicalTotalScore;
        m_selfInfo.pvp_score = userInfo.pvp_score;
        m_selfInfo.pic_id = userInfo.pic_id;
        return m_selfInfo;
    }

    private string desByTencentInfo(TencentUserInfoDetail vInfo)
    {
        return "[sam]userId:" + vInfo.m_UserId + " name:" + vInfo.m_NickName + " picUrl:" + vInfo.m_PictrueUrl;
    }

    public uint GetBigRewardScore(uint user_id)
    {
        return DataUserManager.Singleton().GetUserInstance().GetBigRewardTotalScore(user_id);
    }

    /// <summary>
    /// 获取经典赛最高评分
    /// </summary>
    /// <returns></returns>
    public uint GetClassicScore()
    {
        return DataUserManager.Singleton().GetUserInstance().GetClaasicTotalScore(InstanceRuleType.GIRL_INSTANCE_NORMAL);
    }

    

    #region Web Rep Function

    /// <summary>
    /// op_type 0 raises the detail event and 1 the search event; any other value builds the info
    /// but sends nothing.
    /// </summary>
    private object OnHandlePlayerDetailInfo(object pSender)
    {
        RepPlayerDetailInfo data = pSender as RepPlayerDetailInfo;
        if (data == null)
            return null;

        PlayerDetailInfo info = new PlayerDetailInfo(data);
        if (data.op_type == 0)
        {
            SendEvent(GameEvent.EventFriend.EVENT_PLAYER_DETAIL_INFO, info);
        }
        else if (data.op_type == 1)
        {
            SendEvent(GameEvent.EventFriend.EVENT_SEARCH_PLAYER_INFO, info);
        }
        return null;
    }

    /// <summary>
    /// Success marks the friend as given with no tip; BeGivenFull sets the count to the configured
    /// maximum and marks full; AlreadyPresent marks given. Every other result only shows a tip.
    /// </summary>
    private object OnHandlePresentResult(object pSender)
    {
        RepPresentResult data = pSender as RepPresentResult;
        if (data == null)
            return null;

        FriendInfo info = GetFriendInfo(data.char_idx);
        isChange = true;
        bool showTip = true;
        switch (data.result)
        {
            case PresentResult.Success:
                if (info != null)
                    info.be_present = true;
                showTip = false;
                break;
            case PresentResult.BeGivenFull:
                if (info != null)
                {
                    info.be_present_energy_count = (byte)DataConfigGame.Friend_BeGivenCount;
                    info.be_present_isFull = true;
                }
                break;
            case PresentResult.AlreadyPresent:
                if (info != null)
                    info.be_present = true;
                break;
        }
        if (showTip)
        {
            // The tip key is the enum member's name, so renaming a PresentResult member changes
            // which text is looked up.
            string tip = Localization.Get(data.result.ToString());
            TipManager.Instance.ShowTipTxt(tip, 2);
        }
        return null;
    }

    /// <summary>
    /// Acts only on the finished chunk of the BigAward competition, then refreshes every friend's
    /// bigRewardScore from the user instance.
    /// </summary>
    private object OnHandleDailyRewardRankInfo(object arg)
    {
        RepFriendBigAwardDataList data = arg as RepFriendBigAwardDataList;
        if (data == null || data.is_finish != 1 || data.competition_type != CompetitionType.BigAward)
            return null;

        foreach (FriendInfo info in m_friendsDic.Values)
        {
            info.bigRewardScore = GetBigRewardScore(info.char_idx);
        }
        return null;
    }

    #endregion Web Rep Function

    /// <summary>
    /// 获取好友个数
    /// </summary>
    /// <returns></returns>
    public int GetFriendsCount()
    {
        return m_friendsDic.Count;
    }
    /// <summary>
    /// Subtracts one when the own entry is present: 12 entries including self give 11.
    /// </summary>
    public int getFriendsCountNotContainSelf()
    {
        if (IsFriends(DataUserManager.Singleton().GetUserInfo().ID))
        {
            return m_friendsDic.Count - 1;
        }
        return m_friendsDic.Count;
    }

    #region >>>>>>>>>>>>>>>>>>>>>>>>>>Satisfy conditions

    /// <summary>
    /// Builds a new list each call of friends, self excluded, whose sceneID equals the given scene.
    /// </summary>
    public List<FriendInfo> GetSatisfySceneFriends(uint sceneID)
    {

        List<FriendInfo> satisfyInfoList = new List<FriendInfo>();
        foreach (FriendInfo info in m_friendsDic.Values)
        {
            if (info.isSelf)
            {

            }
            else if (info.sceneID == sceneID)
            {
                satisfyInfoList.Add(info);
            }
        }
        return satisfyInfoList;
    }


    /// <summary>
    /// When either flag is set, copies the current friends and appends global entries whose id is
    /// not a friend, so friend data wins: friends {1,2} and global {2,3} give [1,2,3] with id 2
    /// from the friend entry.
    /// </summary>
    public List<FriendInfo> GetGlobalPlayerCarrerList()
    {
        if (!globalCarrerUpdate && !friendPersonChange)
            return m_globalPlayerCarrerList;
        globalCarrerUpdate = false;
        friendPersonChange = false;
        // Clearing before reassigning empties the old list object, so a caller still holding the
        // previous result sees it emptied.
        m_globalPlayerCarrerList.Clear();
        m_globalPlayerCarrerList = new List<FriendInfo>(GetFriends().ToArray());
        foreach (FriendInfo info in m_globalPlayerCarrerDic.Values)
        {
            if (m_friendsDic.ContainsKey(info.char_idx))
            { }
            else
            {
                m_globalPlayerCarrerList.Add(info);
            }
        }
        return m_globalPlayerCarrerList;
    }

    public List<FriendInfo> GetSatisfyScenePlayer(uint sceneID)
    {
        List<FriendInfo> satisfyInfoList = new List<FriendInfo>();
        // Iterates a copy of the merged list, so a rebuild during the loop does not affect it;
        // self is skipped.
        List<FriendInfo> temp = new List<FriendInfo>(GetGlobalPlayerCarrerList().ToArray());
        for (int i = 0; i < temp.Count; i++)
        {
            if (temp[i].isSelf)
                continue;
            if (temp[i].sceneID == sceneID)
            {
                satisfyInfoList.Add(temp[i]);
            }
        }
        return satisfyInfoList;
    }

    /// <summary>
    /// Pairs each configured girl type with the server entry at the same index, stopping early if
    /// the server array is shorter, and for unlocked entries builds a model id from MainID and a
    /// two-digit level.
    /// </summary>
    public List<ModelConfigInfo> GetGirlList(BinLookCarGirlData car_girl_data)
    {
        List<ModelConfigInfo> girl_list = new List<ModelConfigInfo>();

        if (null == car_girl_data || null == car_girl_data.look_girl_info)
            return girl_list;

        int count = DataConfigModel.Singleton().m_typeList.Count;
        for (int i = 0; i < count; i++)
        {
            if (i >= car_girl_data.look_girl_info.Length)
            {
                LogManager.LogError("The front end girl is config to exceed the server data");
                break;
            }
            LookCarGirlInfo info = car_girl_data.look_girl_info[i];
            if (State.kUnlock == info.isLock)
            {
                ModelConfigInfo typeinfo = DataConfigModel.Singleton().m_typeList[i];
                // MainID 12 with level 3 gives "12" + "03" = 1203, and level 15 gives 1215; levels
                // of 100 or more add three digits.
                string level_str = info.level.ToString().Length == 1 ? "0" + info.level.ToString() : info.level.ToString();
                // uint.Parse throws if the joined digits exceed the uint range; ids missing from
                // the model config are skipped below.
                uint modelid = uint.Parse(typeinfo.MainID.ToString() + level_str);
                ModelConfigInfo model_info = DataConfigModel.Singleton().GetModelConfigInfo(modelid);
                if (null != model_info)
                {
                    girl_list.Add(model_info);
                }
            }
        }
        return girl_list;
    }
    #endregion >>>>>>>>>>>>>>>>>>>>>>>>>>Satisfy conditions

    #region PlayerGlobalData

    //获取玩家信息(需要请求传 null返回)
    public playerGlobalData GetPlayerGlobalData(uint id)
    {
        if (addToReqList(id))
            return null;

        playerGlobalData data;
        if (m_playerDic.TryGetValue(id, out data))
            return data;
        return null;
    }
    //获取玩家名(需要请求传 null返回)
    public string GetPlayerName(uint id)
    {

        FriendInfo friendInfo = null;
        if (m_friendsDic.TryGetValue(id, out friendInfo))
        {
            return friendInfo.name;
        }

        playerGlobalData data = null;
        if (m_playerDic.TryGetValue(id, out data))
        {
            return data.name;
        }

        if (addToReqList(id))
            return null;
        return string.Empty;
    }


    //获取玩家头像(需要请求传 0返回)
    public uint GetPlayerPic(uint id)
    {

        FriendInfo friendInfo = null;
        if (m_friendsDic.TryGetValue(id, out friendInfo))
        {
            return friendInfo.pic_id;
        }

        playerGlobalData data = null;
        if (m_playerDic.TryGetValue(id, out data))
        {
            return data.pic_id;
        }

        if (addToReqList(id))
            return 0;
        return 0;
    }

    /// <summary>
    /// Returns true when the id is already pending; otherwise queues it and either schedules a
    /// batch send or, before the level has loaded, starts a single once-per-second poll.
    /// </summary>
    private bool addToReqList(uint id)
    {
        if (m_playerReqDic.ContainsKey(id))
            return true;
        m_playerReqDic.Add(id, id);
        if (sceneFinish)
        {
            runningReq();
        }
        else
        {
            if (!isCheckSceneFinish)
            {
                isCheckSceneFinish = true;
                InvokeRepeating("checkSceneFinish", 0, 1);
            }
        }
        return false;
    }

    //等待进入场景
    private void checkSceneFinish()
    {
        if (!sceneFinish)
            return;
        isCheckSceneFinish = false;
        CancelInvoke("checkSceneFinish");
        runningReq();
    }

    /// <summary>
    /// The 0.1 second delay lets ids queued in the same frame join one batch, and reqRunning keeps
    /// more than one send from being scheduled.
    /// </summary>
    private void runningReq()
    {
        if (!reqRunning)
        {
            reqRunning = true;
            Invoke("collectReqPlayerData", 0.1f);
        }
    }

    /// <summary>
    /// Sends every pending id, including ones sent earlier without an answer, since ids leave the
    /// queue only when their names arrive.
    /// </summary>
    private void collectReqPlayerData()
    {
        List<uint> req = new List<uint>(m_playerReqDic.Values);

        ReqPlayerGlobalData(req);
        reqRunning = false;
    }

    #endregion PlayerGlobalData

    #region  Event Handle

    //玩家头像信息
    private object OnHandleGlobalNameList(object arg)
    {
        // Loops to data.amount; the first entry for an id is kept and the id leaves the pending
        // queue. The event is raised even when amount is zero.
        RepGlobalNameInitListBase data = arg as RepGlobalNameInitListBase;

        if (data == null)
            return null;

        for (int i = 0; i < data.amount; i++)
        {
            playerGlobalData info = new playerGlobalData();
            info.char_id = data.elems[i].char_idx;
            info.pic_id = data.elems[i].pic_id;
            info.name = data.elems[i].char_name;
            if (!m_playerDic.ContainsKey(info.char_id))
                m_playerDic.Add(info.char_id, info);

            if (m_playerReqDic.ContainsKey(info.char_id))
                m_playerReqDic.Remove(info.char_id);
        }

        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL);
        return null;
    }

    //进入场景
    private object OnHandleLevelFinish(object arg)
    {
        // Queued lookups are not sent here; the checkSceneFinish poll picks up sceneFinish within
        // about a second.
        sceneFinish = true;
        if (isFrist)
        {
            isFrist = false;
            // Random.Range with integer bounds excludes the upper one, so the city is 1 to 9.
            ReqChangeCity((uint)UnityEngine.Random.Range(1, 10));
        }
        return null;
    }

    /// <summary>
    /// Resets scene gating and empties the name cache and pending queue; friend data is left to
    /// SetIsInit.
    /// </summary>
    private object OnHandleLTotalLogout(object arg)
    {
        Debug.Log("Receive Total Logout!!!!!");
        sceneFinish = false;
        isCheckSceneFinish = false;
        reqRunning = false;
        isFrist = true;

        m_playerDic.Clear();
        m_playerReqDic.Clear();

        return null;
    }

    #endregion  Event Handle

    #region Tencent Friend

    private object OnHandleRepTencentUserInfoDetail(object vArg)
    {
        // Handled at most once until SetIsInit(false) clears the flag.
        if (getTencentFriends)
            return null;

        m_txFriendsDic = IxvoNoThirdParty.Singleton().m_UserId2TencentFriendInfoDetail;
        LogManager.Log("返回消息-腾讯好友数量 " + m_txFriendsDic.Count);
        getTencentFriends = true;
        AddTencentFriends();
        return null;
    }

    #endregion Tencent Friend

    #region Other Private Function
    private void AddTencentFriends()
    {
    }

    #endregion Other Private Function
}

/// <summary>
/// One player's row, filled from a friend record, from a global formation entry or left empty for
/// the self entry.
/// </summary>
public class FriendInfo
{
    public uint ranking;
    public uint char_idx;
    public string name;
    public byte pic_id;
    public uint worth;
    public uint cup;
    public uint vipLv;
    public uint pvp_score;
    public uint bigRewardScore;
    public uint classicScore;
    public byte carrer_open_idx;
    public uint sceneID;

    //赠送相关
    public byte be_present_energy_count;
    public bool be_present_isFull;
    /// <summary>
    /// Seconds left until the present reset, measured from receivedTime; PresentResetTime turns the
    /// pair into the remaining time.
    /// </summary>
    public uint be_present_energy_resettime;
    public uint receivedTime;
    public bool be_present;

    /// <summary>
    /// Null data leaves every field at its default, as GetSelfInfo relies on; non-null data reads
    /// FriendsDataManager.Instance, which must exist by then.
    /// </summary>
    public FriendInfo(FriendlistForClient data = null)
    {
        if (null == data)
            return;

        ranking = data.ranking;
        char_idx = data.char_idx;
        name = data.name;
        pic_id = data.pic_id;
        worth = data.worth;
        cup = data.cup;
        vipLv = data.vipLv;
        pvp_score = data.pvp_score;
        classicScore = data.classical_total;
        carrer_open_idx = data.carrer_open_idx;
        sceneID = DataUserManager.Singleton().GetUserInstance().GetSceneID(carrer_open_idx);
        be_present_energy_count = data.be_present_energy_count;
        be_present_energy_resettime = data.be_present_energy_resettime + 5;
        receivedTime = TimeUtils.RealtimeSinceStartup;
        be_present = data.be_present;
        // Full when the received count reaches the configured per-day limit.
        be_present_isFull = (be_present_energy_count >= DataConfigGame.Friend_BeGivenCount);
        bigRewardScore = FriendsDataManager.Instance.GetBigRewardScore(char_idx);
    }

    /// <summary>
    /// Fills only the id, name, formation index and scene; present fields keep their defaults.
    /// </summary>
    public FriendInfo(GlobalCarrerElem data)
    {
        if (null == data)
            return;
        char_idx = data.char_idx;
        name = data.name;
        carrer_open_idx = data.carrer_idx;
        sceneID = DataUserManager.Singleton().GetUserInstance().GetSceneID(carrer_open_idx);
    }

    /// <summary>
    /// 是否是自己
    /// </summary>
    public bool isSelf
    {
        // Compared against the current user's id on every read, so it follows a change of account.
        get { return char_idx == DataUserManager.Singleton().GetUserInfo().ID; }
    }

    /// <summary>
    /// 赠送能量重置时间
    /// </summary>
    public uint PresentResetTime
    {
        get { return TimeUtils.RemainTime(be_present_energy_resettime, receivedTime); }
    }

    /// <summary>
    /// return 返回是否是好友信息更新
    /// </summary>
    /// <returns></returns>
    public bool Update()
    {
        if (isSelf)
            return false;
        
        // PresentResetTime is unsigned, so this test is true only at exactly zero.
        if (PresentResetTime <= 0)
        {
            receivedTime = TimeUtils.RealtimeSinceStartup;
            // A reset at 18000 seconds into the day with 3600 seconds passed gives 14400; once the
            // reset time has passed, the clamp gives 0.
            be_present_energy_resettime = (uint)Mathf.Max(0, (int)(DataConfigGame.Friend_PresentResetTime - TimeUtils.GetTodayPassSeconds));
            be_present = false;
            be_present_energy_count = 0;
            // With the count just set to zero, this is true only when Friend_BeGivenCount is zero.
            be_present_isFull = (be_present_energy_count >= DataConfigGame.Friend_BeGivenCount);
            return true;
        }
        return false;
    }
}
