/*
 * Grand prix result screen. ShowUI stores the GoldenResult_info payload. Start shows the score
 * derived from move time, the larger of that score and the stored best, and the player's m_Number
 * as rank, then shows the button. The button handler turns picked-up items and gold into merged
 * rewards, updates the rank list with the new score, and opens either the reward screen or the
 * rank animation.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.scene;

public class UIResultGrandPrix : UIBase
{
	public UILabel m_score_label;

	public UILabel m_record_score_label;

	public UILabel m_time_label;

	public GameObject m_icon;

	public UILabel m_rank_label;

	public GameObject m_btn;

	public UILabel m_btn_label;

	private GoldenResult_info m_Info;

	private LevelDataInfo m_CurrentLevelInfo;

	private bool canClickNext;

	private void Start()
	{
		canClickNext = false;
		m_score_label.text = string.Empty;
		m_btn.SetActive(false);
		m_btn_label.text = "继续";
		// Requires ShowUI to have stored a complete m_Info, since OnCallbackShowMainAniOver does
		// not check it.
		OnCallbackShowMainAniOver();
	}

	public override void ShowUI(object pSender)
	{
		base.ShowUI(pSender);
		m_Info = (pSender as GoldenResult_info);
		if (m_Info == null)
		{
			Debug.LogError("m_Info == null, pSender:" + pSender);
			return;
		}
		if (m_Info.resultInfo == null)
		{
			Debug.LogError("m_Info.resultInfo == null, pSender:" + pSender);
			return;
		}
		m_CurrentLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(m_Info.resultInfo.m_ID);
		SoundManager.Singleton().m_SoundEffect.Play("FinishGame", -1f);
	}

	public void OnCallbackShowMainAniOver()
	{
		m_score_label.text = "0";
		m_time_label.text = "时间" + (uint)m_Info.carPlayerInfo.mCurrentMoveTime + "秒";
		uint val = UIResultRankAnimationHelper.IntegralHugeRewardByMoveTime(m_Info.carPlayerInfo.mCurrentMoveTime);
		m_score_label.text = "获得XX分".Replace("XX", val.ToString());
		int currentSubBestScore = DataUserManager.Singleton().GetUserInstance().GetCurrentSubBestScore((CompetitionType)((byte)m_Info.resultInfo.m_MainType), m_Info.resultInfo.m_Level, m_Info.resultInfo.m_LevelIndex, DataUserManager.Singleton().GetUserInfo().ID);
		// Both sides are widened to long so the uint score and the int best compare without sign
		// problems; a score of 120 with a best of 150 shows 150.
		if ((long)((ulong)val) > currentSubBestScore)
		{
			m_record_score_label.text = "最牛XX分".Replace("XX", val.ToString());
		}
		else
		{
			m_record_score_label.text = "最牛XX分".Replace("XX", currentSubBestScore.ToString());
		}
		m_rank_label.text = "第XX名".Replace("XX", m_Info.resultInfo.m_PlayerInfo.m_Number.ToString());
		base.Invoke("setCanClickNext", 0.2f);
		m_btn.SetActive(true);
	}

	private void setCanClickNext()
	{
		canClickNext = true;
	}

	public void OnClickGetRewardBtn()
	{
		if (!canClickNext)
		{
			return;
		}
		if (m_Info == null || m_Info.m_repResult == null)
		{
			return;
		}
		List<RewardElemInfo> list = new List<RewardElemInfo>();
		RewardElemInfo item;
		Dictionary<int, int> pickItemList = m_Info.carPlayerInfo.GetPickItemList();
		if (pickItemList != null)
		{
			foreach (int current in pickItemList.Keys)
			{
				item = new RewardElemInfo();
				int num = pickItemList[current];
				// Keys 3 and 4 become attribute rewards with that id; every other key becomes an
				// item reward whose id is the key.
				if (current == 3)
				{
					item.type = RewardType.ATTR;
					item.value = (uint)num;
					item.id = 3u;
					list.Add(item);
				}
				else if (current == 4)
				{
					item.type = RewardType.ATTR;
					item.value = (uint)num;
					item.id = 4u;
					list.Add(item);
				}
				else
				{
					item.type = RewardType.ITEM;
					item.value = (uint)num;
					item.id = (uint)current;
					list.Add(item);
				}
			}
		}
		// Gold also uses attribute id 4, so dealList folds it into a picked-up key-4 entry: 50
		// picked up plus 200 gold gives one entry of 250.
		if (m_Info.carPlayerInfo.mCurrentGold > 0)
		{
			item = new RewardElemInfo();
			item.type = RewardType.ATTR;
			item.value = (uint)m_Info.carPlayerInfo.mCurrentGold;
			item.id = 4u;
			list.Add(item);
		}
		list = ResultClassicHelper.dealList(list);
		UIResultRankAnimationInfo uIResultRankAnimationInfo = new UIResultRankAnimationInfo();
		LevelRankInfo rankInfo = m_Info.resultInfo.rankInfo;
		// A missing rank list is replaced by an empty one so the player can still be placed.
		if (rankInfo == null)
		{
			LogManager.Log("大奖赛 排行榜为空");
			rankInfo = new LevelRankInfo();
		}
		uint iD = DataUserManager.Singleton().GetUserInfo().ID;
		// The old position is read before UpdateRankWithValue adds this run's score, so m_OldIndex
		// reflects the standing before this run.
		uIResultRankAnimationInfo.m_OldIndex = rankInfo.GetPosWithID(iD, out uIResultRankAnimationInfo.m_CanNotFind);
		// The same move-time score shown in Start, converted to float for the ranking.
		float val = (float)UIResultRankAnimationHelper.IntegralHugeRewardByMoveTime(m_Info.carPlayerInfo.mCurrentMoveTime);
		rankInfo.UpdateRankWithValue(iD, DataUserManager.Singleton().GetUserInfo().UserName, val, GameSceneManager.Singleton().mCurrentLevel.MainType, m_Info.resultInfo.m_LevelIndex);
		uIResultRankAnimationInfo.m_NewList = rankInfo.m_RankDataList;
		if (uIResultRankAnimationInfo.m_RaceInfo == null)
		{
			uIResultRankAnimationInfo.m_RaceInfo = new RaceInfo();
		}
		// Race context for the animation: the level index, the level as car quality, and the
		// selected car's type id.
		uIResultRankAnimationInfo.m_RaceInfo.param = (ushort)m_Info.resultInfo.m_LevelIndex;
		uIResultRankAnimationInfo.m_RaceInfo.carQuality = (byte)m_Info.resultInfo.m_Level;
		uIResultRankAnimationInfo.m_RaceInfo.competitionType = CompetitionType.GrandPrix;
		uIResultRankAnimationInfo.m_RaceInfo.selectedCarIDs.Add(m_Info.carPlayerInfo.mParameter.m_Info.TypeId);
		ShowUIInfo showUIInfo = new ShowUIInfo();
		// The rank animation opens directly when no rewards remain; otherwise the reward screen
		// carries the rank data.
		if (list == null || list.Count < 1)
		{
			showUIInfo.UIName = "UIResultRankAnimation_B";
			showUIInfo.pSender = uIResultRankAnimationInfo;
		}
		else
		{
			showUIInfo.UIName = "UIResultCareerReward";
			UIResultRewardInfo pSender = new UIResultRewardInfo
			{
				m_rewardInfoList = list,
				m_RankInfo = uIResultRankAnimationInfo
			};
			showUIInfo.pSender = pSender;
		}
		base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
	}

	public void OnClickMaskBg()
	{
		if (!canClickNext)
		{
			return;
		}
	}
}
