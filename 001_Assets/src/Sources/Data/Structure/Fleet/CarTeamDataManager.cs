/*
 * Caches fleet lists, the fleet score board and the champion board from server replies, and sends
 * fleet operations. Requests and replies are paired through member state. A list request records
 * its target type and marks that list for clearing, and a rank request marks the board for
 * clearing. The next reply chunk clears the old data, later chunks append, and the chunk flagged
 * as final raises the update events. Champions come from rank-1 entries, one per rank version.
 * Instance is added on first access as a component on DataUserManager's object. SetIsInit(false)
 * resets all cached data and request times.
 */
using System.Collections.Generic;
using UnityEngine;
using zenvodor.app.scene;
using zenvodor.app.team;
using zenvodor.protocol;
using static zenvodor.protocol.ss2c;
using static zenvodor.protocol.c2ss;

/// <summary>
/// 车队（旧界面用）：好友/世界车队列表、车队积分榜和冠军榜，以及建队、入队、退队、踢人、领奖的请求
/// </summary>
public class CarTeamDataManager : DataUserBase
{
    private static CarTeamDataManager m_instance = null;
    public static CarTeamDataManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = DataUserManager.Singleton().gameObject.AddComponent<CarTeamDataManager>();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// These are throttle intervals in seconds plus last request times. They are static, so every
    /// instance shares them, and only SetIsInit(false) zeroes the times.
    /// </summary>
    public static uint friendReqSpaceTime = 5;        //单位：秒
    public static uint globalReqSpaceTime = 5;
    public static uint championReqSpaceTime = 5;
    public static uint friendOldReqTime = 0;
    public static uint globalOldReqTime = 0;
    public static uint championOldDataTime = 0;

    /// <summary> 排行榜上次更新时间(2009年起的秒数) </summary>
    public uint rankRefreshTime = 0;
    /// <summary> 名次偏移量 </summary>
    public uint m_CarTeamRankOffset = 0;
    /// <summary> 车队积分榜(按积分从高到低) </summary>
    public List<FleetRankInfo> m_RankDataList = new List<FleetRankInfo>();
    /// <summary> 冠军榜: 每一届的第一名 </summary>
    public List<FleetChampionInfo> m_championDataList = new List<FleetChampionInfo>();

    /// <summary>
    /// Keeps one list per fleet type. A list is created on demand and then reused, so a caller
    /// holding a list sees the entries added by later replies.
    /// </summary>
    private Dictionary<CarTeamsType, List<RepCarTeamListElem>> m_teamListDic = new Dictionary<CarTeamsType, List<RepCarTeamListElem>>();
    /// <summary>
    /// This is the type under which the next list reply is filed. ReqFleetList sets it to
    /// WORLD_TEAM.
    /// </summary>
    private CarTeamsType m_reqListType = CarTeamsType.WORLD_TEAM;
    /// <summary>
    /// A request sets this flag so the first reply chunk replaces the old entries and later chunks
    /// of the same reply append.
    /// </summary>
    private bool m_needClearTeamList = false;
    private bool m_needClearRankList = false;

