/*
 * Keeps the player's career and competition progress on the client and turns server replies into
 * that state. Handlers registered in OnEnable and removed in OnDisable fill CarrerList with
 * per-level pass records and CompetitionList with per-scene competition entries. Many replies
 * arrive in pages and are held in temporary fields until a message with is_finish == 1 commits
 * them; rank boards are collected the same way into myLevelRankInfos. Gameplay code reports
 * results through UpdateCarrerInfo, UpdateCompetitionEleInfo and the times updaters, which also
 * build the unlock lists. SetIsInit(false) and SetIsInitInSwitchUser(false) clear this state
 * between sessions.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using static zenvodor.protocol.ss2c;
using static zenvodor.protocol.c2ss;
using zenvodor.protocol;
using zenvodor.app.unit;
using zenvodor.app.rank;
using zenvodor.app.scene;
using zenvodor.app.activity;

public class DataUserInstance : DataUserBase
{
	/*
	 *  代码用途：
	 *  		记录玩家的副本数据
	 */

	private uint receivedTime;
	/// <summary>
	/// Finished rank boards, keyed by ID plus competitionType. The paged rank handlers append here
	/// and replace or merge an older board with the same key. Boards are removed by RemoveOldRank
	/// and by SetIsInitInSwitchUser(false).
	/// </summary>
	public List<LevelRankInfo> myLevelRankInfos = new List<LevelRankInfo>();

	/// <summary>
	/// Newly unlocked career levels, filled by UpdateCarrerInfo and GetNewUnLockLevelInfo.
	/// IsNewLevel and GetUnlockIndex search it by level ID, and the Clear methods empty it.
	/// </summary>
	public List<LevelDataInfo> unLockCareerInfo = new List<LevelDataInfo>();
	/// <summary>
	/// Competition types unlocked by the last deleted task; OnHandleUpdateTask rebuilds it.
	/// </summary>
	public List<CompetitionType> unLockCompetition = new List<CompetitionType>();

	/// <summary>
	/// Page buffer for OnHandleUpdateInstance. Scene elements from each page pile up here and
	/// become CompetitionList entries only when the page with is_finish == 1 arrives, which also
	/// clears the buffer.
	/// </summary>
	private List<GlobalSceneEle> tmpList = new List<GlobalSceneEle>();

	/// <summary>
	/// Per-level career records keyed by pass_info.instance_id. star is the best star count and
	/// times the play count; GetTotalStar sums star over this list, and that total drives every
	/// unlock check.
	/// </summary>
	public List<CarrerClientEle> CarrerList = new List<CarrerClientEle>();
	/// <summary>
	/// Competition entries keyed by competition_type plus scene_id or id; what param_1 and param_2
	/// hold depends on the type. For GoldMatch, param_1 is the difficulty stored as server level +
	/// 1 and param_2 is the best score. For ClassicRace, param_2 is the score divided by 10 and
	/// param_1 is the best personal vehicle score.
	/// </summary>
	public List<ClientCompetitionEle> CompetitionList = new List<ClientCompetitionEle>();

	/// <summary>
	/// Set when a career level gains stars. ClearCareerPlayedInfo and SetIsInit(false) reset it.
	/// </summary>
	public CarrerClientEle playedEleInfo = null;
	/// <summary>
	/// Set by RefreshClassicELe when a classic scene's total improves, or is first recorded with a
	/// nonzero total.
	/// </summary>
	public ClientCompetitionEle playedClassicEleInfo = null;

	public ChapterInfo unlockChapter = null;

	/// <summary>
	/// Rebuilt by each UpdateUnLockedLevel call. It holds the unlocked levels of one chapter in
	/// config order, followed by the first locked level if the chapter has one.
	/// </summary>
	private List<LevelDataInfo> m_CacheUnLockedLevel = new List<LevelDataInfo>();

	public uint car_master_times = 0; // 挑战赛次数
	public uint gold_total_times = 0; // 大奖赛次数

	// 接受次条消息的时间点
	private ulong weekly_reset_time;    // seconds
	private uint classical_reset_time; // seconds
	private uint car_master_reset_time; // seconds
	private uint gold_reset_time;

	// 剩余恢复时间
	public uint weeklyResetTime
	{
		// Each remaining-time property passes the stored reset value and receivedTime to
		// TimeUtils.RemainTime; receivedTime is the moment OnHandleCompetitionResetTime stored the
		// values. The weekly value is held as ulong and narrowed to uint here.
		get { return TimeUtils.RemainTime((uint)weekly_reset_time, receivedTime); }
	}

	public uint classicalResetTime
	{
		get { return TimeUtils.RemainTime(classical_reset_time, receivedTime); }
	}

	public uint carMasterResetTime
	{
		get { return TimeUtils.RemainTime(car_master_reset_time, receivedTime); }
	}

	public uint relayRestTime
	{
		get { return TimeUtils.RemainTime(gold_reset_time, receivedTime); }
	}

	#region Init & release resource
	private RepInstancePassInfo tmpPassInfo = null;
	private NotifyPlayerCompetitionList tmpCompetitionInfo = null;
	/// <summary>
	/// The last unlocked level found by UpdateCarrerInfo, and the one from its previous call. A
	/// change between the two is what marks a level as newly unlocked.
	/// </summary>
	private LevelDataInfo m_CurrentUnLockedInfo = null;
	private LevelDataInfo m_CacheUnlockedInfo = null;

	/// <summary>
	/// Each registration here is paired with an UnRegistEvent in OnDisable, so a disabled object
	/// stops receiving these messages.
	/// </summary>
	private void OnEnable()
	{
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_INSTANCE, OnHandleUpdateInstance);
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_INSTANCE_PASS_INFO, OnHandleInstancePassInfo);
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_PLAYER_COMPETITION_INFO, OnHandlePlayerCompetitionInfo);
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_COMPETITION_RESET_TIME, OnHandleCompetitionResetTime);

		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_FRIEND_COMP_DATA, OnHandleRankInfo);
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CLASSICAL_INSTANCE_RESULT, OnHandleClassicRankInfo);
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_FRIEND_BIG_AWARD_DATA, OnHandleDailyRewardRankInfo);
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_MADMAN_RACE_LIST, OnHandleMadMenRankList);
		RegistEvent(GameEvent.EventTask.TASK_DEL, OnHandleUpdateTask);
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_NOTICE_ACTIVITY_UPDATE, OnHandleActivityStatusUpdate);
	}

	private void OnDisable()
	{
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_INSTANCE, OnHandleUpdateInstance);
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_INSTANCE_PASS_INFO, OnHandleInstancePassInfo);
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_PLAYER_COMPETITION_INFO, OnHandlePlayerCompetitionInfo);
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_COMPETITION_RESET_TIME, OnHandleCompetitionResetTime);

		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_FRIEND_COMP_DATA, OnHandleRankInfo);
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CLASSICAL_INSTANCE_RESULT, OnHandleClassicRankInfo);
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_FRIEND_BIG_AWARD_DATA, OnHandleDailyRewardRankInfo);
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_MADMAN_RACE_LIST, OnHandleMadMenRankList);
		UnRegistEvent(GameEvent.EventTask.TASK_DEL, OnHandleUpdateTask);
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_NOTICE_ACTIVITY_UPDATE, OnHandleActivityStatusUpdate);
	}

	/// <summary>
	/// Passing true only forwards to the base class. Passing false clears the career and
	/// competition lists, the page buffer, playedEleInfo and both unlock lists. Rank boards stay
	/// until SetIsInitInSwitchUser is called.
	/// </summary>
	public override void SetIsInit(bool IsInit)
	{
		base.SetIsInit(IsInit);
		if (IsInit)
		{
			return;
		}

		tmpList.Clear();
		CarrerList.Clear();
		CompetitionList.Clear();
		playedEleInfo = null;
		unLockCareerInfo.Clear();
		unLockCompetition.Clear();

		// Debug
		string tempStr = "<color=red>QQQQQQQQQ清除所有关卡信息！</color>";
		LogManager.Log(tempStr);
	}

	/// <summary>
	/// 在切换账号的时候，防止数据还在使用
	/// </summary>
	/// <param name="IsInit"></param>
	public void SetIsInitInSwitchUser(bool IsInit)
	{
		// Only false clears, and it clears only the rank boards; pair it with SetIsInit(false) for
		// a full reset.
		if (IsInit)
		{
			return;
		}

		myLevelRankInfos.Clear();
	}

	/// <summary>
	/// 获得赛事准入,因付费不可开启的赛事返回假
	/// </summary>
	/// <returns><c>true</c> if this instance can race enter the specified m_CompetitionType; otherwise, <c>false</c>.</returns>
	/// <param name="m_CompetitionType">M_ competition type.</param>
	public bool CanRaceEnter(CompetitionType m_CompetitionType)
	{
		// Returns true only when the race config exists, is not marked LockEver, and its
		// TaskOpenID main task is passed. A missing config gives false.
		RaceDataInfo temp = DataConfigRace.Singleton().GetTargetRace((uint)m_CompetitionType, MainType.None);
		if (temp != null)
		{
			if (!temp.LockEver &&
				TaskDataManager.Instance.IsPassMainTask(temp.TaskOpenID))
			{
				return true;
			}
		}
		return false;
	}
	#endregion

	#region GetSet Function

	public void UpdateCarrerInfo(uint ID, byte StarCount)
	{
		// Stars only ever rise here: a lower or equal StarCount leaves an existing record
		// untouched, while an unknown level gets a new record with times = 1.
		CarrerClientEle tmpCarrer = GetCarrerInfoWithID(ID);
		if (tmpCarrer != null &&
			StarCount > tmpCarrer.pass_info.star)
		{
			tmpCarrer.pass_info.star = StarCount;
			playedEleInfo = tmpCarrer;
		}
		else if (tmpCarrer == null)
		{
			tmpCarrer = new CarrerClientEle();
			tmpCarrer.times = 1;
			tmpCarrer.pass_info.instance_id = ID;
			tmpCarrer.pass_info.star = StarCount;
			CarrerList.Add(tmpCarrer);
			if (StarCount > 0)
			{
				playedEleInfo = tmpCarrer;
			}
		}

		// Recomputes the chapter's unlock chain after the new stars. The returned last unlocked
		// level goes into unLockCareerInfo only when it differs from the previous call's result
		// and it has no record, or a record with times == 0. Example: stars on level 2 open level
		// 3, so the result moves from 2 to 3, and level 3, being unplayed, is added.
		m_CurrentUnLockedInfo = UpdateUnLockedLevel(ID);
		tmpCarrer = GetCarrerInfoWithID(m_CurrentUnLockedInfo.ID);

		if (m_CurrentUnLockedInfo != m_CacheUnlockedInfo)
		{
			if ((tmpCarrer == null) || (tmpCarrer != null && tmpCarrer.times == 0))
			{
				unLockCareerInfo.Add(m_CurrentUnLockedInfo);
			}
		}

		// Cached even when unchanged, so the next call compares against the latest result.
		m_CacheUnlockedInfo = m_CurrentUnLockedInfo;
	}

	public CarrerClientEle GetLastPlayedCareerEleInfo()
	{
		// Returns the last record in list order that has at least one star, or null when none has
		// any.
		CarrerClientEle target = null;
		for (int i = 0; i < CarrerList.Count; ++i)
		{
			if (CarrerList[i].pass_info.star >= 1)
			{
				target = CarrerList[i];
			}
		}

		return target;
	}

	/*
	 *  代码用途：
	 *  		1.拷贝数据中有记录单人赛大奖赛经典赛的数据，其他运动会车队赛数据发生变化的通知消息
	 *  		2.处理完通知中的数据需要刷新也数据后面的否则添加数据的操作
	 */
	// 更新赛事元素信息
	public void UpdateCompetitionEleInfo(CompetitionType competitionType, uint sceneID, uint score = 0, uint level = 0, uint subID = 0)
	{
		// Only ClassicRace, CarTeamRace and GoldMatch reach a refresh method; the other types are
		// accepted and ignored.
		switch (competitionType)
		{
			case CompetitionType.Sport:
				break;
			case CompetitionType.ClassicRace:
				RefreshClassicELe(sceneID, score);
				break;
			case CompetitionType.CarMaster:
				break;
			case CompetitionType.Overflow:
				break;
			case CompetitionType.CarTeamRace:
				RefreshCarTeamEle(level);
				break;
			case CompetitionType.Relay:
				break;
			case CompetitionType.GoldMatch:
				RefreshBigRewardEle(level, subID, sceneID, score);
				break;
			case CompetitionType.Knockout:
				break;
			case CompetitionType.Challenge:
				break;
			default:
				break;
		}
	}

	// 刷新车队赛数据
	private void RefreshCarTeamEle(uint levelIndex)
	{
		List<ClientCompetitionEle> aCompetitionEles = DataUserManager.Singleton().GetUserInstance().GetTargetCompitionList(CompetitionType.CarTeamRace);
		if (aCompetitionEles.Count != 0)
		{
			for (int i = 0; i < aCompetitionEles.Count; i++)
			{
				if (aCompetitionEles[i].id == levelIndex)
				{
					break;
				}
			}
		}
	}

	// 刷新经典赛车辆积分
	private void RefreshClassicELe(uint sceneID, uint score)
	{
		// tSelfScore starts at 0 and is taken from the player's own row of the cached classic
		// board for this scene, if one exists. GetRankInfo is called without canReq, so no request
		// is sent.
		float tSelfScore = 0f;
		InstanceRuleType aRuleType = (InstanceRuleType)((byte)DataConfigLevel.Singleton().GetLevelInfoByID(sceneID).ExType);

		LevelRankInfo TmpRankInfo = GetRankInfo(sceneID, CompetitionType.ClassicRace);
		if (TmpRankInfo != null)
		{
			RankItemInfo TmpItemInfo = TmpRankInfo.m_RankDataList.Find(p => p.char_idx == DataUserManager.Singleton().GetUserInfo().ID);
			if (TmpItemInfo != null)
			{
				tSelfScore = TmpItemInfo.score;
			}
			else
			{
				Debug.LogError("aRankItemInfo = null");
			}
		}

		ClientCompetitionEle tmpCompetitionEle = CompetitionList.Find(p => p.scene_id == sceneID);
		if (tmpCompetitionEle != null)
		{
			// Scores are kept as the reported score divided by 10, and only improvements count.
			// Example: with param_2 = 50 and score = 620, 620 / 10 = 62 exceeds 50, so the
			// friends' self classicScore grows by 12 and param_2 becomes 62.
			if (score / 10 > tmpCompetitionEle.param_2)
			{
				FriendsDataManager.Instance.GetSelfInfo().classicScore += score / 10 - tmpCompetitionEle.param_2;
				tmpCompetitionEle.param_2 = score / 10; // 玩家的总积分

				if (tSelfScore > tmpCompetitionEle.param_1)
				{
					tmpCompetitionEle.param_1 = (uint)tSelfScore;// 玩家的最高个人车辆积分
				}

				playedClassicEleInfo = tmpCompetitionEle;
			}
		}
		else if (tmpCompetitionEle == null)
		{
			// A first result for the scene creates an entry whose id is the level's ExType, with
			// times = 1. It also adds the full score / 10 to classicScore.
			tmpCompetitionEle = new ClientCompetitionEle();
			tmpCompetitionEle.competition_type = CompetitionType.ClassicRace;
			tmpCompetitionEle.id = DataConfigLevel.Singleton().GetLevelInfoByID(sceneID).ExType;
			tmpCompetitionEle.scene_id = sceneID;
			tmpCompetitionEle.param_2 = score / 10;
			tmpCompetitionEle.times = 1;

			FriendsDataManager.Instance.GetSelfInfo().classicScore += score / 10;
			if (tSelfScore > tmpCompetitionEle.param_1)
			{
				tmpCompetitionEle.param_1 = (uint)tSelfScore;// 玩家的最高个人车辆积分
			}
			CompetitionList.Add(tmpCompetitionEle);

			// Only a nonzero stored total marks the entry as just played.
			if (score / 10 > 0)
			{
				playedClassicEleInfo = tmpCompetitionEle;
			}
		}
	}

	// 刷新每日大奖赛
	private void RefreshBigRewardEle(uint level, uint subStationID, uint sceneID, uint score)
	{
		// Grand-prix entries are matched by sub-station id plus the difficulty in param_1, not by
		// scene. A scene_id mismatch is only logged, and the update still goes ahead.
		ClientCompetitionEle tmpCompetitionEle = CompetitionList.Find(p => p.competition_type == CompetitionType.GoldMatch && p.id == subStationID && p.param_1 == level);

		if (tmpCompetitionEle != null && tmpCompetitionEle.scene_id != sceneID)
		{
			LogManager.LogError("大奖赛的副本ID有误，更新副本出现问题！");
		}

		if (tmpCompetitionEle != null)
		{
			// Keeps the best score and makes sure the entry counts as played at least once.
			if (score > tmpCompetitionEle.param_2)
			{
				tmpCompetitionEle.param_2 = score;
			}

			if (tmpCompetitionEle.times <= 0)
			{
				tmpCompetitionEle.times = 1;
			}
		}
		else if (tmpCompetitionEle == null)
		{
			tmpCompetitionEle = new ClientCompetitionEle();
			tmpCompetitionEle.competition_type = CompetitionType.GoldMatch;
			tmpCompetitionEle.id = subStationID;
			tmpCompetitionEle.param_1 = level;
			tmpCompetitionEle.param_2 = score;
			tmpCompetitionEle.times = 1;
			tmpCompetitionEle.scene_id = sceneID;
			CompetitionList.Add(tmpCompetitionEle);
		}
	}

	// 清除经典赛的积分数据
	public void ClearClassicScore(CompetitionType competitionType, uint ruleType = 0)
	{
		// Zeroes both score fields of every entry whose type and id match. With the default
		// ruleType of 0, only entries with id 0 are touched.
		for (int i = 0; i < CompetitionList.Count; ++i)
		{
			if (CompetitionList[i].competition_type == competitionType &&
				CompetitionList[i].id == ruleType)
			{
				CompetitionList[i].param_1 = 0;
				CompetitionList[i].param_2 = 0;
			}
		}
	}
	/*
	 *  代码用途：
	 *  		数据刷新
	 */
	private object OnHandleActivityStatusUpdate(object pSender)
	{
		RepActivityStatusUpdate Msg = pSender as RepActivityStatusUpdate;

		// Each finished activity resets its own competition entries. Challenge clears times of
		// Challenge entries, DriftChallenge clears times of Armoured entries, ClassicalRace clears
		// both scores and times, Sports clears times of CarTeamRace entries, and Goldmatch clears
		// param_2 and times. The madman notice drops the four madman rank boards.
		if (Msg.activity_type == ActivityType.Challenge
			&& Msg.status == ActivityEvent.Finish)
		{
			for (int i = 0; i < CompetitionList.Count; ++i)
			{
				if (CompetitionList[i].competition_type == CompetitionType.Challenge)
				{
					CompetitionList[i].times = 0;
				}
			}

			LogManager.Log("距离挑战赛 更新" + Msg.activity_type + "已完次数！");
		}
		else if (Msg.activity_type == ActivityType.DriftChallenge
			&& Msg.status == ActivityEvent.Finish)
		{
			for (int i = 0; i < CompetitionList.Count; ++i)
			{
				if (CompetitionList[i].competition_type == CompetitionType.Armoured)
				{
					CompetitionList[i].times = 0;
				}
			}

			LogManager.Log("漂移挑战赛 更新" + Msg.activity_type + "已完次数！");
		}
		else if (Msg.activity_type == ActivityType.ClassicalRace
			&& Msg.status == ActivityEvent.Finish)
		{
			for (int i = 0; i < CompetitionList.Count; ++i)
			{
				if (CompetitionList[i].competition_type == CompetitionType.ClassicRace)
				{
					CompetitionList[i].param_1 = 0;
					CompetitionList[i].param_2 = 0;
					CompetitionList[i].times = 0;
				}
			}

			LogManager.Log("经典赛 更新" + Msg.activity_type + "已完次数！");
		}
		else if (Msg.activity_type == ActivityType.Sports
			&& Msg.status == ActivityEvent.Finish)
		{
			for (int i = 0; i < CompetitionList.Count; ++i)
			{
				if (CompetitionList[i].competition_type == CompetitionType.CarTeamRace)
				{
					CompetitionList[i].times = 0;
				}
			}

			LogManager.Log("车队赛 更新" + Msg.activity_type + "已完次数！");
		}
		else if (Msg.activity_type == ActivityType.Goldmatch
			&& Msg.status == ActivityEvent.Finish)
		{
			for (int i = 0; i < CompetitionList.Count; ++i)
			{
				if (CompetitionList[i].competition_type == CompetitionType.GoldMatch)
				{
					CompetitionList[i].param_2 = 0;
					CompetitionList[i].times = 0;
				}
			}

			LogManager.Log("大奖赛 更新" + Msg.activity_type + "已完次数！");
		}
		else if (Msg.activity_type == ActivityType.MadmanRaceNotify
			&& Msg.status == ActivityEvent.Finish)
		{
			// Madman boards use the rule type value as their ID, as OnHandleMadMenRankList builds
			// them, so these calls remove them by rule type.
			RemoveOldRank(CompetitionType.MadManRace, (uint)InstanceRuleType.HighScore);
			RemoveOldRank(CompetitionType.MadManRace, (uint)InstanceRuleType.DangerousDrift);
			RemoveOldRank(CompetitionType.MadManRace, (uint)InstanceRuleType.BreakThrough);
			RemoveOldRank(CompetitionType.MadManRace, (uint)InstanceRuleType.SuperDrift);

			LogManager.Log("清除狂人赛排行榜！");
		}

		return null;
	}

	/*
	 *  代码用途：
	 *  		获取经典赛的总分数
	 *  @param ruleType：经典赛的规则类型
	 */
	public uint GetClaasicTotalScore(InstanceRuleType ruleType = InstanceRuleType.None)
	{
		// Adds param_2 of every ClassicRace entry, optionally limited to one rule type, which is
		// compared with the low byte of id. Example: entries holding 12 and 30 sum to 42; no
		// matching entries give 0.
		uint aTotalScore = 0;

		for (int i = 0; i < CompetitionList.Count; i++)
		{
			if (CompetitionList[i].competition_type != CompetitionType.ClassicRace)
			{
				continue;
			}

			if (ruleType != InstanceRuleType.None && (int)ruleType != (byte)CompetitionList[i].id)
			{
				continue;
			}

			aTotalScore = aTotalScore + CompetitionList[i].param_2;
		}

		return aTotalScore;
	}

	/*
	 *  代码用途：
	 *  		通过关卡ID获得关卡信息
	 *  
	 *  @param ID：关卡ID
	 */
	// 获取关卡元素通过ID
	public CarrerClientEle GetCarrerInfoWithID(uint ID)
	{
		// Linear search that returns the first record with the ID, or null.
		for (int i = 0; i < CarrerList.Count; i++)
		{
			if (CarrerList[i].pass_info.instance_id == ID)
			{
				return CarrerList[i];
			}
		}
		return null;
	}

	/*
	 *  代码用途：
	 *  		判断该关卡是否通过
	 *  
	 *  @param ID：关卡ID   star：星级
	 */
	public bool HadPlayedEle(uint ID, uint star)
	{
		// Only the first record with the ID decides: it must have been played (times > 0) and hold
		// at least the requested stars.
		for (int i = 0; i < CarrerList.Count; i++)
		{
			if (CarrerList[i].pass_info.instance_id == ID)
			{
				if (CarrerList[i].times > 0 && CarrerList[i].pass_info.star >= star)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		return false;
	}

	public int GetStarCountByID(uint ID)
	{
		for (int i = 0; i < CarrerList.Count; i++)
		{
			if (CarrerList[i].pass_info.instance_id == ID)
			{
				// Returns 0 both for a record with no stars and for a level with no record.
				return CarrerList[i].pass_info.star;
			}
		}
		return 0;
	}

	public List<LevelDataInfo> GetUnLockedLevel()
	{
		// Returns the cached list itself, so its contents change with the next UpdateUnLockedLevel
		// call.
		return m_CacheUnLockedLevel;
	}

	public LevelDataInfo UpdateUnLockedLevel(uint id)
	{
		// The cache is cleared first, so an early return leaves it empty. Null is returned for
		// unknown levels and for levels that are neither SoloTour nor Challenge.
		m_CacheUnLockedLevel.Clear();
		LevelDataInfo lastLockedLevel = null;
		DataConfigLevel config = DataConfigLevel.Singleton();
		LevelDataInfo info = config.GetLevelInfoByID(id);
		if (info == null || (info.MainType != zenvodor.app.scene.CompetitionType.SoloTour && info.MainType != zenvodor.app.scene.CompetitionType.Challenge))
		{
			return lastLockedLevel;
		}

		// The level's SubType serves as the chapter ID for this lookup.
		List<LevelDataInfo> allLevelInCurChapter = config.GetLevelInfoByChapterID(info.SubType);

		for (int i = 0; i < allLevelInCurChapter.Count; i++)
		{
			// The first level is always open. Any later level needs total stars of at least its
			// Unlock_Stars and at least DataConfigGame.FrontStarOpen stars on the level before it.
			// The first level that fails is still cached before the loop stops; for example, with
			// A and B open and C locked, the cache is [A, B, C] and B is returned.
			if (i == 0 || (allLevelInCurChapter[i].Unlock_Stars <= GetTotalStar() && GetStarCountByID(allLevelInCurChapter[i - 1].ID) >= DataConfigGame.FrontStarOpen))
			{
				m_CacheUnLockedLevel.Add(allLevelInCurChapter[i]);
				lastLockedLevel = allLevelInCurChapter[i];
			}
			else
			{
				m_CacheUnLockedLevel.Add(allLevelInCurChapter[i]);
				break;
			}
		}

		return lastLockedLevel;
	}
	#endregion

	#region Protocol Analyze
	/*
	 *  代码用途：
	 *  		收到服务器传过来的副本通知数据
	 *  
	 *  @param pSender：服务器返回的数据
	 */
	private object OnHandleUpdateInstance(object pSender)
	{
		// Pages keep appending to the tmpList field until is_finish == 1; nothing in
		// CompetitionList changes before that.
		RepGlobalInstanceList tmpInfo = (RepGlobalInstanceList)pSender;

		for (int i = 0; i < tmpInfo.amount; i++)
		{
			tmpList.Add(tmpInfo.elems[i]);
		}

		List<ClientCompetitionEle> needRemoveEles = new List<ClientCompetitionEle>();
		List<ClientCompetitionEle> needAddEles = new List<ClientCompetitionEle>();

		if (tmpInfo.is_finish == 1)
		{
			// Old entries of the same type are collected first and removed afterwards, so
			// CompetitionList is not changed while it is being walked. For GoldMatch, only entries
			// of the reported difficulty (level + 1) are replaced; other types lose all their
			// entries.
			for (int i = 0; i < CompetitionList.Count; i++)
			{
				if (CompetitionList[i].competition_type == tmpInfo.competition_type)
				{
					if (tmpInfo.competition_type == CompetitionType.GoldMatch ?
						tmpInfo.level + 1 == CompetitionList[i].param_1 : true)
					{
						needRemoveEles.Add(CompetitionList[i]);
					}
				}
			}

			// New entries start unplayed with a zero score. GoldMatch stores level + 1 as param_1
			// (server level 0 becomes 1), madman entries take their id from the level's ExType,
			// and other types keep the element id.
			for (int i = 0; i < tmpList.Count; i++)
			{
				ClientCompetitionEle newEle = new ClientCompetitionEle();
				newEle.competition_type = tmpInfo.competition_type;
				newEle.scene_id = tmpList[i].scene_id;
				newEle.param_1 = (uint)(tmpInfo.competition_type == CompetitionType.GoldMatch ? tmpInfo.level + 1 : 0);
				newEle.param_2 = 0;
				newEle.times = 0;

				if (tmpInfo.competition_type == CompetitionType.MadManRace)
				{
					newEle.id = DataConfigLevel.Singleton().GetLevelInfoByID(tmpList[i].scene_id).ExType;
				}
				else
				{
					newEle.id = tmpList[i].id;
				}

				needAddEles.Add(newEle);
			}

			for (int i = 0; i < needRemoveEles.Count; i++)
			{
				CompetitionList.Remove(needRemoveEles[i]);
			}

			needRemoveEles.Clear();

			for (int i = 0; i < needAddEles.Count; i++)
			{
				CompetitionList.Add(needAddEles[i]);
			}
			needAddEles.Clear();
			// Clearing the page buffer here makes the next list message start fresh.
			tmpList.Clear();
		}

		return null;
	}

	// 玩家的赛车的次数
	private object OnHandleUpdateTimes(object pSender)
	{
		for (int i = 0; i < CompetitionList.Count; i++)
		{
			CompetitionList[i].param_2 = 0;
		}
		return null;
	}


	/*
	 *  代码用途：
	 *  		检测需要更新的是否是该赛事需要检测的更新
	 */
	private uint CheckUpdateContainsInfo(CompetitionType TargetType, uint TargetID)
	{
		// Overflow entries match by type alone; others need both id and type. The first match's
		// param_2 is returned, or 0 when nothing matches.
		for (int i = 0; i < CompetitionList.Count; i++)
		{
			if (TargetType == CompetitionType.Overflow && CompetitionList[i].competition_type == CompetitionType.Overflow)
			{
				return CompetitionList[i].param_2;
			}
			else if (CompetitionList[i].id == TargetID && CompetitionList[i].competition_type == TargetType)
			{
				return CompetitionList[i].param_2;
			}
		}
		return 0;
	}

	/*
	 *  代码用途：
	 *  		收到服务器传过来的关卡信息
	 *  
	 *  @param pSender：服务器返回的数据
	 */
	private object OnHandleInstancePassInfo(object pSender)
	{
		RepInstancePassInfo tmpInfo = (RepInstancePassInfo)pSender;

		for (int i = 0; i < tmpInfo.amount; i++)
		{
			// Records are merged by instance_id. Unknown ones are added as received. Known ones
			// get cost_time, destory_car, drift_distance and star overwritten, while their times
			// is kept.
			CarrerClientEle tmpEle = CarrerList.Find(p => p.pass_info.instance_id == tmpInfo.pass_info[i].pass_info.instance_id);
			if (tmpEle == null)
			{
				CarrerList.Add(tmpInfo.pass_info[i]);
			}
			else
			{
				tmpEle.pass_info.cost_time = tmpInfo.pass_info[i].pass_info.cost_time;
				tmpEle.pass_info.destory_car = tmpInfo.pass_info[i].pass_info.destory_car;
				tmpEle.pass_info.drift_distance = tmpInfo.pass_info[i].pass_info.drift_distance;
				tmpEle.pass_info.star = tmpInfo.pass_info[i].pass_info.star;
			}
		}

		LogManager.Log("InstancePassInfo:" + CarrerList.Count);
		return null;
	}

	/*
	 *  代码用途：
	 *  		收到服务器传过来的赛事信息
	 *  
	 *  @param pSender：服务器返回的数据
	 */
	private object OnHandlePlayerCompetitionInfo(object pSender)
	{
		NotifyPlayerCompetitionList tmpInfo = (NotifyPlayerCompetitionList)pSender;

		for (int i = 0; i < tmpInfo.amount; i++)
		{

			// Server values are normalised before storing so they match what the local update
			// methods write. GoldMatch difficulty is shifted by one, madman and classic ids become
			// the level's ExType, and classic scores are scaled.
			if (tmpInfo.elems[i].competition_type == CompetitionType.GoldMatch)
			{
				// 增加难度信息
				tmpInfo.elems[i].param_1++;
			}
			else if (tmpInfo.elems[i].competition_type == CompetitionType.MadManRace)
			{
				tmpInfo.elems[i].id = DataConfigLevel.Singleton().GetLevelInfoByID(tmpInfo.elems[i].scene_id).ExType;
			}
			else if (tmpInfo.elems[i].competition_type == CompetitionType.ClassicRace)
			{
				// 处理经典赛中的积分
				tmpInfo.elems[i].param_2 = tmpInfo.elems[i].param_2 / 10;
				tmpInfo.elems[i].id = DataConfigLevel.Singleton().GetLevelInfoByID(tmpInfo.elems[i].scene_id).ExType;
				// param_2 was divided by 10 just above (1234 becomes 123). Here param_1 is divided
				// by 100 for SpacPver and MaxDrift and kept unchanged for FreeMode and TimeLimit.
				switch ((InstanceRuleType)((byte)tmpInfo.elems[i].id))
				{
					case InstanceRuleType.SpacPver:
						tmpInfo.elems[i].param_1 = tmpInfo.elems[i].param_1 / 100;
						break;   // 极速
					case InstanceRuleType.MaxDrift:
						tmpInfo.elems[i].param_1 = tmpInfo.elems[i].param_1 / 100;
						break;    // 飘移
					case InstanceRuleType.FreeMode:
						tmpInfo.elems[i].param_1 = tmpInfo.elems[i].param_1;
						break;    // 自由
					case InstanceRuleType.TimeLimit:
						tmpInfo.elems[i].param_1 = tmpInfo.elems[i].param_1;
						break;    // 夺魁
				}
			}

			// Entries are appended without checking for an existing one with the same scene;
			// GetTargetCompitionList later keeps only the first per scene_id.
			CompetitionList.Add(tmpInfo.elems[i]);

			// SoloTour entries are mirrored into CarrerList, carrying the play count from param_1
			// into times. An unknown level gets a new empty zero-star record.
			if (tmpInfo.elems[i].competition_type == CompetitionType.SoloTour)
			{
				CarrerClientEle aTmpCarrerELe = CarrerList.Find(p => p.pass_info.instance_id == tmpInfo.elems[i].scene_id);
				if (aTmpCarrerELe == null)
				{
					aTmpCarrerELe = new CarrerClientEle();
					aTmpCarrerELe.pass_info.star = 0;
					aTmpCarrerELe.pass_info.cost_time = 0;
					aTmpCarrerELe.pass_info.destory_car = 0;
					aTmpCarrerELe.pass_info.drift_distance = 0;
					aTmpCarrerELe.times = tmpInfo.elems[i].param_1;
					aTmpCarrerELe.pass_info.instance_id = tmpInfo.elems[i].scene_id;
					CarrerList.Add(aTmpCarrerELe);
				}
				else
				{
					aTmpCarrerELe.times = tmpInfo.elems[i].param_1;
				}
			}
		}

		// Marks the data as initialised; with true, SetIsInit clears nothing.
		SetIsInit(true);

		return null;
	}

	/*
	 *  代码用途：
	 *  		收到服务器传过来的赛事刷新信息
	 *  @param pSender：服务器返回的数据
	 */
	private object OnHandleCompetitionResetTime(object pSender)
	{
		var Msg = pSender as RepCompetitionResetTime;
		LogManager.Log("ResetCompetitionTime: " + Msg.header);
		// The reset values are stored together with the current RealtimeSinceStartup, so the
		// remaining-time properties can measure from the moment of receipt.
		weekly_reset_time = Msg.weekly_reset_time;
		classical_reset_time = Msg.classical_reset_time;
		car_master_reset_time = Msg.car_master_reset_time;
		gold_reset_time = Msg.gold_reset_time;
		receivedTime = TimeUtils.RealtimeSinceStartup;

		return null;
	}
	#endregion

	#region Get Function

	// 获得指定赛事类型的所有关卡
	public List<ClientCompetitionEle> GetTargetCompitionList(CompetitionType competitionType, uint subType = 0)
	{
		// Builds a new list on each call; this local tmpList hides the page-buffer field of the
		// same name.
		List<ClientCompetitionEle> tmpList = new List<ClientCompetitionEle>();

		for (int i = 0; i < CompetitionList.Count; i++)
		{
			// A subType of 0 means no filter. Otherwise, GoldMatch entries must have param_1 (the
			// difficulty) equal to it, and MadManRace entries must have id equal to it. Entries
			// with a repeated scene_id are skipped, so the first one wins.
			if (CompetitionList[i] != null && CompetitionList[i].competition_type == competitionType)
			{
				// 大奖赛
				if (competitionType == CompetitionType.GoldMatch)
				{
					// 获得指定一个难度的大奖赛关卡
					if (subType != 0 && CompetitionList[i].param_1 != subType)
					{
						continue;
					}
				}

				// 疯狂赛
				if (competitionType == CompetitionType.MadManRace)
				{
					// 获得指定一个子赛事的狂人赛关卡
					if (subType != 0 && CompetitionList[i].id != subType)
					{
						continue;
					}
				}

				// 排除相同的
				if (IsInList(tmpList, CompetitionList[i].scene_id))
				{
					continue;
				}

				tmpList.Add(CompetitionList[i]);
			}
		}

		return tmpList;
	}

	// 检测是否包含场景ID
	private bool IsInList(List<ClientCompetitionEle> eles, uint sceneID)
	{
		for (int i = 0; i < eles.Count; i++)
		{
			if (eles[i].scene_id == sceneID)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// 经典赛每一个赛车关卡的分数
	/// </summary>
	/// <param name="sceneID">Scene I.</param>
	public uint GetClassicLevelScore(uint sceneID)
	{
		// Returns param_2 (the score / 10) of the first ClassicRace entry for the scene, or 0 if
		// there is none.
		for (int i = 0; i < CompetitionList.Count; i++)
		{
			if (CompetitionList[i].competition_type != CompetitionType.ClassicRace)
			{
				continue;
			}

			if (CompetitionList[i].scene_id == sceneID)
			{
				return CompetitionList[i].param_2;
			}
		}
		return 0;
	}

	/// <summary>
	/// 单个经典赛玩法的总得分
	/// </summary>
	/// <returns>The classic sub total score.</returns>
	/// <param name="competitionType">Competition type.</param>
	/// <param name="exType">Ex type.</param>
	public uint GetClassicSubTotalScore(CompetitionType competitionType, uint exType)
	{
		uint totalScore = 0;
		for (int i = 0; i < CompetitionList.Count; i++)
		{
			// Sums param_2 over entries of the given type whose id equals exType.
			if (CompetitionList[i] != null && CompetitionList[i].competition_type == competitionType && CompetitionList[i].id == (uint)exType)
			{
				totalScore += CompetitionList[i].param_2;
			}
		}

		return totalScore;
	}

	/// <summary>
	/// 经典赛赛事分数在排行榜中
	/// </summary>
	/// <returns>The classic score in rank.</returns>
	/// <param name="m_CompetitionType">M_ competition type.</param>
	/// <param name="m_sceneID">M_scene I.</param>
	public uint GetClassicScoreInRank(CompetitionType m_CompetitionType, uint m_sceneID)
	{
		uint tSelfScore = 0;
		// Reads the player's row from cached boards only. If several rows match, the last one
		// found wins, and the float score is truncated to uint (61.75 becomes 61).
		uint tSelfID = DataUserManager.Singleton().GetUserInfo().ID;

		for (int i = 0; i < myLevelRankInfos.Count; i++)
		{
			if (myLevelRankInfos[i].competitionType != m_CompetitionType ||
				myLevelRankInfos[i].ID != m_sceneID)
			{
				continue;
			}

			for (int j = 0; j < myLevelRankInfos[i].m_RankDataList.Count; j++)
			{
				if (myLevelRankInfos[i].m_RankDataList[j].char_idx == tSelfID)
				{
					tSelfScore = (uint)myLevelRankInfos[i].m_RankDataList[j].score;
				}
			}
		}

		return tSelfScore;       // No Info Record
	}


	/// <summary>
	/// 获取大奖赛某个子赛事数据
	/// </summary>
	/// <returns>The daily reward compition.</returns>
	/// <param name="exType">Ex type.</param>
	/// <param name="subStationID">Sub station I.</param>
	public ClientCompetitionEle GetDailyRewardCompition(uint exType, uint subStationID)
	{
		// exType is compared with param_1, the difficulty, and subStationID with id.
		for (int i = 0; i < CompetitionList.Count; i++)
		{
			if (CompetitionList[i] == null || CompetitionList[i].competition_type != CompetitionType.GoldMatch)
			{
				continue;
			}

			if (CompetitionList[i].param_1 == exType && CompetitionList[i].id == subStationID)
			{
				return CompetitionList[i];
			}
		}

		return null;
	}

	public ClientCompetitionEle GetDailyRewardCompitionWithID(uint exType, uint StationID)
	{
		// Works like GetDailyRewardCompition but is keyed by scene_id instead of id.
		for (int i = 0; i < CompetitionList.Count; i++)
		{
			if (CompetitionList[i] == null || CompetitionList[i].competition_type != CompetitionType.GoldMatch)
			{
				continue;
			}

			if (CompetitionList[i].param_1 == exType && CompetitionList[i].scene_id == StationID)
			{
				return CompetitionList[i];
			}
		}

		return null;
	}


	/// <summary>
	/// 获取车队赛某个子赛事数据
	/// </summary>
	/// <returns>The team compition.</returns>
	/// <param name="StationID">Station I.</param>
	public ClientCompetitionEle GetTeamCompitionWithID(uint StationID)
	{
		// Returns the first CarTeamRace entry with this scene id, or null.
		for (int i = 0; i < CompetitionList.Count; i++)
		{
			if (CompetitionList[i] == null || CompetitionList[i].competition_type != CompetitionType.CarTeamRace)
			{
				continue;
			}

			if (CompetitionList[i].scene_id == StationID)
			{
				return CompetitionList[i];
			}
		}

		return null;
	}

	/// <summary>
	/// 获取大奖赛总分
	/// </summary>
	/// <returns>The daily reward sub archievement.</returns>
	public uint GetRewardSubStationTotalScore(uint exType)
	{
		// Sums param_2 of every GoldMatch entry of one difficulty.
		uint tTotalScore = 0;
		for (int i = 0; i < CompetitionList.Count; i++)
		{
			if (CompetitionList[i] == null || CompetitionList[i].competition_type != CompetitionType.GoldMatch)
			{
				continue;
			}

			if (CompetitionList[i].param_1 == exType)
			{
				tTotalScore += CompetitionList[i].param_2;
			}
		}

		return tTotalScore;
	}

	// 获得子赛事的个人最高成绩
	public int GetCurrentSubBestScore(CompetitionType m_CompetitionType, int m_level, int m_SubIndex, uint playerID)
	{
		int tSelfScore = 0;

		// m_level is used as the board ID. The row's param is read as the float[] of per-station
		// scores that OnHandleDailyRewardRankInfo stores; m_SubIndex picks one, truncated to int.
		// No board or no row gives 0.
		LevelRankInfo tRankInfo = GetRankInfo((uint)m_level, m_CompetitionType);
		if (tRankInfo != null &&
			tRankInfo.m_RankDataList.Count > 0)
		{
			for (int j = 0; j < tRankInfo.m_RankDataList.Count; j++)
			{
				float[] tParams = tRankInfo.m_RankDataList[j].param as float[];
				if (tRankInfo.m_RankDataList[j].char_idx == playerID)
				{
					return (int)tParams[m_SubIndex];
				}
			}


		}

		return 0;
	}
	#endregion

	#region Post Success Update Info

	// 完成该场赛事
	public void UpdateCompitionTimes(CompetitionType competitionType, uint sceneID)
	{
		// Increments times of the first entry with a matching type and scene only; an unknown
		// scene changes nothing.
		if (CompetitionList.Count == 0)
		{
			return;
		}

		for (int i = 0; i < CompetitionList.Count; i++)
		{
			if (CompetitionList[i] == null)
			{
				continue;
			}

			if (CompetitionList[i].competition_type == competitionType && CompetitionList[i].scene_id == sceneID)
			{
				CompetitionList[i].times++;
				break;
			}
		}
	}
	#endregion

	#region New Person GuideMask & Remove Guide Mask
	public uint GetCurrentChapter()
	{
		// Chapter of the furthest playable career level. GetPlayedChapter returns one less, so
		// SubType 3 gives 3 here and 2 there.
		return GetLastCanPlayLevel().SubType;
	}

	public uint GetPlayedChapter()
	{
		return GetLastCanPlayLevel().SubType - 1;
	}

	public LevelDataInfo GetLastCanPlayLevel()
	{
		uint tPlayerStar = GetTotalStar();
		CarrerClientEle frontPlayedInfo = null;
		LevelDataInfo beginNewLevel = null;
		// Walks the SoloTour levels in config order and stops at the first unplayed one. That
		// level is returned if it is not the first level, total stars reach its Unlock_Stars, and
		// the level before it has at least FrontStarOpen stars. Otherwise the last played level is
		// returned, or the first level if nothing was played. If every level has been played, the
		// last configured one is returned.
		List<LevelDataInfo> m_LevelData = DataConfigLevel.Singleton().GetTargetRaceInfo(CompetitionType.SoloTour);
		for (int i = 0; i < m_LevelData.Count; i++)
		{
			CarrerClientEle currentPlayedInfo = CarrerList.Find(p => p.pass_info.instance_id == m_LevelData[i].ID);

			// 如果 玩过该关
			if (currentPlayedInfo != null)
			{
				frontPlayedInfo = currentPlayedInfo;
				beginNewLevel = m_LevelData[i];
			}
			// 如果 没玩
			else
			{
				// 如果 不是第1关 且 够解锁要求
				if (i != 0 && m_LevelData[i].Unlock_Stars <= tPlayerStar)
				{
					// 如果 已经玩的前关星级足够
					if (frontPlayedInfo != null && frontPlayedInfo.pass_info.star >= DataConfigGame.FrontStarOpen)
					{
						return m_LevelData[i];
					}
					else
					{
						return beginNewLevel == null ? m_LevelData[0] : beginNewLevel;
					}
				}
				else
				{
					return beginNewLevel == null ? m_LevelData[0] : beginNewLevel;
				}
			}
		}

		return m_LevelData[m_LevelData.Count - 1];
	}


	/// <summary>
	///  一个赛事项目只有一个数据值的情形
	/// </summary>
	/// <returns>The single competition ele.</returns>
	/// <param name="competitionType">Competition type.</param>
	/// <param name="sceneID">Scene I.</param>
	public ClientCompetitionEle GetSingleCompetitionEle(CompetitionType competitionType, uint sceneID)
	{
		// Returns the first entry matching type and scene, or null when there is none or the list
		// is empty.
		if (CompetitionList.Count == 0)
		{
			return null;
		}

		for (int i = 0; i < CompetitionList.Count; i++)
		{
			if (CompetitionList[i].competition_type == competitionType && CompetitionList[i].scene_id == sceneID)
			{
				return CompetitionList[i];
			}
		}

		return null;
	}

	// 增加一次生存赛的挑战次数
	public void UpdateCareerCompitionTimes(uint sceneID)
	{
		// Counts one more attempt for the level. A level without a record gets a zero-star record
		// with times = 1.
		CarrerClientEle ele = CarrerList.Find(p => p.pass_info.instance_id == sceneID);
		if (ele == null)
		{
			ele = new CarrerClientEle();
			ele.times = 1;
			ele.pass_info.instance_id = sceneID;
			ele.pass_info.star = 0;
			ele.pass_info.drift_distance = 0;
			ele.pass_info.destory_car = 0;
			ele.pass_info.cost_time = 0;
			CarrerList.Add(ele);
		}
		else
		{
			ele.times++;
			return;
		}
	}

	/// <summary>
	/// 玩家生存赛的总星级
	/// </summary>
	/// <returns>玩家的总星级</returns>
	public uint GetTotalStar()
	{
		// Sums best stars over all non-null career records. UpdateUnLockedLevel and
		// GetLastCanPlayLevel compare this total with Unlock_Stars.
		uint tStarCount = 0;
		for (int i = 0; i < CarrerList.Count; i++)
		{
			if (CarrerList[i] != null)
			{
				tStarCount += CarrerList[i].pass_info.star;
			}
		}

		return tStarCount;
	}
	#endregion

	// 获取解锁关卡
	public void GetNewUnLockLevelInfo(uint oldStarCount, uint newStarCount)
	{
		// 当还没玩的时候
		if (oldStarCount == newStarCount || newStarCount == 0)
		{
			return;
		}

		// Takes the last CarrerList record as the level to check and looks it up among the
		// SoloTour levels. It is added to unLockCareerInfo when it is not the first level,
		// newStarCount reaches its Unlock_Stars, and the previous level holds at least
		// FrontStarOpen stars. Unchanged or zero star counts return early above.
		List<LevelDataInfo> LevelInfos = DataConfigLevel.Singleton().GetTargetRaceInfo(CompetitionType.SoloTour);

		// 获取更新的关卡
		LevelDataInfo tTargetInfo = LevelInfos.Find(p => p.ID == CarrerList[CarrerList.Count - 1].pass_info.instance_id);

		int tTargetIndex = LevelInfos.IndexOf(tTargetInfo);
		if (tTargetInfo != null && tTargetIndex > 0 && tTargetInfo.Unlock_Stars <= newStarCount && GetStarCountByID(LevelInfos[tTargetIndex - 1].ID) >= DataConfigGame.FrontStarOpen)
		{
			unLockCareerInfo.Add(tTargetInfo);
		}
	}


	// 是否是新解锁的关卡
	public bool IsNewLevel(uint raceID)
	{
		// Returns true when raceID is in the unlock list.
		if (unLockCareerInfo.Count == 0)
		{
			return false;
		}

		for (int i = 0; i < unLockCareerInfo.Count; i++)
		{
			if (unLockCareerInfo[i].ID == raceID)
			{
				return true;
			}
		}

		return false;
	}

	// 返回解锁关卡的下标
	public int GetUnlockIndex(uint raceID)
	{
		// Returns raceID's position in unLockCareerInfo, but also returns 0 when it is absent;
		// check IsNewLevel first to tell the two cases apart.
		if (unLockCareerInfo.Count == 0)
		{
			return 0;
		}

		for (int i = 0; i < unLockCareerInfo.Count; i++)
		{
			if (unLockCareerInfo[i].ID == raceID)
			{
				return i;
			}
		}

		return 0;
	}

	// 清空解锁信息
	public void ClearLevelUnLockInfo()
	{
		unLockCareerInfo.Clear();
	}

	private object OnHandleUpdateTask(object pSender)
	{
		TaskInfo tmpInfo = (TaskInfo)pSender;

		if (tmpInfo == null)
		{
			return null;
		}

		LogManager.Log("AAAAAAAAAAAAAAAAAA:" + tmpInfo.state);

		// Rebuilt from scratch on each task deletion: races whose nonzero TaskOpenID equals the
		// task id are listed by their RaceType.
		List<RaceDataInfo> tmpList = DataConfigRace.Singleton().allRaceInfo;

		unLockCompetition.Clear();
		for (int i = 0; i < tmpList.Count; i++)
		{
			if (tmpList[i].TaskOpenID == 0)
			{
				continue;
			}

			if (tmpList[i].TaskOpenID == tmpInfo.id)
			{
				unLockCompetition.Add((CompetitionType)((byte)tmpList[i].RaceType));
			}
		}

		LogManager.Log("添加任务：TaskID:" + tmpInfo.id + " unLockCompetition:" + unLockCompetition.Count);
		return null;
	}

	public void ClearCompetitionUnlockInfo()
	{
		unLockCompetition.Clear();
		LogManager.Log("清除赛事解锁信息！");
	}

	public void ClearCareerUnLockInfo()
	{
		unLockCareerInfo.Clear();
	}

	public void ClearCareerPlayedInfo()
	{
		playedEleInfo = null;
	}

	/// <summary>
	/// 赛事开启
	/// </summary>
	/// <param name="m_CompetitionType">M_ competition type.</param>
	public bool IsRaceOpen(uint m_CompetitionType)
	{
		// Returns true only for a race whose TaskOpenID is nonzero and whose main task is passed;
		// a TaskOpenID of 0 gives false.
		RaceDataInfo tmpInfo = DataConfigRace.Singleton().GetTargetRace(m_CompetitionType, MainType.None);
		if (tmpInfo.TaskOpenID != 0)
		{
			if (TaskDataManager.Instance.IsPassMainTask(tmpInfo.TaskOpenID))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		return false;
	}

	public bool CheckForNewCar(out bool canShowWin)
	{
		List<CarrerClientEle> tEleList = CarrerList;
		// Scans career records from the end for a three-star level whose gift config ID equals
		// newHandAwardStep + 1 (step 2 matches gift config 3). If one is found, it returns true,
		// with canShowWin false when the gift car is already owned. If none is found, it returns
		// false with canShowWin true.
		for (int i = tEleList.Count - 1; i >= 0; i--)
		{
			if (tEleList[i] == null)
			{
				continue;
			}

			if (tEleList[i].pass_info.star >= 3)
			{
				LevelDataInfo level = DataConfigLevel.Singleton().GetLevelInfoByID(tEleList[i].pass_info.instance_id);
				InstanceGiftConfigInfo tmpConfig = DataConfigInstanceGift.Singleton().GetInstanceGiftByLevelID(level.ID);
				if (tmpConfig == null)
				{
					continue;
				}

				if (DataUserManager.Singleton().GetUserInfo().newHandAwardStep + 1 == tmpConfig.ID)
				{
					if (DataUserManager.Singleton().GetUserCarPort().GetIsOwnCar(tmpConfig.GiftID))
					{
						canShowWin = false;
					}
					else
					{
						canShowWin = true;
					}
					return true;
				}
			}
		}

		canShowWin = true;
		return false;
	}
	#region 排行榜

	/// <summary>
	/// Page buffer shared by OnHandleRankInfo and OnHandleClassicRankInfo. A message for another
	/// scene (or, in OnHandleRankInfo, another type) starts a new board in its place.
	/// </summary>
	private LevelRankInfo tempRankInfo;

	private object OnHandleRankInfo(object pSender)
	{
		RepFriendCompDataList Msg = pSender as RepFriendCompDataList;
		// The byte idx is turned back into a scene id by GetSceneID, the inverse of the
		// GetInstanceIdx used when sending the request.
		uint tSceneID = GetSceneID(Msg.idx, Msg.data_type);
		if (tempRankInfo == null ||
			tempRankInfo.ID != tSceneID ||
			Msg.data_type != tempRankInfo.competitionType)
		{
			tempRankInfo = new LevelRankInfo();
			tempRankInfo.ID = tSceneID;
			tempRankInfo.competitionType = Msg.data_type;
			tempRankInfo.receiveTime = Time.realtimeSinceStartup;
		}

		// Only classic boards carry a rule type, taken from the level's ExType; it selects the
		// score conversion in GetScore.
		InstanceRuleType tTargetRuleType = InstanceRuleType.None;
		if (Msg.data_type == CompetitionType.ClassicRace)
		{
			tTargetRuleType = (InstanceRuleType)((byte)DataConfigLevel.Singleton().GetLevelInfoByID(tSceneID).ExType);
			tempRankInfo.ruleType = tTargetRuleType;
		}

		for (int i = 0; i < Msg.amount; i++)
		{
			RankItemInfo tmpItemInfo = new RankItemInfo(0, string.Empty, 0, 0.0f);
			tmpItemInfo.char_idx = Msg.elems[i].char_idx;
			tmpItemInfo.score = GetScore(Msg.elems[i].score, tempRankInfo.competitionType, tTargetRuleType);
			// Names are copied only for rows flagged is_global, and never for CarMaster.
			if (Msg.elems[i].is_global == 1 && Msg.data_type != CompetitionType.CarMaster)
			{
				tmpItemInfo.name = Msg.elems[i].name;
			}
			tempRankInfo.m_RankDataList.Add(tmpItemInfo);
		}

		// On the last page, any older board with the same scene and type is removed, the new one
		// is ranked and stored, and the buffer is released for the next request.
		if (Msg.is_finish == 1)
		{
			if (HadRank(Msg.data_type, tSceneID))
			{
				RemoveOldRank(Msg.data_type, tSceneID);
			}
			tempRankInfo.RefreshRank();
			myLevelRankInfos.Add(tempRankInfo);
			tempRankInfo = null;
		}

		return null;
	}

	/// <summary>
	/// 经典赛的场景ID要改变一下
	/// </summary>
	/// <returns><c>true</c>, if classic rank info was handled, <c>false</c> otherwise.</returns>
	/// <param name="pSender">P sender.</param>
	private object OnHandleClassicRankInfo(object pSender)
	{
		// Follows the same flow as OnHandleRankInfo, with the type fixed to ClassicRace and the
		// rule type always set from the level's ExType.
		RepClassicalInstnaceResultList Msg = pSender as RepClassicalInstnaceResultList;
		uint tSceneID = GetSceneID(Msg.idx, CompetitionType.ClassicRace);

		if (tempRankInfo == null ||
			tempRankInfo.ID != tSceneID)
		{
			tempRankInfo = new LevelRankInfo();
			tempRankInfo.ID = tSceneID;
			tempRankInfo.ruleType = (InstanceRuleType)((byte)DataConfigLevel.Singleton().GetLevelInfoByID(tSceneID).ExType);
			tempRankInfo.competitionType = CompetitionType.ClassicRace;
			tempRankInfo.receiveTime = Time.realtimeSinceStartup;
		}

		for (int i = 0; i < Msg.amount; i++)
		{
			RankItemInfo tmpItemInfo = new RankItemInfo(0, string.Empty, 0, 0.0f);
			tmpItemInfo.char_idx = Msg.elems[i].char_idx;
			tmpItemInfo.score = GetScore(Msg.elems[i].score, tempRankInfo.competitionType, tempRankInfo.ruleType);
			if (Msg.elems[i].is_global == 1)
			{
				tmpItemInfo.name = Msg.elems[i].name;
			}
			tempRankInfo.m_RankDataList.Add(tmpItemInfo);
		}

		if (Msg.is_finish == 1)
		{
			if (HadRank(CompetitionType.ClassicRace, tSceneID))
			{
				RemoveOldRank(CompetitionType.ClassicRace, tSceneID);
			}
			tempRankInfo.RefreshRank();
			myLevelRankInfos.Add(tempRankInfo);
			tempRankInfo = null;
		}

		return null;
	}


	/// <summary>
	/// Page buffer for grand-prix boards. Unlike the other buffers, it is created only when empty,
	/// so every page until is_finish == 1 goes into the same board.
	/// </summary>
	private LevelRankInfo tempRewardRank;

	private object OnHandleDailyRewardRankInfo(object pSender)
	{
		RepFriendBigAwardDataList Msg = pSender as RepFriendBigAwardDataList;
		uint tSceneID = GetSceneID(Msg.level, Msg.competition_type);

		if (tempRewardRank == null)
		{
			tempRewardRank = new LevelRankInfo();
			tempRewardRank.competitionType = Msg.competition_type;
			tempRewardRank.ID = tSceneID;
		}

		for (int i = 0; i < Msg.amount; i++)
		{
			RankItemInfo item = new RankItemInfo(0, string.Empty, 0, 0.0f);
			item.char_idx = Msg.elems[i].char_idx;

			// Each row carries one score per station: their sum becomes score, and a float copy is
			// kept in param. For example, [12, 30, 8] gives a score of 50.
			float[] tempScores = new float[Msg.elems[i].score.Length];
			for (int j = 0; j < Msg.elems[i].score.Length; j++)
			{
				item.score += Msg.elems[i].score[j];
				tempScores[j] = Msg.elems[i].score[j];
			}

			item.param = tempScores;

			if (Msg.elems[i].is_global == 1)
			{
				item.name = Msg.elems[i].name;
			}

			if (tempRewardRank.competitionType == CompetitionType.GoldMatch)
			{
				LogManager.Log(item.name + " id:" + item.char_idx);
			}

			// A repeated char_idx replaces that player's earlier row, so each player appears once
			// per board.
			RankItemInfo tmp = tempRewardRank.m_RankDataList.Find(p => p.char_idx == item.char_idx);
			if (tmp != null)
			{
				tempRewardRank.m_RankDataList.Remove(tmp);
			}

			tempRewardRank.m_RankDataList.Add(item);
		}

		if (Msg.is_finish == 1)
		{
			// An existing board is updated in place through UpdateOldRank, so references to it
			// stay valid, including the placeholder that GetRankInfo adds when it requests a
			// GoldMatch board. Otherwise the new board is ranked and added.
			if (HadRank(Msg.competition_type, tSceneID))
			{
				UpdateOldRank(tempRewardRank);
			}
			else
			{
				tempRewardRank.RefreshRank();
				myLevelRankInfos.Add(tempRewardRank);
			}
			tempRewardRank = null;
		}

		return null;
	}

	private LevelRankInfo tempMadMenRank;

	private object OnHandleMadMenRankList(object pSender)
	{
		RepMadManRankList Msg = pSender as RepMadManRankList;

		// Rank type and rule type differ by 16, the reverse of ReqMadMenRankList: rank_type 2
		// gives rule type and board ID 18.
		InstanceRuleType tCurRuleType = (InstanceRuleType)((byte)(Msg.rank_type + 16));
		uint sceneID = (uint)tCurRuleType;

		if (tempMadMenRank == null)
		{
			tempMadMenRank = new LevelRankInfo();
			tempMadMenRank.ID = sceneID;
			tempMadMenRank.ruleType = tCurRuleType;
			tempMadMenRank.competitionType = CompetitionType.MadManRace;
			tempMadMenRank.receiveTime = Time.realtimeSinceStartup;
		}

		for (int i = 0; i < Msg.amount; i++)
		{
			RankItemInfo tmpItemInfo = new RankItemInfo(0, string.Empty, 0, 0.0f);
			tmpItemInfo.char_idx = Msg.elems[i].char_idx;
			tmpItemInfo.score = GetScore(Msg.elems[i].score, tempMadMenRank.competitionType, tempMadMenRank.ruleType);
			tmpItemInfo.poriraitID = Msg.elems[i].avatar_idx;
			tmpItemInfo.name = Msg.elems[i].name;
			// Madman rows keep pvp_score and car_tmp_id in a uint[2], unlike the float[] of
			// grand-prix rows.
			uint[] param = new uint[2];
			param[0] = Msg.elems[i].pvp_score;
			param[1] = Msg.elems[i].car_tmp_id;
			tmpItemInfo.param = param;
			tempMadMenRank.m_RankDataList.Add(tmpItemInfo);
		}

		if (Msg.is_finish == 1)
		{
			if (HadRank(CompetitionType.MadManRace, sceneID))
			{
				RemoveOldRank(CompetitionType.MadManRace, sceneID);
			}
			tempMadMenRank.RefreshRank();
			myLevelRankInfos.Add(tempMadMenRank);
			tempMadMenRank = null;
		}
		return null;
	}

	/// <summary>
	/// 获取并刷新排行榜内容
	/// </summary>
	/// <param name="ID">ID.</param>
	public LevelRankInfo GetRankInfo(uint ID, CompetitionType ranType, bool canReq = false)
	{
		// Returns the cached board or null. When the board is missing or older than
		// DataConfigGame.RefreshTime seconds and canReq is true, a request is sent and the stale
		// board, if any, is still returned. The reply arrives later through the rank handlers.
		LevelRankInfo tTargetRankInfo = null;
		for (int i = 0; i < myLevelRankInfos.Count; i++)
		{
			if (myLevelRankInfos[i].ID == ID && myLevelRankInfos[i].competitionType == ranType)
			{
				tTargetRankInfo = myLevelRankInfos[i];
				break;
			}
		}

		if (tTargetRankInfo == null || Time.realtimeSinceStartup - tTargetRankInfo.receiveTime > DataConfigGame.RefreshTime)
		{
			if (canReq)
			{
				// Madman boards are requested by rule type, so for them ID must be a rule type
				// value.
				if (ranType == CompetitionType.MadManRace)
				{
					ReqMadMenRankList(ranType, (InstanceRuleType)((byte)ID));
				}
				else
				{
					ReqTargetStationFriendRank(ranType, ID);

					if (ranType == CompetitionType.GoldMatch)
					{
						// For GoldMatch, an empty placeholder board is added at once, so HadRank
						// finds it when a reply mapping back to the same ID completes, and the
						// reply is merged into it.
						if (tTargetRankInfo == null)
						{
							tTargetRankInfo = new LevelRankInfo();
							tTargetRankInfo.competitionType = CompetitionType.GoldMatch;
							tTargetRankInfo.ID = ID;
							myLevelRankInfos.Add(tTargetRankInfo);
						}
					}
				}
			}
		}

		return tTargetRankInfo;
	}

	public uint GetBigRewardTotalScore(uint charIdx)
	{
		// Sums the player's score over all GoldMatch boards, accumulating as float and truncating
		// the total to uint.
		float tScore = 0.0f;
		for (int i = 0; i < myLevelRankInfos.Count; i++)
		{
			if (myLevelRankInfos[i].competitionType != CompetitionType.GoldMatch)
			{
				continue;
			}

			for (int j = 0; j < myLevelRankInfos[i].m_RankDataList.Count; j++)
			{
				if (myLevelRankInfos[i].m_RankDataList[j].char_idx == charIdx)
				{
					tScore += myLevelRankInfos[i].m_RankDataList[j].score;
				}
			}
		}

		return (uint)tScore;
	}


	/// <summary>
	/// 拿到某个站点的排行榜内容
	/// </summary>
	public void ReqTargetStationFriendRank(CompetitionType comType, uint ID)
	{
		ReqFriendSpecialData tmpInfo = new ReqFriendSpecialData();

		// idx is the byte offset that GetInstanceIdx derives from the scene id.
		tmpInfo.idx = GetInstanceIdx(ID, comType);
		tmpInfo.data_type = comType;

		SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_FRIEND_SPECIAL_DATA, tmpInfo);
	}

	/// <summary>
	/// 获取狂人赛排行榜
	/// </summary>
	/// <param name="comType">Com type.</param>
	/// <param name="ruleType">Rule type.</param>
	public void ReqMadMenRankList(CompetitionType comType, InstanceRuleType ruleType)
	{
		ReqMadManRankList tmpInfo = new ReqMadManRankList();
		// Subtracts 16 from the rule type to get the rank type (18 becomes 2);
		// OnHandleMadMenRankList adds it back.
		tmpInfo.rank_type = (MadManRankType)((int)ruleType - 16);

		SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHALLENGE_RANG_LIST, tmpInfo);
	}

	/// <summary>
	/// Hads the rank.
	/// </summary>
	/// <returns><c>true</c>, if rank was hadded, <c>false</c> otherwise.</returns>
	/// <param name="competitionType">Competition type.</param>
	/// <param name="ID">I.</param>
	private bool HadRank(CompetitionType competitionType, uint ID = 0)
	{
		// Returns true if any board has this ID and type; ID defaults to 0.
		for (int i = 0; i < myLevelRankInfos.Count; i++)
		{
			if (myLevelRankInfos[i].ID == ID && myLevelRankInfos[i].competitionType == competitionType)
			{
				return true;
			}
		}

		return false;
	}

	public void RemoveOldRank(CompetitionType competitionType, uint ID)
	{
		LevelRankInfo tLevelInfo = null;
		// Removes only the last board matching ID and type.
		for (int i = 0; i < myLevelRankInfos.Count; i++)
		{
			if (myLevelRankInfos[i].ID == ID && myLevelRankInfos[i].competitionType == competitionType)
			{
				tLevelInfo = myLevelRankInfos[i];
			}
		}

		if (tLevelInfo != null)
		{
			myLevelRankInfos.Remove(tLevelInfo);
		}
	}

	private void UpdateOldRank(LevelRankInfo TmpInfo)
	{
		// Merges a completed board into every stored board with the same ID and type. Matching
		// players get the new param, score and ranking, and new players are appended. Players
		// absent from the update are collected first and removed afterwards, so the list is not
		// changed while it is being walked.
		for (int i = 0; i < myLevelRankInfos.Count; i++)
		{
			if (myLevelRankInfos[i].ID == TmpInfo.ID && myLevelRankInfos[i].competitionType == TmpInfo.competitionType)
			{
				myLevelRankInfos[i].receiveTime = TmpInfo.receiveTime;
				myLevelRankInfos[i].ruleType = TmpInfo.ruleType;

				List<RankItemInfo> tEles = new List<RankItemInfo>();

				for (int j = 0; j < TmpInfo.m_RankDataList.Count; j++)
				{
					RankItemInfo tEle = GetIsContainsTarget(myLevelRankInfos[i].m_RankDataList, TmpInfo.m_RankDataList[j]);
					if (tEle != null)
					{
						tEle.param = TmpInfo.m_RankDataList[j].param;
						tEle.score = TmpInfo.m_RankDataList[j].score;
						tEle.ranking = TmpInfo.m_RankDataList[j].ranking;
					}
					else
					{
						myLevelRankInfos[i].m_RankDataList.Add(TmpInfo.m_RankDataList[j]);
					}
				}

				for (int j = 0; j < myLevelRankInfos[i].m_RankDataList.Count; j++)
				{
					RankItemInfo tEle = GetIsContainsTarget(TmpInfo.m_RankDataList, myLevelRankInfos[i].m_RankDataList[j]);
					if (tEle == null)
					{
						tEles.Add(myLevelRankInfos[i].m_RankDataList[j]);
					}
				}

				for (int j = 0; j < tEles.Count; j++)
				{
					RemoveItemInList(myLevelRankInfos[i].m_RankDataList, tEles[j]);
				}

				tEles.Clear();
				myLevelRankInfos[i].RefreshRank();
			}
		}
	}

	private void RemoveItemInList(List<RankItemInfo> TargetList, RankItemInfo TargetInfo)
	{
		// Removes the first row with the player's char_idx.
		for (int i = 0; i < TargetList.Count; i++)
		{
			if (TargetList[i].char_idx == TargetInfo.char_idx)
			{
				TargetList.RemoveAt(i);
				return;
			}
		}
	}

	/// <summary>
	/// Rows are matched by char_idx only.
	/// </summary>
	private RankItemInfo GetIsContainsTarget(List<RankItemInfo> TargetList, RankItemInfo TargetInfo)
	{
		for (int i = 0; i < TargetList.Count; i++)
		{
			if (TargetList[i].char_idx == TargetInfo.char_idx)
			{
				return TargetList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Filled on first use by AddMySelfRankItem.
	/// </summary>
	private DataUserInfo userInfo;

	private RankItemInfo AddMySelfRankItem(CompetitionType m_CompetitionType, uint m_SceneID)
	{
		// Builds the player's own row from CompetitionList, or returns null when no entry matches
		// or the entry's param_2 is 0. Classic rows use param_1, the best vehicle score; other
		// types use param_2.
		RankItemInfo selfRankInfo = null;
		for (int i = 0; i < CompetitionList.Count; i++)
		{
			if (CompetitionList[i].competition_type == m_CompetitionType &&
				CompetitionList[i].scene_id == m_SceneID)
			{
				if (CompetitionList[i].param_2 == 0)
				{
					break;
				}

				if (userInfo == null)
				{
					userInfo = DataUserManager.Singleton().GetUserInfo();
				}

				selfRankInfo = new RankItemInfo(0, string.Empty, 0, 0);
				selfRankInfo.char_idx = userInfo.ID;
				selfRankInfo.name = userInfo.UserName;
				if (m_CompetitionType == CompetitionType.ClassicRace)
				{
					selfRankInfo.score = CompetitionList[i].param_1;
				}
				else
				{
					selfRankInfo.score = CompetitionList[i].param_2;
				}
				break;
			}
		}

		return selfRankInfo;
	}

	private static Predicate<RankItemInfo> gr;

	/// <summary>
	/// 删除指定玩家的排行榜内容
	/// </summary>
	/// <param name="competitionType">Competition type.</param>
	/// <param name="charIdx">Char idx.</param>
	public void RemoveTargetPlayerRank(CompetitionType competitionType, InstanceRuleType ruleType, uint charIdx)
	{
		List<LevelRankInfo> tmpLevelInfos = new List<LevelRankInfo>();
		// Boards are selected by type and rule type. In each one, the player's last matching row
		// is removed and the board is re-ranked. tmp is reset after each board, so a match found
		// in one board is not removed from the next.
		for (int i = 0; i < myLevelRankInfos.Count; i++)
		{
			if (myLevelRankInfos[i].competitionType == competitionType && myLevelRankInfos[i].ruleType == ruleType)
			{
				tmpLevelInfos.Add(myLevelRankInfos[i]);
			}
		}
		if (tmpLevelInfos.Count != 0)
		{
			RankItemInfo tmp = null;
			for (int i = 0; i < tmpLevelInfos.Count; i++)
			{
				for (int j = 0; j < tmpLevelInfos[i].m_RankDataList.Count; j++)
				{
					if (tmpLevelInfos[i].m_RankDataList[j].char_idx == charIdx)
					{
						tmp = tmpLevelInfos[i].m_RankDataList[j];
					}
				}

				if (tmp != null)
				{
					tmpLevelInfos[i].m_RankDataList.Remove(tmp);
					tmpLevelInfos[i].RefreshRank();
					tmp = null;
				}
			}
		}
	}
	/// <summary>
	/// Inverse of GetSceneID for SoloTour, Sport, GoldMatch and ClassicRace. Examples: SoloTour
	/// 100006 gives 5, Sport 203001 gives (203001 - 201001) / 1000 = 2, GoldMatch 4 gives 3, and
	/// ClassicRace 400003 gives 2. Other types give 0. The result is cast to byte, so only offsets
	/// up to 255 keep their value.
	/// </summary>
	private byte GetInstanceIdx(uint sceneID, CompetitionType competitionType)
	{
		uint tIndex = 0;
		switch (competitionType)
		{
			case CompetitionType.SoloTour:
				tIndex = sceneID - 100001;
				break;

			case CompetitionType.Sport:
				tIndex = (sceneID - 201001) / 1000;
				break;

			case CompetitionType.GoldMatch:
				tIndex = sceneID - 1;
				break;

			case CompetitionType.ClassicRace:
				tIndex = sceneID - 400001;
				break;
		}

		return (byte)tIndex;
	}

	/// <summary>
	/// 获取服务器建议的传值使用
	/// </summary>
	/// <returns>The scene I.</returns>
	/// <param name="InstanceIdx">Instance idx.</param>
	/// <param name="competitionType">Competition type.</param>
	public uint GetSceneID(byte InstanceIdx, CompetitionType competitionType = CompetitionType.SoloTour)
	{
		// SoloTour, ClassicRace and GoldMatch add a fixed offset to the index (SoloTour 5 gives
		// 100006). Sport looks up the Sport entry whose id is index + 1001 (index 2 gives id 1003)
		// and returns its scene_id. CarMaster and Overflow have a single fixed scene, and other
		// types give 0.
		uint tIndex = 0;
		switch (competitionType)
		{
			case CompetitionType.SoloTour:
				tIndex = (uint)(InstanceIdx + 100001);
				break;
			case CompetitionType.Sport:
				tIndex = DataUserManager.Singleton().GetUserInstance().GetTargetCompitionList(CompetitionType.Sport).Find(p => p.id == InstanceIdx + 1001).scene_id;
				break;
			case CompetitionType.ClassicRace:
				tIndex = (uint)(InstanceIdx + 400001);
				break;
			case CompetitionType.CarMaster:
				tIndex = 500001;
				break;
			case CompetitionType.Overflow:
				tIndex = 600001;
				break;
			case CompetitionType.GoldMatch:
				tIndex = (uint)(InstanceIdx + 1);
				break;
			default:
				break;
		}

		return tIndex;
	}

	//	时间型（秒）(score=268435455 - j) /1000
	private float GetScore(uint ssScore, CompetitionType competitionType, InstanceRuleType ruleType = InstanceRuleType.None)
	{
		// Turns a raw server score into a display value. Classic SpacPver and MaxDrift divide by
		// 100 (1234 gives 12.34), and FreeMode keeps the value. TimeLimit subtracts the score from
		// 268435455, divides by 1000 and rounds to two places (268375455 gives 60). Classic scores
		// with any other rule type fall through and are returned unchanged.
		if (competitionType == CompetitionType.ClassicRace)
		{
			switch (ruleType)
			{
				case InstanceRuleType.SpacPver:
					return (float)ssScore / 100;   // 极速
				case InstanceRuleType.MaxDrift:
					return (float)ssScore / 100;    // 飘移
				case InstanceRuleType.FreeMode:
					return ssScore;    // 自由
				case InstanceRuleType.TimeLimit:
					return (float)Math.Round((float)(268435455 - ssScore) / 1000f, 2);    // 夺魁
			}
		}
		else if (competitionType == CompetitionType.SoloTour ||
			competitionType == CompetitionType.Sport ||
			competitionType == CompetitionType.CarMaster)
		{
			// SoloTour, Sport and CarMaster scores use the same subtract-and-divide inversion as
			// classic TimeLimit.
			return (float)Math.Round((float)(268435455 - ssScore) / 1000f, 2);
		}
		else if (competitionType == CompetitionType.MadManRace)
		{
			// Madman drift rules divide by 100 and drop the fraction (1234 gives 12). HighScore
			// uses the inversion but truncates instead of rounding, and BreakThrough keeps the raw
			// value. Other competition types return the raw score.
			switch (ruleType)
			{
				case InstanceRuleType.SuperDrift:
					ssScore = (uint)((float)ssScore / 100);
					break;
				case InstanceRuleType.DangerousDrift:
					ssScore = (uint)((float)ssScore / 100);
					break;
				case InstanceRuleType.BreakThrough:
					break;
				case InstanceRuleType.HighScore:
					ssScore = (uint)((float)(268435455 - ssScore) / 1000f);
					break;
			}
		}

		return ssScore;
	}

	#endregion
}
