/*
 * Keeps the client's copy of team data and mediates team actions between the UI and the network
 * layer. While enabled, it listens for server replies and folds them into its own lists or into
 * the FleetMyData singleton, then raises GameEvent notifications for the UI. The replies it
 * handles are operation results and errors, team lists, member lists, level and points rankings,
 * join applications, activity updates and placard changes. Paged replies build up across several
 * messages and are wiped only when the next stream starts, using a per-list flag that the final
 * page sets. Outgoing requests first pass a matching Can* check that shows a localized tip on
 * failure; some are also throttled, and costly ones wait for a confirmation tip whose callback
 * sends the request through FleetNetManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static zenvodor.protocol.ss2c;
using zenvodor.protocol.rl2c;
using zenvodor.app.scene;
using zenvodor.app.team;

public class FleetDataManager : DataUserBase
{
	/// <summary>
	/// Set by the constructor, so Instance returns whichever instance was constructed last, and
	/// null until one exists.
	/// </summary>
	static FleetDataManager m_instance;
	
	public FleetDataManager()
	{
		m_instance = this;
	}
	
	public static FleetDataManager Instance
	{
		get
		{
			return m_instance;
		}
	}

	/// <summary>
	/// Cursor for the join-application list. It holds time_char_idx of the last element of a final
	/// page and goes back to 0 when application data is dropped or the manager is reset.
	/// </summary>
	public ulong last_list_id=0;

	/// <summary>
	/// Teams from the global team list, keyed by fleet_id. GetCarTeamData, and so CanJoinFleet and
	/// OnClickJoin, can only find teams that arrived here. A later element with the same id
	/// overwrites the earlier one.
	/// </summary>
	private Dictionary<uint, FleetInfo> m_teamDataDic = new Dictionary<uint, FleetInfo>();
    /// <summary>
    /// Same teams as m_teamDataDic, in arrival order; a repeated id appears twice here because the
    /// list has no key.
    /// </summary>
    public List<FleetInfo> fleetList = new List<FleetInfo>();
    public List<FleetLvInfo> fleetLvList = new List<FleetLvInfo>();	    //车队等级排行列表
	private List<FleetPointInfo> m_fleetPointList = new List<FleetPointInfo>();	//车队积分列表
	/// <summary>
	/// Points ranking converted by FleetPointInfo.change(). It grows together with m_fleetPointList
	/// and is searched by GetCarTeamRankInfo.
	/// </summary>
	private List<RankItemInfo> m_fleetRankList = new List<RankItemInfo>();
	/// <summary>
	/// Teams the player has applied to, keyed by team id. CanJoinFleet refuses a second application
	/// to any team in it.
	/// </summary>
	public Dictionary<uint, FleetInfo> tmpApplyDic = new Dictionary<uint, FleetInfo>();
	public List<FleetMemberInfo> applyMemberList = new List<FleetMemberInfo>();
	/// <summary>
	/// Applicants keyed by char_idx, so repeated pages never add the same applicant twice;
	/// applyMemberList is rebuilt from its values.
	/// </summary>
	private Dictionary<uint, FleetMemberInfo> applyMemberDic = new Dictionary<uint, FleetMemberInfo>();
	/// <summary>
	/// Set when a points ranking finishes to the first entry's ranking minus one; a first ranking
	/// of 51 gives 50.
	/// </summary>
	public uint m_CarTeamRankOffset = 0; //名次偏移量
	
	/// <summary>
	/// Set when a member-quit message names a master other than the current leader;
	/// PopUpTeamLeaderChangeTip consumes it.
	/// </summary>
	private bool LeaderChange = false;
	/// <summary>
	/// Each needClear flag is set by the final page of a paged reply. The next reply then empties
	/// its list before appending, so the complete list stays readable between streams.
	/// </summary>
	private bool needClearFleetList = false;
	private bool initMemberList = false;
	private bool needClearFleetLvList = false;
	private bool needClearFleetPointList = false;
	private bool needClearFleetApplyList =false;
	/// <summary>
	/// Team period from the last team-fight end notice. 0 means no notice was seen, and
	/// isSamePeriod then falls back to the period in the user info.
	/// </summary>
	private uint m_activityPeriod = 0;
	private bool m_needClearRankList = false;
	
	/// <summary>
	/// Minimum gap between two checked requests for a list, compared with the time elapsed since
	/// the matching *OldReqTime value.
	/// </summary>
	public static uint fleetLvRankReqSpaceTime = 5;		//单位：秒
	public static uint fleetPointRankReqSpaceTime = 5;
	public static uint globalFleetReqSpaceTime = 5;
	public static uint fleetApplyReqSpaceTime = 5;
	
	public uint rankRefreshTime = 0;
	/// <summary>
	/// Send time of the last request for each list; 0 means never sent, which lets the first
	/// request through at once. These are static, so all instances share them.
	/// </summary>
	public static uint fleetLvRankOldReqTime = 0;
	public static uint fleetPointRankOldReqTime = 0;
	public static uint globalFleetOldReqTime = 0;
	public static uint fleetApplyOldReqTime = 0;
	
	
	
	/// <summary>
	/// Handlers are live only while the component is enabled, so replies that arrive while it is
	/// disabled are not seen. Afterwards the manager is marked initialised through SetIsInit(true).
	/// </summary>
	private void OnEnable()
	{
		// The event id is the base id plus the group field index, so this fires when the player's
		// team membership field changes.
		RegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)Fields.group, OnUserChange);
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GROUP_OPERATION_ERROR, OnHandleCarTeamOperationError);
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GROUP_OPERATION_RESULT, OnHandleCarTeamOperationResult);
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GROUP_LIST, OnHandleCarTeamList);
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GROUP_MEMBER_LIST, OnHandleMemberList);
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CAR_TEAM_RANK, OnHandleFleetLvRank);
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GROUP_RANK_LIST, OnHandleFleetPointRank);
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GROUP_APPLY_LIST, OnHandleFleetApplyList);
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_NOTICE_ACTIVITY_UPDATE, OnHandleActivityStatusUpdate);
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GROUP_SET_PLACARD, OnHandleSetPlacard);
		SetIsInit(true);
	}
	/// <summary>
	/// Removes the same handler pairs registered in OnEnable; cached data is kept.
	/// </summary>
	private void OnDisable()
	{
		UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)Fields.group, OnUserChange);
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GROUP_OPERATION_ERROR, OnHandleCarTeamOperationError);
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GROUP_OPERATION_RESULT, OnHandleCarTeamOperationResult);
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GROUP_LIST, OnHandleCarTeamList);
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GROUP_MEMBER_LIST, OnHandleMemberList);
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CAR_TEAM_RANK, OnHandleFleetLvRank);
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GROUP_RANK_LIST, OnHandleFleetPointRank);
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GROUP_APPLY_LIST, OnHandleFleetApplyList);
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_NOTICE_ACTIVITY_UPDATE, OnHandleActivityStatusUpdate);
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GROUP_SET_PLACARD, OnHandleSetPlacard);
	}
	/// <summary>
	/// Passing false wipes the flags, lists, throttle timestamps, rank offset and cursor, and
	/// resets FleetMyData, so later requests run unthrottled against empty data. Passing true only
	/// forwards to the base.
	/// </summary>
	public override void SetIsInit(bool IsInit)
	{
		base.SetIsInit(IsInit);
		if(IsInit == false)
		{
			LeaderChange = false;
			needClearFleetList = false;
			initMemberList = false;
			needClearFleetLvList = false;
			needClearFleetPointList = false;
			needClearFleetApplyList = false;
			m_activityPeriod = 0;
			fleetList.Clear();
			fleetLvList.Clear();
			m_fleetPointList.Clear();
			m_fleetRankList.Clear();
			applyMemberList.Clear();
			applyMemberDic.Clear();
			tmpApplyDic.Clear();
			fleetLvRankOldReqTime = 0;
			fleetPointRankOldReqTime = 0;
			globalFleetOldReqTime = 0;
			fleetApplyOldReqTime = 0;
			m_CarTeamRankOffset=0;
			last_list_id=0;
			m_needClearRankList = false;
			
			FleetMyData.Instance().resetData();
		}
	}
	
	#region 操作结果
	/// <summary>
	/// Turns a failed operation into a localized tip. A result code without a case leaves the tip
	/// empty and returns before EVENT_FLEET_OPERATION_ERROR, so listeners hear only about the
	/// listed failures.
	/// </summary>
	private object OnHandleCarTeamOperationError(object pSender)
	{
		RepCarTeampOperationError nRec = pSender as RepCarTeampOperationError;
		if (nRec != null) {
			string strTips = string.Empty;
			switch (nRec.result) {
				case CarTeamResultType.NOT_ENOUGH_MONEY :
					strTips = Localization.Get("FLEET_ERROR_1");
					break;
				case CarTeamResultType.NOT_ENOUGH_BRAVERY :
					strTips = Localization.Get("FLEET_ERROR_2");
					break;
				case CarTeamResultType.NOT_ONLINE :
					strTips = Localization.Get("FLEET_ERROR_3");
					break;
				case CarTeamResultType.IN_GROUP_COOLING :
					strTips = Localization.Get("FLEET_ERROR_4");
					break;
				case CarTeamResultType.RESULT_GROUP_APPLY_OVER :
					strTips = Localization.Get("FLEET_ERROR_5");
					break;
				case CarTeamResultType.MEMBER_IS_MAX :
					strTips = Localization.Get("FLEET_ERROR_6");
					break;
				case CarTeamResultType.RESULT_GROUP_LEVER_MAX :
					strTips = Localization.Get("FLEET_ERROR_7");
					break;
				case CarTeamResultType.RESULT_GROUP_POSITION_ERROR :
					strTips = Localization.Get("FLEET_ERROR_8");
					break;
				case CarTeamResultType.RESULT_GROUP_NOT_FIT_LEVEL :
					strTips = Localization.Get("FLEET_ERROR_9");
					break;
			}
			if (string.IsNullOrEmpty(strTips)) {
				return null;
			}
			TipManager.Instance.ShowTip(strTips);
			SendEvent(GameEvent.EventFleet.EVENT_FLEET_OPERATION_ERROR);	
		}
		return null;
	}
	
	/// <summary>
	/// Dispatches a successful operation to the update for its event type. Each branch reads only
	/// the payload field that goes with that type, and types without a case are ignored.
	/// </summary>
	private object OnHandleCarTeamOperationResult(object pSender)
	{
		RepCarTeamOperationResult  nRec = pSender as RepCarTeamOperationResult ;
		if (nRec == null) {
			return null;
		}
		
		switch (nRec.event_type) {
			case CarTeamEventType.CREATE_CAR :
				FleetMyData.Instance().Init(nRec.createTeam, true);
				PopUpCreateTeamTip();
				break;
			case CarTeamEventType.MODIFY_PLACARD :
				FleetMyData.Instance().UpdateData(nRec.teamData);
				SendEvent(GameEvent.EventFleet.EVENT_FLEET_DATA_UPDATE);
				break;
			case CarTeamEventType.MEMBER_JOIN :
				OpNoticeMemberJoin(nRec.memberJoin);
				break;
			case CarTeamEventType.MEMBER_QUIT :
				// Read before MemberQuit is applied, so the message's master is compared with the
				// leader id held before the quit. A mismatch means leadership moved, and the flag
				// is left for PopUpTeamLeaderChangeTip.
				bool leatherChange = FleetMyData.Instance().leader_id!=nRec.memberQuit.master_char_idx;
				FleetMyData.Instance().MemberQuit(nRec.memberQuit);
				if(leatherChange)
				{
					LeaderChange = true;
				}
				break;
			case CarTeamEventType.EVENT_MEMBER_INTEGER:
				FleetMyData.Instance().MemberIntegerUpdate(nRec.member_integer_change);
				break;
			// Being kicked and quitting both leave the player without a team: local team data is
			// reset, and EVENT_FLEET_FREE tells the UI.
			case CarTeamEventType.KICK_OFF :
			case CarTeamEventType.QUIT_CAR :
				FleetMyData.Instance().resetData();
				SendEvent(GameEvent.EventFleet.EVENT_FLEET_FREE);
				break;
			case CarTeamEventType.RANK_AWARD_FINISHED :
				OpRankAwardFinished();
				break;
			case CarTeamEventType.RANK_DATA_CHANGE :
				FleetMyData.Instance().UpdateRankData(nRec.rankData);
				SendEvent(GameEvent.EventFleet.EVENT_FLEET_RANK_DATA_UPDATE);
				break;
			case CarTeamEventType.DONATE_MONEY :
				OpDonateFunds(nRec.memberDonate);
				break;
			case CarTeamEventType.CHANGE_POWER :
				OpChangeMemberPower(nRec.memberPower);
				break;
			case CarTeamEventType.CHANGE_JOIN_STYLE :
				OpChangeFleetSet(nRec.joinStyle);
				break;
			case CarTeamEventType.RESULT_GROUP_UPGRADE :
				OpUpgradeFleet(nRec.teamBaseData);
				break;
			case CarTeamEventType.RESULT_GROUP_MAINTAIN :
				OpMaintainFleet(nRec.teamBaseData);
				break;
			case CarTeamEventType.RESULT_GROUP_KICK :
				OpKickMember(nRec.memberQuit);
				break;
			case CarTeamEventType.RESULT_GROUP_APPLY :
				OpAddApplyList(nRec.teamBaseData);
				break;
		}
		
		return null;
	}
	
	#endregion


	#region 车队列表
	//发送军团列表;
	//通知界面更新数据;
	private object OnHandleCarTeamList(object pSender)
	{
		// Appends one page of the global team list, skipping null elements and team_idx 0.
		// EVENT_FLEET_LIST_UPDATE is raised after every page, not only the last, so the UI can
		// redraw on a partial list.
		RepCarTeamList nRec = pSender as RepCarTeamList;
		if (nRec == null) {
			return null;
		}
		// Clears only if the previous page was final, so the pages of one stream add up. For
		// example, pages A (is_over 0) and B (is_over 1) leave A+B, and the next reply C starts
		// over with just C.
		CheckClearList(nRec.is_over);
		RepCarTeamListElem vTempElem;
		
		for (int i = 0; i < nRec.num; i++) {
			vTempElem = nRec.elems[i];
			if (vTempElem == null || vTempElem.team_idx == 0)
				continue;

			FleetInfo info = new FleetInfo();
			info.Init(vTempElem);
			m_teamDataDic[info.fleet_id]=info;
			fleetList.Add(info);
		}
		
		SendEvent(GameEvent.EventFleet.EVENT_FLEET_LIST_UPDATE);
		
		return null;
	}
	
	/// <summary>
	/// Feeds one page of the player's team members into FleetMyData, skipping null elements and
	/// char_idx 0; no event is raised here.
	/// </summary>
	private object OnHandleMemberList(object pSender)
	{
		TeamMemberList nRec = pSender as TeamMemberList;
		if (nRec == null) {
			return null;
		}
		// Same deferred reset as the team list, but the reset is FleetMyData.InitMemeber, and a
		// page counts as final only when is_over is exactly 1.
		CheckClearMemberList(nRec.is_over);
		for (int i = 0; i < nRec.num; i++) {
			if (nRec.elems[i] == null) {
				continue;
			}
			if (nRec.elems[i].char_idx == 0) {
				continue;
			}
			FleetMemberInfo info = new FleetMemberInfo();
			info.Init(nRec.elems[i]);
			FleetMyData.Instance().AddMember(info);
		}
		return null;
	}
	#endregion
	
	
	
	#region 车队排行列表
	//发送军团排行列表;
	//通知界面更新数据;
	private object OnHandleFleetLvRank(object pSender)
	{
		// Builds the level ranking page by page and numbers each entry itself. The update event is
		// raised only on the final page.
		RepCarTeamLevelList nRec = pSender as RepCarTeamLevelList;
		if (nRec == null) {
			return null;
		}
		CheckClearFleetLevelList(nRec.is_finish);
		// Taken after the possible clear, so it counts only entries from earlier pages of this
		// stream.
		int listCount=fleetLvList.Count;
		for (int i = 0; i < nRec.amount; i++) {
			if (nRec.elems[i] == null) {
				continue;
			}
			if (nRec.elems[i].car_team_idx == 0) {
				LogManager.LogError("OnHandleFleetLvRank -> car_team_idx = 0,i = "+i);
				continue;
			}
			FleetLvInfo info = new FleetLvInfo();
			info.Init(nRec.elems[i]);
			// Rank is begin_ranking plus the earlier entries plus the index in this page. With
			// begin_ranking 1, a first page of 100 gives ranks 1 to 100, and the second page
			// starts at 1 + 100 + 0 = 101. A skipped element still uses up its index, which leaves
			// a gap in the numbering.
			info.rank = (uint)((long)nRec.begin_ranking + listCount + i);
			fleetLvList.Add(info);
		}

		if (nRec.is_finish != 0) {
			SendEvent(GameEvent.EventFleet.EVENT_FLEET_LEVEL_LIST_UPDATE);
		}
		
		return null;
	}
	
	//发送军团积分排行列表;
	//通知界面更新数据;
	private object OnHandleFleetPointRank(object pSender)
	{
		// Clears the rank list when the previous stream finished. This runs before the payload
		// type is checked, and CheckClearFleetPointList below clears both lists on the same
		// condition.
		if (m_needClearRankList)
		{
			m_needClearRankList = false;
			m_fleetRankList.Clear();
		}
		
		RepCarTeamRankList nRec = pSender as RepCarTeamRankList;
		if (nRec == null) {
			return null;
		}
		CheckClearFleetPointList(nRec.is_over);
		// Each valid element is stored twice, as a FleetPointInfo and as the RankItemInfo built
		// from it, so the two lists grow together.
		for (int i = 0; i < nRec.num; i++) {
			if (nRec.elems[i] == null) {
				continue;
			}
			if (nRec.elems[i].team_idx == 0) {
				LogManager.LogError("OnHandleFleetPointRank -> team_idx = 0,i = "+i);
				continue;
			}
			FleetPointInfo info = new FleetPointInfo();
			info.Init(nRec.elems[i]);
			
			m_fleetPointList.Add(info);
			
			RankItemInfo vInfo=info.change();
			m_fleetRankList.Add(vInfo);
		}
		
		// On the final page the offset comes from the first entry's ranking minus one (a first
		// ranking of 1 gives 0). The rank list is then flagged for clearing on the next reply, and
		// the UI is notified.
		if (nRec.is_over){
			try
			{
				if(m_fleetRankList.Count>0)
					m_CarTeamRankOffset=m_fleetRankList[0].ranking-1;
			}catch(System.Exception){}
			
			m_needClearRankList = true;
			SendEvent(GameEvent.EventFleet.EVENT_FLEET_POINT_LIST_UPDATE);
		}
			
		return null;
	}
	#endregion
	
	
	#region 车队申请列表
	//发送申请列表
	//通知界面更新数据;
	private object OnHandleFleetApplyList(object pSender)
	{
		// Merges one page of join applicants into applyMemberDic, skipping null elements, char_idx
		// 0 and applicants already held, then republishes them as a freshly sorted list.
		RepGroupApplyDataList nRec = pSender as RepGroupApplyDataList;
		if (nRec == null) {
			return null;
		}
		
		// This reset depends on size, not on a final-page flag. If 100 or more applicants are held
		// when a page arrives, the flag is set, and the page after that one empties the dictionary
		// and the list first.
		CheckClearFleetApplyList(applyMemberDic.Count >= 100);
		for (int i = 0; i < nRec.num; i++)
		{
			if (nRec.elems[i] == null) {
				continue;
			}
			
			uint char_id = nRec.elems[i].char_idx;
			
			if (char_id == 0)
			{
				LogManager.LogError("OnHandleFleetApplyList -> char_idx = 0,i = "+i);
				continue;
			}
			
			if (applyMemberDic.ContainsKey(char_id)) {
				continue;
			}

			FleetMemberInfo vInfo = new FleetMemberInfo();
			vInfo.Init(nRec.elems[i]);
			
			applyMemberDic.Add(char_id, vInfo);
		}
				
		// Only a final, non-empty page whose last element exists moves the cursor to that
		// element's time_char_idx.
		if (nRec.is_over != 0 && nRec.num > 0 && nRec.elems[nRec.num-1] != null) {
			last_list_id = nRec.elems[nRec.num-1].time_char_idx;
		}
		// Assigns a new List instead of clearing the old one, so code holding the earlier
		// reference keeps the previous contents. SortFleetMemberApply sets the order.
		this.applyMemberList=new List<FleetMemberInfo>(this.applyMemberDic.Values);
		this.applyMemberList.Sort(new SortFleetMemberApply());
		return null;
	}
	#endregion
	
	
	#region 活动状态数据
	/// <summary>
	/// Stores the team period only when a FIGHT_TEAM activity reports END_EVENT; other types and
	/// statuses are ignored. isSamePeriod compares against this value.
	/// </summary>
	private object OnHandleActivityStatusUpdate(object pSender)
	{
		RepActivityStatusUpdate vRep = pSender as RepActivityStatusUpdate;
		if (vRep == null) {
			return null;
		}
		
		if (vRep.activity_type == zenvodor.app.activity.ActivityType.FIGHT_TEAM && vRep.status == zenvodor.app.activity.ActivityEvent.END_EVENT) {
			this.m_activityPeriod = vRep.innerUnion.activityInfo.car_team_period;
		}

		return null;
	}
	#endregion
	
	#region 设置宣言
	/// <summary>
	/// Takes the placard from the server reply rather than from the text sent, then raises the data
	/// update event.
	/// </summary>
	private object OnHandleSetPlacard(object pSender)
	{
		RepSetGroupPlacard vRep = pSender as RepSetGroupPlacard;
		if (vRep == null) {
			return null;
		}
		FleetMyData.Instance().fleet_placard = vRep.placard;
		SendEvent(GameEvent.EventFleet.EVENT_FLEET_DATA_UPDATE);
		return null;
	}
	#endregion
	
	#region 用户数据变更
	/// <summary>
	/// Runs when the server changes the player's group field. Pending applications and applicant
	/// data belong to the old membership, so all of it is dropped. If the player now has no team,
	/// EVENT_FLEET_FREE is raised.
	/// </summary>
	private object OnUserChange(object pSender)
	{
		DelApplyMemberInfo(0, true);
		if (!HasCarTeam)
			SendEvent(GameEvent.EventFleet.EVENT_FLEET_FREE);
		return null;
	}
	#endregion
	
	#region 操作结果
	
	#region 通知车队成员加入车队 -> 更新成员列表
	/// <summary>
	/// FleetMyData.MemberJoin returns the new member or null. On success the person is also removed
	/// from the applicant data, and the UI receives the member with the event.
	/// </summary>
	private void OpNoticeMemberJoin(NoticeMemberJoin join_member)
	{
		FleetMemberInfo vInfo = FleetMyData.Instance().MemberJoin(join_member);
		if (vInfo != null) {
			DelApplyMemberInfo(vInfo.char_idx);
			SendEvent(GameEvent.EventFleet.EVENT_FLEET_NOTICE_MEMBER_JOIN, vInfo);
		}
	}
	#endregion
	
	#region 排行榜奖励已领取 -> 玩家已领奖
	private void OpRankAwardFinished()
	{
		// Marks the award as drawn in FleetMyData before raising the event, so handlers read the
		// updated state.
		FleetMyData.Instance().ChangeSelfDrawAwardState();
		SendEvent(GameEvent.EventFleet.EVENT_FLEET_RANK_AWARD_FINISHED);
	}
	#endregion
	
	
	#region 变动成员权限 -> 更新成员权限
	/// <summary>
	/// Finds the member by team position, not by id, stores the new purview and keeps managerNum in
	/// step. isManage is read before the purview changes, so the count moves only on a real change.
	/// A member raised to VICE_LEADER adds one; a manager given any other purview subtracts one;
	/// VICE_LEADER to VICE_LEADER leaves the count as it is. If no position matches, the event
	/// carries null.
	/// </summary>
	private void OpChangeMemberPower(MemberPower member_power)
	{
		int count = FleetMyData.Instance().memberList.Count;
		FleetMemberInfo vInfo = null;
		for (int i=0; i<count; i++) {
			if (FleetMyData.Instance().memberList[i].pos == member_power.position) {
				bool isManage = FleetMyData.Instance().memberList[i].isManage;
				FleetMyData.Instance().memberList[i].purview_type = member_power.purview_type;
				vInfo = FleetMyData.Instance().memberList[i];
				if (!isManage && member_power.purview_type == PurviewType.VICE_LEADER) {
					FleetMyData.Instance().managerNum++;
				} else if (isManage && member_power.purview_type != PurviewType.VICE_LEADER) {
					FleetMyData.Instance().managerNum--;
				}
				break;
			}
		}
		SendEvent(GameEvent.EventFleet.EVENT_FLEET_CHANG_EMEMBER_POWER, vInfo);
	}
	#endregion
	
	
	#region 车队捐献资金 -> 更新车队资金和成员资金捐献次数
	/// <summary>
	/// Team funds are updated from the message even when no member matches the position. The
	/// member's donation count changes only on a match, and EVENT_FLEET_MEMBER_DONATE then carries
	/// that member or null.
	/// </summary>
	private void OpDonateFunds(MemberDonate member_donate)
	{
		FleetMyData.Instance().fleet_funds = member_donate.group_funds;
		int count = FleetMyData.Instance().memberList.Count;
		FleetMemberInfo vInfo = null;
		for (int i=0; i<count; i++) {
			if (FleetMyData.Instance().memberList[i].pos == member_donate.position) {
				FleetMyData.Instance().memberList[i].alms_funds = member_donate.alms_funds_count;
				vInfo = FleetMyData.Instance().memberList[i];
				break;
			}
		}
		
		SendEvent(GameEvent.EventFleet.EVENT_FLEET_MEMBER_DONATE, vInfo);
		SendEvent(GameEvent.EventFleet.EVENT_FLEET_DATA_UPDATE);
	}
	#endregion
	
	
	#region 战队风采 -> 自定义设置
	/// <summary>
	/// Join type and morale index arrive together and both are overwritten; ReqChangeWorth and
	/// ReqChangeJoinStyle always send both.
	/// </summary>
	private void OpChangeFleetSet(JoinStyle join_style)
	{
		FleetMyData.Instance().join_type = (GroupJoinType)join_style.join_type;
		FleetMyData.Instance().morale_index = join_style.morale_index;
		SendEvent(GameEvent.EventFleet.EVENT_FLEET_DATA_UPDATE);
	}
	#endregion
	
	
	#region 踢出车队 -> 更新成员列表
	/// <summary>
	/// Removes the member by the position in the message.
	/// </summary>
	private void OpKickMember(NoticeMemberQuit kick_member)
	{
		FleetMyData.Instance().DelMember(kick_member.quit_position);
		SendEvent(GameEvent.EventFleet.EVENT_FLEET_NOTICE_MEMBER_KICK);
	}
	#endregion
	
	#region 加申请列表
	/// <summary>
	/// Records an application the server confirmed only if that team is not already pending. The
	/// record holds just the team id and name from the payload.
	/// </summary>
	private void OpAddApplyList(TeamBaseData team_data)
	{
		if (tmpApplyDic.ContainsKey(team_data.fleet_idx))
			 return;
			
		FleetInfo info = new FleetInfo();

		info.fleet_id = team_data.fleet_idx;
		info.name = team_data.team_name;
		AddAppList(info);
	}
	/// <summary>
	/// Dictionary.Add throws if the id is already pending. OpAddApplyList checks tmpApplyDic
	/// directly, and the join path checks it through CanJoinFleet. A null info, which OnClickJoin
	/// passes for a team missing from m_teamDataDic, is logged and skipped.
	/// </summary>
	private void AddAppList(FleetInfo info)
	{
		if (info == null) {
			LogManager.LogError("AddAppList -> info = null");
			return;
		}
		tmpApplyDic.Add(info.fleet_id, info);
		SendEvent(GameEvent.EventFleet.EVENT_FLEET_ADD_APPLY_LIST, info);
	}
	#endregion
	
	#region 车队升级成功 -> 更新等级、车队资金
	/// <summary>
	/// Level and funds come straight from the server reply and replace the local values before the
	/// UI is told.
	/// </summary>
	private void OpUpgradeFleet(TeamBaseData team_data)
	{
		FleetMyData.Instance().lv = team_data.lv;
		FleetMyData.Instance().fleet_funds = team_data.funds;
		SendEvent(GameEvent.EventFleet.EVENT_FLEET_DATA_UPDATE);
	}
	#endregion
	
	#region 车队维护成功 -> 更新维护到期时间、车队资金
	/// <summary>
	/// Maintenance expiry and funds are both replaced from the reply before the UI is notified.
	/// </summary>
	private void OpMaintainFleet(TeamBaseData team_data)
	{
		FleetMyData.Instance().maintaining_time = team_data.maintain_time;
		FleetMyData.Instance().fleet_funds = team_data.funds;
		SendEvent(GameEvent.EventFleet.EVENT_FLEET_DATA_UPDATE);
	}
	#endregion
	#endregion
	
	/// <summary>
	/// With isAll, all applicants, pending applications and the paging cursor are dropped, and
	/// char_id is ignored. Otherwise one applicant leaves the dictionary and the first matching
	/// entry leaves the sorted list, which keeps its order. An unknown id changes nothing.
	/// </summary>
	public void DelApplyMemberInfo(uint char_id, bool isAll = false)
	{
		if (isAll)
		{
			this.last_list_id=0;
			applyMemberList.Clear();
			applyMemberDic.Clear();
			tmpApplyDic.Clear();
			return;
		}
		applyMemberDic.Remove(char_id);
		int count = applyMemberList.Count;
		for (int i=0; i<count; i++) {
			if (applyMemberList[i].char_idx == char_id) {
				applyMemberList.RemoveAt(i);
				break;
			}
		}
	}
	
	
	#region 检测是否清理列表
	/// <summary>
	/// Called at the start of each team-list reply: it empties the list and lookup only if the
	/// previous reply was final, then records whether this reply is.
	/// </summary>
	private void CheckClearList(byte is_over)
	{
		if (needClearFleetList) {
			needClearFleetList = false;
			fleetList.Clear();
			m_teamDataDic.Clear();
		}
		if (is_over != 0) {
			needClearFleetList = true;
		}
	}
	
	private void CheckClearMemberList(byte is_over)
	{
		if (initMemberList) {
			initMemberList = false;
			FleetMyData.Instance().InitMemeber();
		}
		if (is_over == 1) {
			initMemberList = true;
		}
	}
	
	/// <summary>
	/// The value passed in is the level ranking's is_finish field.
	/// </summary>
	private void CheckClearFleetLevelList(byte is_over)
	{
		if (needClearFleetLvList) {
			needClearFleetLvList = false;
			fleetLvList.Clear();
		}
		if (is_over != 0) {
			needClearFleetLvList = true;
		}
	}
	
	/// <summary>
	/// Clears both point-ranking lists together so they stay in step.
	/// </summary>
	private void CheckClearFleetPointList(bool is_over)
	{
		if (needClearFleetPointList) {
			needClearFleetPointList = false;
			m_fleetPointList.Clear();
			m_fleetRankList.Clear();
		}
		if (is_over) {
			needClearFleetPointList = true;
		}
	}
	
	/// <summary>
	/// The argument is the applicant-count test from OnHandleFleetApplyList, not a server flag.
	/// </summary>
	private void CheckClearFleetApplyList(bool is_over)
	{
		if (needClearFleetApplyList) {
			needClearFleetApplyList = false;
			applyMemberList.Clear();
			applyMemberDic.Clear();
		}
		if (is_over) {
			needClearFleetApplyList = true;
		}
	}
	#endregion
	
	#region 请求数据结构
	
	#region 请求我的战队信息
	/// <summary>
	/// Sends nothing while the player has no team; the data arrives later through the reply
	/// handlers.
	/// </summary>
	public void ReqMyFleetData(bool showWarn=true)
	{
		if(!CanReqMyFleetData(showWarn)) return;
		FleetNetManager.Instance.ReqMyCarTeamData();
	}
	#endregion
	
	
	#region 请求创建自定义战队
	/// <summary>
	/// Runs the name and cost checks, then the morale check. The return value says only whether the
	/// request was sent; a created team is applied later by the CREATE_CAR result.
	/// </summary>
	public bool ReqCreateWorldFleet(string team_name, int morale_index,bool showWarn=true)
	{
		if(!CanCreateFleet(team_name,showWarn)) return false;
		if(!CheckEnoughMorale(morale_index,showWarn)) return false;
		FleetNetManager.Instance.ReqCreateWorldCarTeam(team_name, morale_index);
		return true;
	}
	#endregion
	
	#region 请求加入车队
	/// <summary>
	/// When a join cost is configured and showCostWarn is set, the request waits for a confirmation
	/// tip, and the team id travels to OnClickJoin inside an object[]. Otherwise OnClickJoin is
	/// called directly with button index 0.
	/// </summary>
	public void ReqJoinFleet(uint team_id,bool showWarn=true, bool showCostWarn = true)
	{
		if(!CanJoinFleet(team_id,showWarn)) return;
		if(showCostWarn && DataConfigGame.CarTeam_JoinCost > 0){
			string strTips = Localization.Get("CAR_TEAM_4") + AwardTool.GetTypeName(DataConfigGame.CarTeam_JoinCostType) + AwardTool.ChangeValue(DataConfigGame.CarTeam_JoinCost) + Localization.Get("CAR_TEAM_5");
			TipManager.Instance.ShowTip(strTips, new UITipShowInfo.TipButtonClickCallBack(OnClickJoin), null, new object[]{team_id});
			return;
		}
		
		OnClickJoin(0, new object[]{team_id});
	}
	#endregion
	
	#region 请求车队列表
	public void ReqGlobalFleetList(bool checkTime=true, bool showWarn=true)
	{
		if (checkTime) {
			// Sent if never sent before (0) or if at least globalFleetReqSpaceTime has passed.
			// With a 5 second gap and the last request at 100, a call at 103 is dropped and one at
			// 105 goes through. checkTime false skips the test but still records the time, which
			// delays the next checked call.
			bool isOverTime = globalFleetOldReqTime == 0 || (float)TimeUtils.RealtimeSinceStartup - globalFleetOldReqTime >= globalFleetReqSpaceTime;
			if (!isOverTime) {
				LogManager.Log("ReqGlobalFleetList -> isOverTime = false");
				return;
			}
		}
		globalFleetOldReqTime=TimeUtils.RealtimeSinceStartup;
		FleetNetManager.Instance.ReqCarTeamList();
	}
	#endregion
	
	#region 请求车队等级列表
	public void ReqFleetLvList(uint begin = 1, uint count = 100, bool checkTime=true, bool showWarn=true)
	{
		if (checkTime) {
			// Same throttle as ReqGlobalFleetList; begin and count are passed through unchanged to
			// choose the ranking range.
			bool isOverTime = fleetLvRankOldReqTime == 0 || (float)TimeUtils.RealtimeSinceStartup - fleetLvRankOldReqTime >= fleetLvRankReqSpaceTime;
			if (!isOverTime) {
				LogManager.Log("ReqFleetLvList -> isOverTime = false");
				return;
			}
		}
		fleetLvRankOldReqTime=TimeUtils.RealtimeSinceStartup;
		FleetNetManager.Instance.ReqFleetLvList(begin, count);
	}
	#endregion
	
	#region 请求车队积分列表
	public void ReqFleetPointList(bool checkTime=true, bool showWarn=true)
	{
		if (checkTime) {
			// Same throttle, with its own timestamp, so the lists do not hold each other back.
			bool isOverTime = fleetPointRankOldReqTime == 0 || (float)TimeUtils.RealtimeSinceStartup - fleetPointRankOldReqTime >= fleetPointRankReqSpaceTime;
			if (!isOverTime) {
				LogManager.Log("ReqFleetPointList -> isOverTime = false");
				return;
			}
		}
		fleetPointRankOldReqTime=TimeUtils.RealtimeSinceStartup;
		FleetNetManager.Instance.ReqFleetPointList();
	}
	#endregion
	
	#region 请求申请列表
	public void ReqFleetApplyList(ulong char_id, uint page, bool checkTime=true, bool showWarn=true)
	{
		// A player without power gets neither a request nor a tip, whatever showWarn says.
		if (!FleetMyData.Instance().hasPower)
			return;
		
		if (checkTime) {
			bool isOverTime = fleetApplyOldReqTime == 0 || (float)TimeUtils.RealtimeSinceStartup - fleetApplyOldReqTime >= fleetApplyReqSpaceTime;
			if (!isOverTime) {
				LogManager.Log("ReqFleetApplyList -> isOverTime = false");
				return;
			}
		}
		fleetApplyOldReqTime=TimeUtils.RealtimeSinceStartup;
		FleetNetManager.Instance.ReqFleetApplyList(char_id, page);
	}
	#endregion
	
	#region 请求修改宣言
	public void ReqSetGroupPlacard(string placard,bool showWarn=true)
	{
		if (!CanModifyPlacard(placard,showWarn)) return;
		FleetNetManager.Instance.ReqSetGroupPlacard(placard);
	}
	#endregion
	
	#region 请求批准加入车队
	public void ReqCheckPassJoinFleet(uint id,bool showWarn=true)
	{
		if (!CanCheckPassJoinFleet(id,showWarn)) return;
		// The team id comes from FleetMyData, so approval always targets the player's own team.
		FleetNetManager.Instance.ReqApplyMemberJoin(FleetMyData.Instance().fleet_id, id);
	}
	#endregion
	
	#region 请求升级车队
	public void ReqUpgradeFleet(bool showWarn=true)
	{
		if (!CanUpgradeFleet(showWarn,true)) return;
		// Asks for the level above the current one; CanUpgradeFleet has already refused a team at
		// max level.
		byte level = (byte)(FleetMyData.Instance().lv + 1);
		FleetNetManager.Instance.ReqUpgradeFleet(level);
	}
	#endregion
	
	#region 请求捐献
	public void ReqItemDonate(uint count,bool showWarn=true)
	{
		if (!CanItemDonate(count,showWarn)) return;
		// Spends count tickets across the player's stacks, one use request per stack. With count 5
		// and stacks of 3 and 4, the first uses 3 (rest 2, total 3) and the second uses 2 (rest 0,
		// total 7), and the loop then stops because 7 >= 5.
		List<DataItemInfo> itemList = ItemDataManager.Instance.GetItemList(DataConfigGame.CarTeam_ticketID);
		uint tmpTotalCount = 0;
		int restCount = (int)count;
		for (int i=0; i<itemList.Count; i++) {
			if (tmpTotalCount >= count) {
				break;
			} else {
				tmpTotalCount += itemList[i].elem.amount;
				int tmpUseCount = Mathf.Min(restCount, (int)itemList[i].elem.amount);
				restCount -= tmpUseCount;
				ItemDataManager.Instance.ReqUseItem(itemList[i], (ushort)tmpUseCount, showWarn);
			}
		}
	}
	
	/// <summary>
	/// Money is checked by CanMoneyDonate before the donation request is sent.
	/// </summary>
	public void ReqMoneyDonate(uint money,bool showWarn=true)
	{
		if (!CanMoneyDonate(money,showWarn)) return;
		FleetNetManager.Instance.ReqMoneyDonateFleet(money);
	}
	#endregion
	
	#region 请求维护车队
	/// <summary>
	/// Maintenance is requested only after CanMaintain accepts the remaining time and funds.
	/// </summary>
	public void ReqMaintain(bool showWarn=true)
	{
		if (!CanMaintain(showWarn)) return;
		FleetNetManager.Instance.ReqMaintainFleet();
	}
	#endregion
	
	#region 请求更改成员战队权限
	public void ReqChangeMemberPower(uint  id, byte pos, zenvodor.app.team.PurviewType purview_type,bool showWarn=true)
	{
		// Only VICE_LEADER (appoint) and TEAM_MEMBER (dismiss) are accepted, each with its own
		// check. Any other purview is logged and not sent.
		switch (purview_type) {
			
			case PurviewType.VICE_LEADER:	//副队长
				if (!CanRenderManager(id, showWarn)) return;
				break;
				
			case PurviewType.TEAM_MEMBER:	//免职
				if (!CanFreeManager(id, showWarn)) return;
				break;
				
			default :
				LogManager.LogError("ReqChangeMemberPower -> purview_type = error,purview_type = "+(uint)purview_type);
				return;
		}
		FleetNetManager.Instance.ReqChangeMemberPower(id, pos, purview_type);
	}
	#endregion
	
	#region 请求踢出成员
	public void ReqKickMember(uint id,bool showWarn=true, bool pop_up = true)
	{
		if(!CanKickMember(id,showWarn)) return;
		// With a kick cost configured and pop_up set, the kick waits for PopupKickMemberTip to be
		// confirmed; otherwise it is sent at once.
		if(pop_up && DataConfigGame.CarTeam_KickMemberCost > 0){
			PopupKickMemberTip(id, showWarn);
			return;
		}
		SendReqKickMember(id, showWarn);
	}
	private void SendReqKickMember(uint id, bool showWarn = true)
	{
		// The request needs the member's team position, looked up from the id; ReqKickMember runs
		// CheckIsFleetMember before either path reaches here.
		FleetMemberInfo info = FleetMyData.Instance().GetMemberData(id);
		FleetNetManager.Instance.ReqKickMember(info.pos, id);
	}
	#endregion
	
	#region 请求退出车队
	public void ReqLeaveFleet(bool showWarn=true, bool showAssert=true)
	{
		if(!CanLeaveFleet(showWarn)) return;
		// With showAssert the quit waits for the player to confirm a tip; otherwise OnClickQuit
		// runs directly with button index 0.
		if(showAssert){
			string strTips = Localization.Get("CAR_TEAM_6");
			TipManager.Instance.ShowTip(strTips, new UITipShowInfo.TipButtonClickCallBack(OnClickQuit));
			return;
		}
		OnClickQuit(0, null);
	}
	#endregion
	
	#region 请求发送邮件宣言
	public void ReqSendEmail(uint id,bool showWarn=true)
	{
		if (!CanSendEmail(id,showWarn)) return;
		
	}
	#endregion
	
	#region 请求更改战队风采
	public void ReqChangeWorth(int morale_index,bool showWarn=true)
	{
		if (!CanChangeWorth(morale_index,showWarn)) return;
		// The request carries both settings, so the current join type is sent again, unchanged,
		// next to the new morale index.
		FleetNetManager.Instance.ReqChangeFleetSet(morale_index, FleetMyData.Instance().join_type);
	}
	#endregion
	
	#region 请求更改加入方式
	public void ReqChangeJoinStyle(GroupJoinType join_type,bool showWarn=true)
	{
		if (!CanChangeJoinStyle(join_type,showWarn)) return;
		// Same combined request; the current morale index is sent again next to the new join type.
		FleetNetManager.Instance.ReqChangeFleetSet(FleetMyData.Instance().morale_index, join_type);
	}
	#endregion
	
	#region 领取奖励
	public void ReqDrawAward(bool showWarn=true)
	{
		if (!CanDrawAward(showWarn)) return;
		
		FleetNetManager.Instance.ReqDrawAward();
	}
	#endregion
	#endregion
	
	
	#region 判断是否满足请求条件
	/// <summary>
	/// The Can* methods share a pattern. Checks run in order, the first failure shows a localized
	/// tip when showWarn is set and returns false, and true means the request may be sent. They
	/// read local state only, so the server can still refuse.
	/// </summary>
	public bool CanReqMyFleetData(bool showWarn)
	{
		string strTips = string.Empty;
		if (!this.HasCarTeam)
		{
			if (showWarn)
			{
				strTips = Localization.Get("CAR_TEAM_21");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		return true;
	}
	
	#region 创建车队
	/// <summary>
	/// The checks are, in order: not already in a team, a non-empty name, no forbidden words, a
	/// length within CarTeam_TeamNameLength as counted by string.Length, and enough of the creation
	/// currency. The last tip has a button that opens the shop.
	/// </summary>
	public bool CanCreateFleet(string team_name, bool showWarn=true)
	{
		string strTips = string.Empty;
		if (HasCarTeam) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_14");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		if (team_name == null || team_name.Length == 0) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_15");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}

		if (DataConfigForbidden.Singleton().ContainForbiddenWords(team_name)) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_16");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		int arrayLength = team_name.Length;
		if (arrayLength > DataConfigGame.CarTeam_TeamNameLength) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_17");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		DataUserInfo userInfo = DataUserManager.Singleton().GetUserInfo();
		if (!userInfo.GetIsEnough(DataConfigGame.CarTeam_CreatCostType, DataConfigGame.CarTeam_CreatCost)) {
			if (showWarn) {
				string strType = AwardTool.GetTypeName(DataConfigGame.CarTeam_CreatCostType);
				strTips = string.Format(Localization.Get("CAR_TEAM_18"), strType, DataConfigGame.CarTeam_CreatCost);
				strTips = strTips + string.Format(Localization.Get("CAR_TEAM_12"), strType);
				TipManager.Instance.ShowTip(strTips,new UITipShowInfo.TipButtonClickCallBack(PopUpGoShop));
			}
			return false;
		}

		return true;
	}
	
	public bool CheckEnoughMorale(int morale_index,bool showWarn=true)
	{
		string strTips = string.Empty;
		DataUserInfo vDataUserInfo = DataUserManager.Singleton().GetUserInfo();
		// The required morale is the CarTeam_Worth entry at morale_index, and it must not exceed
		// the player's morale; equal values pass.
		if (DataConfigGame.CarTeam_Worth[morale_index] > vDataUserInfo.morale) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_19");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		return true;
	}
	#endregion
	
	
	#region 加入车队
	public bool CanJoinFleet(uint team_id,bool showWarn=true)
	{
		string strTips = string.Empty;
		if (this.HasCarTeam) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_7"); 
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		// The team must be in m_teamDataDic, so joining works only for teams that a global list
		// reply has loaded.
		FleetInfo fleetInfo = this.GetCarTeamData(team_id);
		if (fleetInfo == null) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_8");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		{
			FleetInfo info=null;
			if(this.tmpApplyDic.TryGetValue(team_id,out info))
			{
				if(showWarn){
					strTips = Localization.Get("CAR_TEAM_53")+" - "+info.name;
					TipManager.Instance.ShowTip(strTips);
				}
				return false;
			}
		}
		
		if (fleetInfo.isFullMember) {
			if (showWarn) {
				strTips = fleetInfo.name + Localization.Get("CAR_TEAM_13");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		if (fleetInfo.isBan) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_52");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		DataUserInfo userInfo = DataUserManager.Singleton().GetUserInfo();
		// Uses the same CarTeam_Worth table as CheckEnoughMorale, indexed by the team's
		// morale_index; the tip shows the player's value and the required one.
		if (DataConfigGame.CarTeam_Worth[fleetInfo.morale_index] > userInfo.morale) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_9") + AwardTool.ChangeValue(userInfo.morale)
						+"\n[-]" + Localization.Get("CAR_TEAM_10") + AwardTool.ChangeValue(DataConfigGame.CarTeam_Worth[fleetInfo.morale_index])
						+ "\n" + Localization.Get("CAR_TEAM_11");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		// A shortfall in the joining currency offers the shop through the tip's button.
		if (!userInfo.GetIsEnough(DataConfigGame.CarTeam_JoinCostType, DataConfigGame.CarTeam_JoinCost)) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_4") + AwardTool.GetTypeName(DataConfigGame.CarTeam_JoinCostType) + AwardTool.ChangeValue(DataConfigGame.CarTeam_JoinCost) 
						+ Localization.Get("CAR_TEAM_12");
				TipManager.Instance.ShowTip(strTips,new UITipShowInfo.TipButtonClickCallBack(PopUpGoShop));
			}
			return false;
		}
		return true;
	}
	#endregion
	
	
	#region 修改宣言
	/// <summary>
	/// The player needs power in the team, and the new placard must differ from the current one and
	/// contain no forbidden words.
	/// </summary>
	public bool CanModifyPlacard(string Placard,bool showWarn=true)
	{
		string strTips = string.Empty;
		if (!this.HasCarTeam) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_21");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		if(!CheckPower(showWarn)) return false;
		
		if (Placard == FleetMyData.Instance().fleet_placard) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_68");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		if (DataConfigForbidden.Singleton().ContainForbiddenWords(Placard)) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_69");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		return true;
	}
	#endregion
	
	#region 批准加入车队
	/// <summary>
	/// The applicant must not already be a member, and the team must not be full.
	/// </summary>
	public bool CanCheckPassJoinFleet(uint id,bool showWarn=true)
	{
		string strTips = string.Empty;
		if (!this.HasCarTeam) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_21");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		if(!CheckPower(showWarn)) return false;
		
		FleetMemberInfo info = FleetMyData.Instance().GetMemberData(id);
		if (info != null) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_67");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		if (FleetMyData.Instance().isFullMember) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_66");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		return true;
	}
	#endregion	
	
	#region 升级车队
	/// <summary>
	/// With checkCost, the Up_Value for the current level from the level config is compared with
	/// team funds; funds equal to the cost pass.
	/// </summary>
	public bool CanUpgradeFleet(bool showWarn=true,bool checkCost=true)
	{
		string strTips = string.Empty;
		if (!this.HasCarTeam) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_21");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		if(!CheckPower(showWarn)) return false;
		
		if (FleetMyData.Instance().isMaxLevel) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_50");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		if (checkCost) {
			FleetLvConfigInfo configInfo = DataConfigFleetLv.Singleton().GetConfigInfo(FleetMyData.Instance().lv);
			if (configInfo.Up_Value > FleetMyData.Instance().fleet_funds) {
				if (showWarn) {
					strTips = Localization.Get("CAR_TEAM_51");
					TipManager.Instance.ShowTip(strTips);
				}
				return false;
			}
		}
		
		return true;
	}
	#endregion
	
	#region 捐献物品
	/// <summary>
	/// Only team membership and the ticket item count are checked; power in the team is not
	/// required.
	/// </summary>
	public bool CanItemDonate(uint count, bool showWarn=true)
	{
		string strTips = string.Empty;
		if (!this.HasCarTeam) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_21");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		if(!CostDataManager.CheckItemCost(DataConfigGame.CarTeam_ticketID,count,showWarn)) 
			return false;
		
		return true;
	}
	#endregion
	
	#region 捐献资金
	public bool CanMoneyDonate(uint money, bool showWarn=true)
	{
		string strTips = string.Empty;
		if (!this.HasCarTeam) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_21");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		// The money check gets true for its warning flag, so whether its own tip appears does not
		// follow showWarn.
		if(!CostDataManager.CheckCostEnough(3/*=金钱*/,money,true))
			return false;
		
		return true;
	}
	#endregion
	
	#region 维护车队
	public bool CanMaintain(bool showWarn=true)
	{
		string strTips = string.Empty;
		if (!this.HasCarTeam) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_21");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}

		if(!CheckPower(showWarn)) return false;
		
		// Remaining maintenance time is expiry minus server time, clamped at 0, so an expired team
		// (expiry 1000, now 1200) gives 0.
		int maintaining_time=Mathf.Max(0, (int)(FleetMyData.Instance().maintaining_time - TimeUtils.CurrentServerTime) );
		
		// Refused while more than CarTeam_MinMaintainTime remains, then against
		// CarTeam_MaxMaintainTime, then when FleetMyData reports isEnoughMaintain false.
		if (maintaining_time > DataConfigGame.CarTeam_MinMaintainTime) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_62");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		} else if (maintaining_time >= DataConfigGame.CarTeam_MaxMaintainTime) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_63");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		} else if (!FleetMyData.Instance().isEnoughMaintain) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_51");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// True only while more than 10 units of maintenance time remain: 10 left gives false, 11 gives
	/// true, and having no team gives false. CanGoPlayGame uses this to block races.
	/// </summary>
	public bool GetIsInMaintainingTime()
	{
		if(!this.HasCarTeam) return false;
		
		int maintaining_time=Mathf.Max(0, (int)(FleetMyData.Instance().maintaining_time - TimeUtils.CurrentServerTime) );
		
		return !(maintaining_time<=10);
	}
	#endregion
	
	#region 任命管理
	/// <summary>
	/// Only the leader may appoint. The target must be a member who is not already a manager, and
	/// manager slots must not be full.
	/// </summary>
	public bool CanRenderManager(uint id, bool showWarn=true)
	{
		string strTips = string.Empty;
		if (!this.HasCarTeam) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_21");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}

		FleetMemberInfo myInfo = FleetMyData.Instance().GetMyMemberData;
		if (myInfo == null) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_48");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		if (!myInfo.isLeader) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_57");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		// CheckIsFleetMember reads the same FleetMyData member data, so the lookup below finds the
		// member.
		if(!CheckIsFleetMember(id,showWarn)) return false;
		FleetMemberInfo info = FleetMyData.Instance().GetMemberData(id);
		
		if (info.isManage) {
			if (showWarn) {
				strTips = info.name + Localization.Get("CAR_TEAM_56");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		// When manager slots are full, the tip's button opens the upgrade tip through
		// PopupUpgradeFLeetTip.
		if (FleetMyData.Instance().isFullManager) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_55");
				TipManager.Instance.ShowTip(strTips,new UITipShowInfo.TipButtonClickCallBack(PopupUpgradeFLeetTip));
			}
			return false;
		}
		
		return true;
	}
	#endregion
	
	#region 免职管理
	/// <summary>
	/// Mirror of CanRenderManager: the leader may dismiss only a member who currently is a manager.
	/// </summary>
	public bool CanFreeManager(uint id, bool showWarn=true)
	{
		string strTips = string.Empty;
		if (!this.HasCarTeam) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_21");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		FleetMemberInfo myInfo = FleetMyData.Instance().GetMyMemberData;
		if (myInfo == null) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_48");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		if (!myInfo.isLeader) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_57");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		if(!CheckIsFleetMember(id,showWarn)) return false;
		FleetMemberInfo info = FleetMyData.Instance().GetMemberData(id);
		
		if (!info.isManage) {
			if (showWarn) {
				strTips = info.name + Localization.Get("CAR_TEAM_58");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		return true;
	}
	#endregion
	
	#region 踢出车队
	/// <summary>
	/// Needs power in the team. The target must be a member, not a manager, and outside
	/// isKickAegisTime.
	/// </summary>
	public bool CanKickMember(uint id, bool showWarn=true)
	{
		string strTips = string.Empty;
		if (!this.HasCarTeam) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_21");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		if(!CheckPower(showWarn)) return false;
		if(!CheckIsFleetMember(id,showWarn)) return false;
		
		FleetMemberInfo info = FleetMyData.Instance().GetMemberData(id);
		if (info.isManage) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_61");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		if (info.isKickAegisTime) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_65");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		return true;
	}
	#endregion
	
	#region 退出车队
	public bool CanLeaveFleet(bool showWarn=true)
	{
		string strTips = string.Empty;
		if (!this.HasCarTeam) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_21");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		// The player's own id from the user info is used to find their member record.
		uint id = DataUserManager.Singleton().GetUserInfo().ID;
		if(!CheckIsFleetMember(id,showWarn)) return false;
		
		FleetMemberInfo info = FleetMyData.Instance().GetMemberData(id);
		// A leader may leave at any time, but other members are held back while isKickAegisTime is
		// true.
		if (!info.isLeader && info.isKickAegisTime) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_72");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		return true;
	}
	#endregion
	
	#region 发送邮件宣言
	public bool CanSendEmail(uint id, bool showWarn=true)
	{
		string strTips = string.Empty;
		if (!this.HasCarTeam) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_21");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		if(!CheckPower(showWarn)) return false;
	
		return true;
	}
	#endregion
	
	#region 战队风采
	/// <summary>
	/// The new morale index must differ from the team's current one.
	/// </summary>
	public bool CanChangeWorth(int morale, bool showWarn=true)
	{
		string strTips = string.Empty;
		if (!this.HasCarTeam) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_21");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		if(!CheckPower(showWarn)) return false;
		if(morale==FleetMyData.Instance().morale_index)
		{
			if(showWarn){
				strTips = Localization.Get("CAR_TEAM_59");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		return true;
	}
	#endregion
	
	#region 加入方式
	/// <summary>
	/// The new join type must differ from the team's current one.
	/// </summary>
	public bool CanChangeJoinStyle(zenvodor.app.team.GroupJoinType join_type, bool showWarn=true)
	{
		string strTips = string.Empty;
		if (!this.HasCarTeam) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_21");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		if(!CheckPower(showWarn)) return false;
		if(join_type==FleetMyData.Instance().join_type)
		{
			if(showWarn){
				strTips = Localization.Get("CAR_TEAM_60");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		return true;
	}
	#endregion
	
	#region 领取奖励
	public bool CanDrawAward(bool showWarn)
	{
		string strTips = string.Empty;
		if (!this.HasCarTeam) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_21");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		DataUserInfo userInfo = DataUserManager.Singleton().GetUserInfo();
		// Being in a team by the group field is not enough; the player's member record must also
		// be loaded.
		FleetMemberInfo myMemberInfo = FleetMyData.Instance().GetMemberData(userInfo.ID);
		if (myMemberInfo == null) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_21");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		// Drawing requires nullAward. Otherwise hadAward or notAward picks the tip, and if neither
		// is set the tip is empty.
		if (!myMemberInfo.nullAward) {
			if (showWarn) {
				if (myMemberInfo.hadAward) {
					strTips = Localization.Get("CAR_TEAM_22");
				} else if (myMemberInfo.notAward) {
					strTips = Localization.Get("CAR_TEAM_23");
				}
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		// A team rank of 0 blocks drawing.
		if (FleetMyData.Instance().rank == 0) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_24");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		ActivityInfo aInfo = DataUserManager.Singleton().GetUserActivity().GetActivityInfo(zenvodor.app.activity.ActivityType.CAR_TEAM_RACE_TYPE);
		// Awards can be drawn only after the race activity reaches END_EVENT; a missing activity
		// record also blocks drawing.
		if (aInfo == null || aInfo.activityStatus != zenvodor.app.activity.ActivityEvent.END_EVENT) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_25");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		return true;
	}
	
	
	#endregion
	
	#region others
	/// <summary>
	/// Shared check: fails if the player's own member record is missing or lacks hasPower.
	/// </summary>
	public bool CheckPower(bool showWarn=true)
	{
		string strTips = string.Empty;
		FleetMemberInfo myInfo = FleetMyData.Instance().GetMyMemberData;
		
		if (myInfo == null) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_48");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		if (!myInfo.hasPower) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_49");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Shared check: the id must have a member record in FleetMyData.
	/// </summary>
	public bool CheckIsFleetMember(uint id, bool showWarn=true)
	{
		string strTips = string.Empty;
		FleetMemberInfo info = FleetMyData.Instance().GetMemberData(id);
		if (info == null) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_54");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		return true;
	}
	#endregion
	
	#region 去玩游戏
	/// <summary>
	/// The checks are, in order: team membership (the tip's button opens the team UI), a race
	/// config for the team competition (a missing config is only logged), race entry unlocked (the
	/// tip names the opening task), team-fight activity not closed, and maintenance time left
	/// according to GetIsInMaintainingTime.
	/// </summary>
	public bool CanGoPlayGame(bool showWarn=true)
	{
		string strTips = string.Empty;
		if(!HasCarTeam)
		{
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_30");
				TipManager.Instance.ShowTip(strTips,new UITipShowInfo.TipButtonClickCallBack(OnGoToMyFleet));
			}
			return false;
		}
		
		RaceDataInfo raceInfo = DataConfigRace.Singleton().GetTargetRace((uint)CompetitionType.CAR_TEAM, MainType.None);
		if (raceInfo == null) {
			Debug.LogError("xml error -> DataConfigRace -> id"+(uint)CompetitionType.CAR_TEAM);
			return false;
		}
		
		DataUserInfo userInfo = DataUserManager.Singleton().GetUserInfo();
		DataUserInstance instanceMgr = DataUserManager.Singleton().GetUserInstance();
		if (!instanceMgr.CanRaceEnter(CompetitionType.CAR_TEAM)) {
			if (showWarn) {
				TaskConfigInfo taskInfo = DataConfigTask.Singleton().GetConfigInfo(raceInfo.TaskOpenID);
				strTips = Localization.Get("GIRL_TIP_19") + taskInfo.Name;
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		ActivityInfo activityInfo = DataUserManager.Singleton().GetUserActivity().GetActivityInfo(zenvodor.app.activity.ActivityType.FIGHT_TEAM);
		if (activityInfo == null || activityInfo.activityStatus == zenvodor.app.activity.ActivityEvent.CLOSE_EVENT) {
			if(showWarn){
				string strTime = TimeUtils.GetTimeToHoursMinutes(DataConfigGame.CarTeam_gameStartTime);
				strTips = Localization.Get("CAR_TEAM_31") + strTime + Localization.Get("CAR_TEAM_32");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		if (!GetIsInMaintainingTime()) {
			if (showWarn) {
				strTips = Localization.Get("CAR_TEAM_71");
				TipManager.Instance.ShowTip(strTips);
			}
			return false;
		}
		
		return true;
	}
	#endregion
	#endregion
	
	#region 提示窗口
	/// <summary>
	/// Only plays the creation sound; no tip window is shown.
	/// </summary>
	void PopUpCreateTeamTip()
	{
		SoundManager.Singleton().m_SoundEffect.Play(SoundID.FLEET_CREATE, -1.0f);
	}
	private void PopUpJoinTeamTip()
	{
		string strTips = Localization.Get("CAR_TEAM_35") + FleetMyData.Instance().name + Localization.Get("CAR_TEAM_36");
		TipManager.Instance.ShowTip(strTips);
	}
	/// <summary>
	/// Acts only on button index 0, like every tip callback here; direct callers pass 0 to run the
	/// action without a tip.
	/// </summary>
	private void OnGoToMyFleet(int index, object vObj){
		if(index == 0){
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIFleet2");
		}
	}
	/// <summary>
	/// Shows the tip only when the flag is set and the player is now the leader, then clears the
	/// flag and returns true. If the player is not the leader, the flag stays set for a later call.
	/// </summary>
	public bool PopUpTeamLeaderChangeTip()
	{
		if(LeaderChange && FleetMyData.Instance().leader_id == DataUserManager.Singleton().GetUserInfo().ID){
			LeaderChange = false;
			string strTips = Localization.Get("CAR_TEAM_37");
			TipManager.Instance.ShowTip(strTips, new UITipShowInfo.TipButtonClickCallBack(OnGoToMyFleet), new string[]{Localization.Get("CAR_TEAM_38")});
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Hides the current UI before opening the shop on the team-money pay type.
	/// </summary>
	private void PopUpGoShop(int index, object vObj){
		if(index == 0){
			SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, UIManager.Singleton().GetCurrentUI().name);
			ShowUIInfo info = new ShowUIInfo();
			info.UIName = "UIShop";
			info.pSender = (uint)PayType.CARTEAM_MONEY;
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
		}
	}
	
	/// <summary>
	/// The team id comes back from the object[] packed by ReqJoinFleet. The team is recorded as
	/// pending before the request goes out, so CanJoinFleet refuses a second attempt even before
	/// the server answers.
	/// </summary>
	private void OnClickJoin(int index, object vObj){
		if(index == 0){
			uint team_id = (uint)((object[])vObj)[0];
			FleetInfo fInfo = GetCarTeamData(team_id);
			AddAppList(fInfo);
			FleetNetManager.Instance.ReqJoinCarTeam(team_id);
		}
	}
	
	private void OnClickQuit(int index, object vObj){
		if(index == 0){
			FleetNetManager.Instance.ReqQuitCarTeam();
		}
	}
	
	/// <summary>
	/// Packs id and showWarn into an object[] in that order, because OnKickMember casts them back
	/// by index.
	/// </summary>
	private void PopupKickMemberTip(uint id, bool showWarn)
	{
		string strTips = Localization.Get("CAR_TEAM_33") + DataConfigGame.CarTeam_KickMemberCost
						 + AwardTool.GetTypeName(DataConfigGame.CarTeam_KickMemberCostType) + Localization.Get("CAR_TEAM_34");
		
		TipManager.Instance.ShowTip(strTips, new UITipShowInfo.TipButtonClickCallBack(OnKickMember), null, new object[]{id,showWarn});
	}
	private void OnKickMember(int index, object vObj){
		if(index == 0){
			object[] obj = vObj as object[];
 			uint id = (uint)obj[0];
			bool showWarn = (bool)obj[1];
			SendReqKickMember(id, showWarn);
		}
	}
	
	private void PopupUpgradeFLeetTip(int index, object vObj){
		if(index == 0){
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIFleetUpgradeTip");
		}
	}
	#endregion
	
	/// <summary>
	/// A non-zero group field in the user info means the player is in a team; most Can* checks
	/// start from this.
	/// </summary>
	public bool HasCarTeam
	{
		get{
			return DataUserManager.Singleton().GetUserInfo().group != 0;
		}
	}
	
	public FleetInfo GetCarTeamData(uint team_id)
	{
		FleetInfo info;
		if (m_teamDataDic.TryGetValue(team_id, out info)) {
			return info;
		}
		return null;
	}
	
	// 强制取车队长id
	public uint GetCarMasterInfoForce(uint vIdx)
	{
		RankItemInfo info = GetCarTeamRankInfo(vIdx);
		if (info != null) {
			return ((FleetPointInfo)info.param).leader_id;
		}
		if (FleetMyData.Instance().fleet_id == vIdx) {
			return FleetMyData.Instance().leader_id;
		}
		return 0;
	}
	
	public RankItemInfo GetCarTeamRankInfo(uint vIdx)
	{
		// Linear search that compares each rank entry's char_idx field with the team id.
		for (int i = 0; i < m_fleetRankList.Count; i++) {
			if (m_fleetRankList[i].char_idx == vIdx) {
				return m_fleetRankList[i];
			}
		}
		return null;
	}
	
	//获取车队积分列表;
	public List<FleetPointInfo> fleetPointList
	{
		// Reading the list first discards it if the cached data belongs to another team period.
		get{
			CheckIsClearPointList();
			return m_fleetPointList;
		}
	}
	
	
	public List<RankItemInfo> GetFleetRankList()
	{
		// An empty list triggers an unthrottled request, but the reply arrives later, so this call
		// still returns the empty list; callers refresh on EVENT_FLEET_POINT_LIST_UPDATE.
		if (m_fleetRankList.Count == 0) {
			ReqFleetPointList(false);
		}
		
		CheckIsClearPointList();
		return m_fleetRankList;
	}
	
	private void CheckIsClearPointList()
	{
		if (!isSamePeriod) {
			m_fleetPointList.Clear();
			m_fleetRankList.Clear();
		}
	}
	
	/// <summary>
	/// Compares FleetMyData.instance_num with the period from the last team-fight end notice if one
	/// arrived, and otherwise with car_team_period from the user info. With m_activityPeriod 0,
	/// instance_num 7 and a user period of 7 it is true. After an end notice with period 8 it turns
	/// false, and the cached point lists are cleared on their next read.
	/// </summary>
	public bool isSamePeriod{
		get{
			if (this.m_activityPeriod != 0) {
				LogManager.Log("车队赛届数-----"+m_activityPeriod+"  车队届数---"+FleetMyData.Instance().instance_num);
				return FleetMyData.Instance().instance_num == m_activityPeriod;
			
			}else{
				LogManager.Log("角色信息车队届数-----"+DataUserManager.Singleton().GetUserInfo().car_team_period+"  车队届数---"+FleetMyData.Instance().instance_num);
				return FleetMyData.Instance().instance_num == DataUserManager.Singleton().GetUserInfo().car_team_period;
			}
					
		}
	}
}