    private void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GROUP_LIST, OnHandleCarTeamList);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GROUP_RANK_LIST, OnHandleCarTeamRankList);
    }

    private void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GROUP_LIST, OnHandleCarTeamList);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GROUP_RANK_LIST, OnHandleCarTeamRankList);
    }

    public override void SetIsInit(bool IsInit)
    {
        base.SetIsInit(IsInit);
        // The rank and champion list objects are emptied in place, but the type dictionary is
        // cleared, so any list handed out earlier is no longer filled. The spacing settings are
        // kept.
        if (!IsInit)
        {
            m_RankDataList.Clear();
            m_championDataList.Clear();
            m_teamListDic.Clear();
            rankRefreshTime = 0;
            m_CarTeamRankOffset = 0;
            friendOldReqTime = 0;
            globalOldReqTime = 0;
            championOldDataTime = 0;
        }
    }

    #region 服务器数据
    private object OnHandleCarTeamList(object pSender)
    {
        RepCarTeamList rep = pSender as RepCarTeamList;
        // A sender that is not a RepCarTeamList is ignored.
        if (rep == null)
            return null;
        List<RepCarTeamListElem> list;
        if (!m_teamListDic.TryGetValue(m_reqListType, out list))
        {
            list = new List<RepCarTeamListElem>();
            m_teamListDic[m_reqListType] = list;
        }
        if (m_needClearTeamList)
        {
            list.Clear();
            m_needClearTeamList = false;
        }
        // Null elements are skipped. The update event fires only on the chunk with is_over set, so
        // chunks of 20 and then 15 raise one event after 35 entries.
        for (ushort i = 0; i < rep.num; i++)
        {
            RepCarTeamListElem elem = rep.Get(i);
            if (elem != null)
                list.Add(elem);
        }
        if (rep.is_over != 0)
            SendEvent(GameEvent.EventFleet.EVENT_FLEET_LIST_UPDATE);
        return null;
    }

    private object OnHandleCarTeamRankList(object pSender)
    {
        RepCarTeamRankList rep = pSender as RepCarTeamRankList;
        if (rep == null)
            return null;
        if (m_needClearRankList)
        {
            m_RankDataList.Clear();
            m_needClearRankList = false;
        }
        // The refresh time is taken from every chunk, so the last chunk's value wins.
        rankRefreshTime = rep.rank_time_refresh;
        for (int i = 0; i < rep.num; i++)
        {
            RepCarTeamRankListElem elem = rep.elems[i];
            FleetRankInfo info = new FleetRankInfo();
            info.Init(elem);
            m_RankDataList.Add(info);
            // A rank-1 entry refreshes the champion stored for this rank_version, or adds a new
            // one.
            if (elem.rank == 1)
                AddChampion(elem, rep.rank_version);
        }
        if (rep.is_over)
        {
            // After the final chunk the board is sorted, and the offset becomes the first entry's
            // ranking minus one. For example, a first ranking of 51 gives an offset of 50, so list
            // index 0 reports as 51.
            m_RankDataList.Sort(new LevelRankInfo.CarTeamRankInfoSortor1());
            m_CarTeamRankOffset = m_RankDataList.Count > 0 ? m_RankDataList[0].ranking - 1 : 0;
            championOldDataTime = TimeUtils.RealtimeSinceStartup;
            SendEvent(GameEvent.EventFleet.EVENT_FLEET_RANK_LIST);
            SendEvent(GameEvent.EventFleet.EVENT_FLEET_CHAMPION_LIST);
            SendEvent(GameEvent.EventFleet.EVENT_FLEET_RANK_DATA_UPDATE);
        }
        return null;
    }

    private void AddChampion(RepCarTeamRankListElem elem, uint instance_num)
    {
        // The champion list holds at most one entry per version and stays sorted newest version
        // first. An existing version is refreshed in place without re-sorting, because its key
        // does not change.
        for (int i = 0; i < m_championDataList.Count; i++)
        {
            if (m_championDataList[i].instance_num == instance_num)
            {
                m_championDataList[i].Init(elem);
                return;
            }
        }
        FleetChampionInfo info = new FleetChampionInfo();
        info.Init(elem);
        info.instance_num = instance_num;
        m_championDataList.Add(info);
        m_championDataList.Sort((x, y) => y.instance_num.CompareTo(x.instance_num));
    }
    #endregion

    #region 查询
    public bool HasCarTeam()
    {
        // Membership is read from the user info's group field, where 0 means no fleet.
        return DataUserManager.Singleton().GetUserInfo().group != 0;
    }

    public bool isSamePeriod
    {
        get { return FleetDataManager.Instance.isSamePeriod; }
    }

    public bool CanGoPlayGame()
    {
        return FleetDataManager.Instance.CanGoPlayGame();
    }

    /// <summary> 离本期排行奖励发放(每天零点)还有多少秒 </summary>
    public uint GetDrawRewardRemainTime
    {
        // The modulo keeps the result between 1 and 86400. For example, 3600 seconds passed gives
        // 82800.
        get { return 86400 - TimeUtils.GetTodayPassSeconds % 86400; }
    }

    public List<RepCarTeamListElem> GetCarTeamListByType(CarTeamsType type)
    {
        // This never returns null. A missing type gets a new empty list, which is stored in the
        // dictionary.
        List<RepCarTeamListElem> list;
        if (!m_teamListDic.TryGetValue(type, out list))
        {
            list = new List<RepCarTeamListElem>();
            m_teamListDic[type] = list;
        }
        return list;
    }

    public List<FleetRankInfo> GetCarTeamRankList()
    {
        // When the period has changed, the cached board is emptied before it is returned, so
        // callers get the same list object either way.
        if (!isSamePeriod)
            m_RankDataList.Clear();
        return m_RankDataList;
    }

    public FleetRankInfo GetCarTeamRankInfo(uint fleet_id)
    {
        for (int i = 0; i < m_RankDataList.Count; i++)
        {
            if (m_RankDataList[i].fleet_id == fleet_id)
                return m_RankDataList[i];
        }
        return null;
    }

    /// <summary> 车队在积分榜上的名次(从1起)，不在榜上为0 </summary>
    public int GetCarTeamRankIndex(uint fleet_id)
    {
        // This is a linear scan. The result is the list position plus the offset, not the stored
        // ranking field, so it depends on the list being sorted.
        for (int i = 0; i < m_RankDataList.Count; i++)
        {
            if (m_RankDataList[i].fleet_id == fleet_id)
                return i + 1 + (int)m_CarTeamRankOffset;
        }
        return 0;
    }

    /// <summary> 车队取得更好的积分后更新榜单(不在榜上的我的车队加进去)并重排名次 </summary>
    public void UpdateCarRankIndx(uint fleet_id, uint integral)
    {
        // A fleet that is not on the board is added with FleetMyData's name, and its fleet_id is
        // also used as char_idx. After sorting, every ranking is rewritten as list position plus
        // offset, so an offset of 50 makes the top entry 51.
        FleetRankInfo info = GetCarTeamRankInfo(fleet_id);
        if (info == null)
        {
            info = new FleetRankInfo();
            info.fleet_id = fleet_id;
            info.char_idx = fleet_id;
            info.fleet_name = FleetMyData.Instance().name;
            info.name = FleetMyData.Instance().name;
            m_RankDataList.Add(info);
        }
        info.score = integral;
        m_RankDataList.Sort(new LevelRankInfo.CarTeamRankInfoSortor1());
        for (int i = 0; i < m_RankDataList.Count; i++)
        {
            m_RankDataList[i].ranking = (uint)(i + 1) + m_CarTeamRankOffset;
        }
    }

    /// <summary> 车队赛的成绩榜(车队积分榜做成关卡排行榜的样子)，没有数据时可请求 </summary>
    public LevelRankInfo GetCarTeamFriendRank(CompetitionType type, uint levelIndex, bool needReq)
    {
        // An empty board returns null and requests the board only when needReq is set. Otherwise
        // the new LevelRankInfo shares the same FleetRankInfo objects, so a change made through
        // one shows in the other.
        if (m_RankDataList.Count == 0)
        {
            if (needReq)
                ReqCarTeamChampionRankList();
            return null;
        }
        LevelRankInfo info = new LevelRankInfo();
        info.ID = levelIndex;
        info.competitionType = type;
        for (int i = 0; i < m_RankDataList.Count; i++)
        {
            info.m_RankDataList.Add(m_RankDataList[i]);
        }
        return info;
    }
    #endregion

    #region 请求
    private void SendOperation(ReqCarTeamOperation req)
    {
        // Every operation is serialised with ToBin and sent under one message id, with event_type
        // telling the operations apart.
        req.ToBin();
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, req);
    }

    public void ReqMyFleetData()
    {
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.GET_MEMBER_LIST;
        SendOperation(req);
    }

    public void ReqFleetList(CarTeamListType type)
    {
        m_reqListType = CarTeamsType.WORLD_TEAM;
        // The clear flag is set before sending, so the first reply chunk replaces the world list.
        m_needClearTeamList = true;
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.GET_CAR_TEAM_LIST;
        SendOperation(req);
    }

    /// <summary> 请求车队积分榜(冠军榜由榜上各届第一名得来) </summary>
    public void ReqCarTeamChampionRankList(bool showWarn = false)
    {
        // The request time is stamped at send and stamped again when the final reply chunk
        // arrives.
        championOldDataTime = TimeUtils.RealtimeSinceStartup;
        m_needClearRankList = true;
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.GET_CAR_TEAM_RANK;
        SendOperation(req);
    }

    private bool CheckCreateFleet(string name, bool showWarn)
    {
        // Rejects creation when the player already has a fleet or the name is empty or whitespace.
        // The tips are shown only when showWarn is set.
        if (HasCarTeam())
        {
            if (showWarn)
                TipManager.Instance.ShowTip(Localization.Get("CAR_TEAM_35") + FleetMyData.Instance().name + Localization.Get("CAR_TEAM_36"));
            return false;
        }
        if (string.IsNullOrEmpty(name) || name.Trim().Length == 0)
        {
            if (showWarn)
                TipManager.Instance.ShowTip("车队名称不能为空");
            return false;
        }
        return true;
    }

    public bool ReqCreateFriendsFleet(string name, bool showWarn)
    {
        if (!CheckCreateFleet(name, showWarn))
            return false;
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.CREATE_CAR;
        req.team_name = name;
        SendOperation(req);
        return true;
    }

    public bool ReqCreateWorldFleet(string name, int morale_index, bool showWarn)
    {
        if (!CheckCreateFleet(name, showWarn))
            return false;
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.CREATE_WORLD_CAR_TEAM;
        req.team_name = name;
        // The morale index is sent 1-based, so UI index 0 is sent as 1.
        req.morale_index = (byte)(morale_index + 1);
        SendOperation(req);
        return true;
    }

    public void ReqJoinFleet(uint team_idx, CarTeamsType type, bool showWarn, bool self)
    {
        // A team index of 0 is treated as no team and ignored without a tip.
        if (team_idx == 0)
            return;
        if (HasCarTeam())
        {
            if (showWarn)
                TipManager.Instance.ShowTip(Localization.Get("CAR_TEAM_35") + FleetMyData.Instance().name + Localization.Get("CAR_TEAM_36"));
            return;
        }
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.JOIN_CAR_TEAM;
        req.join_member_type = self ? JoinMemberType.JOIN_MEMBER_SELF : JoinMemberType.JOIN_MEMBER_OTHER;
        req.car_team_idx = team_idx;
        SendOperation(req);
    }

    public void ReqKickMember(byte pos)
    {
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.KICK_MEMBER;
        req.pos = pos;
        SendOperation(req);
    }

    public void ReqQuitFleet()
    {
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.QUIT_CAR_TEAM;
        SendOperation(req);
    }

    public void ReqDrawAward(bool showWarn)
    {
        // Only a player in a fleet may claim. Otherwise a tip shows when showWarn is set, and
        // nothing is sent.
        if (!HasCarTeam())
        {
            if (showWarn)
                TipManager.Instance.ShowTip(Localization.Get("CAR_TEAM_21"));
            return;
        }
        ReqCarTeamOperation req = new ReqCarTeamOperation();
        req.event_type = CarTeamEventType.DRAW_SEASON_AWARD;
        SendOperation(req);
    }
    #endregion
}
