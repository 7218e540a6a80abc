/*
 * Keeps the client's table of activity states, filled from two server messages: the open-activity
 * list answered after ReqOpenActivityList, and status updates pushed later. Both handlers build an
 * ActivityInfo stamped with wall-clock and startup-relative receive times and pass it to
 * AddNewActivity, which keeps one entry per activity type by overwriting a matching entry instead
 * of adding another. Handlers are registered in OnEnable and removed in OnDisable, so messages
 * arriving while the component is disabled are not recorded. The relay race entry is also held in
 * its own field for its countdown, and a big-award start clears old ranks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static zenvodor.protocol.ss2c;
using zenvodor.protocol;
using zenvodor.app.activity;
using static GameEvent;

public class DataUserActivity : DataUserBase
{
    
    /// <summary>
    /// 所有的活动状态（包括开启的活动）
    /// </summary>
    public List<ActivityInfo> allActivityInfo = new List<ActivityInfo>();

    /// <summary>
    /// Set by both handlers to the object they just built for the relay race; when an entry of that
    /// type already existed, this object is not the one stored in allActivityInfo, though its
    /// fields match at that moment.
    /// </summary>
    ActivityInfo relayActInfo = null;
    public uint GetRelayRaceReSetTime
    {
        get
        {
            // Returns 0 unless the relay race is known and started; otherwise TimeUtils.RemainTime
            // works from the countdown timestamp and the startup-relative time it was received.
            if (relayActInfo != null && relayActInfo.activityStatus == ActivityEvent.kStatus_Start)
            {
                return TimeUtils.RemainTime(relayActInfo.countdown_time
                    , relayActInfo.receiveTime);
            }
            else
            {
                return 0;
            }
        }
    }

    public override void SetIsInit(bool IsInit)
    {
        base.SetIsInit(IsInit);
        // Setting the flag to false empties the activity table so the next open list starts from
        // nothing; relayActInfo is not cleared here.
        if (IsInit == false)
        {
            allActivityInfo.Clear();
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Reports initialised in every case, ignoring the m_IsInit value set through SetIsInit.
    /// </summary>
    public override bool GetIsInit()
    {
        return true;
    }
    void OnEnable()
    {
        RegistEvent(WebEvent.kMSGIDX_REP_ACTIVITY_OPEN_INIT_LIST, //活动开启列表
                OnHandleActivityOpenInit);

        RegistEvent(WebEvent.kMSGIDX_REP_NOTICE_ACTIVITY_UPDATE, //活动状态更新
                OnHandleActivityStatusUpdate);

    }

    void OnDisable()
    {
        UnRegistEvent(WebEvent.kMSGIDX_REP_ACTIVITY_OPEN_INIT_LIST, //活动开启列表
                OnHandleActivityOpenInit);

        UnRegistEvent(WebEvent.kMSGIDX_REP_NOTICE_ACTIVITY_UPDATE, //活动状态更新
                OnHandleActivityStatusUpdate);
    }

    #region 活动初始化
    object OnHandleActivityOpenInit(object pSender)
    {
        RepActivityOpenInitList activityInitList =
            pSender as RepActivityOpenInitList;
        if (activityInitList.amount != 0)
        {
            // Reads amount entries from elems, so elems must hold at least that many.
            for (int i = 0; i < activityInitList.amount; i++)
            {
                ActivityInfo activity = new ActivityInfo();
                activity.activityType = activityInitList.elems[i].activity_Type;
                activity.activityStatus = activityInitList.elems[i].status;
                activity.countdown_time = activityInitList.elems[i].countdown_time;
                activity.carTeamPeriod = activityInitList.elems[i].car_team_period;
                activity.activityReceiveTime = System.DateTime.Now;
                activity.receiveTime = TimeUtils.RealtimeSinceStartup;
                // AddNewActivity does not copy this status onto an existing entry, so an entry
                // first created here stays StartUp after later updates.
                activity.activityReceiveStatus = StatusInChange.StartUp;
                AddNewActivity(activity);

                if (activityInitList.elems[i].activity_Type == ActivityType.kActivityType_RelayRace)
                {
                    relayActInfo = activity;
                }
            }
        }
        return null;
    }

    #endregion

    #region 活动状态更新处理（开/关）

    /// <summary>
    /// 活动状态更新
    /// </summary>
    /// <param name="pSender"></param>
    object OnHandleActivityStatusUpdate(object pSender)
    {
        RepActivityStatusUpdate activityStatus = pSender as RepActivityStatusUpdate;

        ActivityInfo info = new ActivityInfo();
        info.activityType = activityStatus.activity_type;
        info.activityStatus = activityStatus.status;
        // Without innerUnion, countdown_time and carTeamPeriod stay 0 and AddNewActivity copies
        // those zeros over a stored entry, e.g. a stored countdown of 5000 becomes 0.
        if (activityStatus.innerUnion != null)
        {
            info.countdown_time = activityStatus.innerUnion.activityInfo.countdown_time;
            info.carTeamPeriod = activityStatus.innerUnion.activityInfo.car_team_period;
        }
        info.activityReceiveTime = System.DateTime.Now;
        info.receiveTime = TimeUtils.RealtimeSinceStartup;
        info.activityReceiveStatus = StatusInChange.Gaming;
        AddNewActivity(info);

        if (activityStatus.activity_type == ActivityType.kActivityType_BigAward
            && activityStatus.status == ActivityEvent.kStatus_Start)
        {//大奖赛开启
            // A new big-award run drops old ranking data for indices 1 to 4 before the
            // clean-ranking event is sent.
            DataUserManager.Singleton().GetUserInstance()
                .RemoveOldRank(zenvodor.app.scene.CompetitionType.kTypeIndex_BigAward, 1);
            DataUserManager.Singleton().GetUserInstance()
                .RemoveOldRank(zenvodor.app.scene.CompetitionType.kTypeIndex_BigAward, 2);
            DataUserManager.Singleton().GetUserInstance()
                .RemoveOldRank(zenvodor.app.scene.CompetitionType.kTypeIndex_BigAward, 3);
            DataUserManager.Singleton().GetUserInstance()
                .RemoveOldRank(zenvodor.app.scene.CompetitionType.kTypeIndex_BigAward, 4);

            //清除大奖赛排名数据
            SendEvent(DataEvent.EVENT_DATA_CLEAN_BIG_AWARD_RANKING);
        }
        if (activityStatus.activity_type == ActivityType.kActivityType_RelayRace)
        {
            relayActInfo = info;
        }
        return null;
    }
    #endregion

    #region 活动列表
    public void ReqOpenActivityList()
    {
        zenvodor.protocol.c2ss.ReqOpenActivityList req = new zenvodor.protocol.c2ss.ReqOpenActivityList();
        SendEvent(WebEvent.kMSGIDX_REQ_OPEN_ACTIVITY_INIT_LIST, req);
    }
    public ActivityInfo GetActivityInfo(ActivityType activityType)
    {
        // Returns the first entry of that type; AddNewActivity keeps types unique, so it is the
        // only one, or null if none has arrived.
        foreach (ActivityInfo info in allActivityInfo)
        {
            if (info.activityType == activityType)
            {
                return info;
            }
        }
        return null;
    }

    private void AddNewActivity(ActivityInfo activity)
    {
        // A match is refreshed in place, keeping the existing object so references held elsewhere
        // see the new values; its receiveTime is re-read from the clock rather than taken from the
        // argument.
        for (int i = 0; i < allActivityInfo.Count; i++)
        {
            if (allActivityInfo[i].activityType == activity.activityType)
            {
                allActivityInfo[i].activityReceiveTime = activity.activityReceiveTime;
                allActivityInfo[i].receiveTime = TimeUtils.RealtimeSinceStartup;
                allActivityInfo[i].activityStatus = activity.activityStatus;
                allActivityInfo[i].carTeamPeriod = activity.carTeamPeriod;
                allActivityInfo[i].countdown_time = activity.countdown_time;
                return;
            }
        }
        allActivityInfo.Add(activity);
    }
    public bool IsRaceOpen(ActivityType activityType)
    {
        ActivityInfo info = GetActivityInfo(activityType);
        // Unknown types count as not open.
        if (info != null && info.activityStatus == ActivityEvent.kStatus_Start)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion
}
/// <summary>
/// One record per activity type; the handlers here do not set activityID, and activityStatus
/// defaults to End so an unfilled entry reads as closed.
/// </summary>
public class ActivityInfo
{
    /// <summary>
    /// 活动id
    /// </summary>
    public uint activityID;
    /// <summary>
    /// 活动类型
    /// </summary>
    public ActivityType activityType;
    /// <summary>
    /// 活动状态
    /// </summary>
    public ActivityEvent activityStatus = ActivityEvent.kStatus_End;
    /// <summary>
    /// 车队赛周期 0:表示 2天 1:表示1周
    /// </summary>
    public uint carTeamPeriod;
    /// <summary>
    /// 倒计时到的时间戳
    /// </summary>
    public uint countdown_time;
    /// <summary>
    /// 接收活动事件状态时间
    /// </summary>
    public DateTime activityReceiveTime;
    /// <summary>
    /// 客户端接收到时间
    /// </summary>
    public uint receiveTime;
    /// <summary>
    /// 接收活动变化状态
    /// </summary>
    public StatusInChange activityReceiveStatus;

}
public class ActivityDebugInfo
{
    /// <summary>
    /// 接收活动事件状态时间
    /// </summary>
    public DateTime receiveTime;
    /// <summary>
    /// 活动类型
    /// </summary>
    public ActivityType activityType;
    /// <summary>
    /// 活动状态
    /// </summary>
    public ActivityEvent activityStatus = ActivityEvent.kStatus_End;

}
