/*
 * Result screen for classic races. ShowUI stores the ClassicResult_info payload, and Start then
 * shows a stat chosen by rule type and picks the purchase reward tiers. The fun_type/fun_val pair
 * computed while showing that stat is the instance-reward key used later on click, so the display
 * step must run before any tap. A tap after 0.2 s builds the next screen's payload from the
 * rewards and the rank-animation data.
 */
using UnityEngine;
using System.Collections.Generic;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;

public class UIResultClassicNew : UIBase
{
	public UILabel m_title_label;
	public UILabel m_tip_label;
	public UILabel m_distance_label;

	public UILabel m_score_title;
	public UILabel m_score_label;

	private ClassicResult_info m_Info;

	private LevelDataInfo m_CurrentLevelInfo;

	private List<List<RewardElemInfo>> m_rewardList;

	private bool canClickNext;

	private uint fun_type;

	private uint fun_val;

	private void Awake()
	{
		canClickNext = false;
		m_distance_label.text = string.Empty;
		m_score_label.text = "0";
	}

	private void Start()
	{
		// Relies on ShowUI having stored m_Info before Start runs; otherwise
		// OnCallbackShowMainAniOver returns without filling the labels.
		OnCallbackShowMainAniOver();
	}

	public override void ShowUI(object pSender)
	{
		base.ShowUI(pSender);
		m_Info = (pSender as ClassicResult_info);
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
		if (m_Info == null)
		{
			return;
		}
		m_distance_label.text = "0";
		// Rule types not listed leave the label at "0" and keep fun_type and fun_val at their
		// prior values, which are 0 on a fresh screen.
		switch ((EGameRuleType)m_Info.resultInfo.m_SubType)
		{
		case EGameRuleType.None:
			m_title_label.text = "最远距离";
			// Distances are truncated, not rounded, so 152.9 shows as "152米".
			m_distance_label.text = (long)m_Info.carPlayerInfo.mCurrentMoveDistance + "米";
			m_rewardList = DataConfigGame.Singleton().getRaceRewardList(DataConfigGame.m_TimeRaceBuyRewardStr);
			fun_type = 1u;
			fun_val = (uint)m_Info.carPlayerInfo.mCurrentMoveDistance;
			break;
		case EGameRuleType.Drift:
			m_title_label.text = "漂移距离";
			m_distance_label.text = (long)m_Info.carPlayerInfo.mCurrentDriftDistance + "米";
			m_rewardList = DataConfigGame.Singleton().getRaceRewardList(DataConfigGame.m_DriftRaceBuyRewardStr);
			fun_type = 2u;
			fun_val = (uint)m_Info.carPlayerInfo.mCurrentDriftDistance;
			break;
		case EGameRuleType.No2:
		{
			m_title_label.text = "喷火次数";
			// Boost uses are weighted by level: 2 level-1, 1 level-2 and 1 level-3 uses give 2 + 2
			// + 3 = 7.
			int num = m_Info.carPlayerInfo.mCurrentNo2Times_1 * 1 + m_Info.carPlayerInfo.mCurrentNo2Times_2 * 2 + m_Info.carPlayerInfo.mCurrentNo2Times_3 * 3;
			m_distance_label.text = (long)num + "次";
			m_rewardList = DataConfigGame.Singleton().getRaceRewardList(DataConfigGame.m_N2ORaceBuyRewardStr);
			fun_type = 3u;
			fun_val = (uint)num;
			break;
		}
		// Pursue sets no reward list, so on click only the instance reward can apply.
		case EGameRuleType.Pursue:
			m_title_label.text = "击破时间";
			m_distance_label.text = (long)m_Info.carPlayerInfo.mCurrentMoveTime + "秒";
			fun_type = 4u;
			fun_val = (uint)m_Info.carPlayerInfo.mCurrentMoveTime;
			break;
		}
		// The integral is shown after integer division by 10, so 1234 slides from 0 to 123 over
		// 0.2 s.
		m_score_label.SlideToByDuration(0L, m_Info.m_repResult.integral / 10u, 0.2f);
		base.Invoke("setCanClickNext", 0.2f);
	}

	private void setCanClickNext()
	{
		canClickNext = true;
	}

	public void OnClickMaskBg()
	{
		if (!canClickNext)
		{
			return;
		}
		if (m_Info == null || m_Info.m_repResult == null)
		{
			return;
		}
		SoundManager.Singleton().m_SoundEffect.Play("Button_Normal", -1f);
		List<RewardElemInfo> rewardInfoList = new List<RewardElemInfo>();
		if (m_rewardList != null)
		{
			// A finish score index above 1 grants the second purchase tier and exactly 1 grants
			// the first; lower values grant none. The current level must be a GameSceneMainGame
			// for this cast.
			if (((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).GetFinishScoreIndex() > 1)
			{
				rewardInfoList.AddRange(m_rewardList[1]);
			}
			else if (((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).GetFinishScoreIndex() > 0)
			{
				rewardInfoList.AddRange(m_rewardList[0]);
			}
		}
		// Looked up with the fun_type/fun_val pair set when the stats were shown.
		InstanceRewardConfigInfo rewardInfo = DataConfigInstanceReward.Singleton().getRewardInfo(m_Info.resultInfo.m_MainType, m_Info.resultInfo.m_SubType, fun_type, fun_val);
		if (rewardInfo != null)
		{
			rewardInfoList.AddRange(rewardInfo.rewards);
		}
		// Tier rewards and instance rewards may repeat an id, so they are merged here.
		rewardInfoList = ResultClassicHelper.dealList(rewardInfoList);
		UIResultRankAnimationInfo uIResultRankAnimationInfo = new UIResultRankAnimationInfo();
		if (m_Info.resultInfo.rankInfo == null)
		{
			uIResultRankAnimationInfo.m_NewList = null;
			uIResultRankAnimationInfo.m_OldIndex = 0;
		}
		else
		{
			uIResultRankAnimationInfo.m_NewList = m_Info.resultInfo.rankInfo.m_RankDataList;
			// The stored rank is 1-based, so old rank 3 becomes index 2. A negative rank uses
			// index 0 and sets m_CanNotFind instead.
			if (m_Info.m_old_rank < 0)
			{
				uIResultRankAnimationInfo.m_OldIndex = 0;
				uIResultRankAnimationInfo.m_CanNotFind = true;
			}
			else
			{
				uIResultRankAnimationInfo.m_OldIndex = m_Info.m_old_rank - 1;
			}
			uIResultRankAnimationInfo.m_NewList = m_Info.resultInfo.rankInfo.m_RankDataList;
		}
		uIResultRankAnimationInfo.m_GameMainType = (EGameMainType)m_Info.resultInfo.m_MainType;
		uIResultRankAnimationInfo.integral = m_Info.m_repResult.integral / 10u;
		ShowUIInfo showUIInfo = new ShowUIInfo();
		// If there are rewards, the reward screen opens and carries the rank data; otherwise the
		// rank animation opens directly.
		if (rewardInfoList.Count > 0)
		{
			showUIInfo.UIName = "UIResultCareerReward";
			UIResultRewardInfo pSender = new UIResultRewardInfo
			{
				m_rewardInfoList = rewardInfoList,
				m_RankInfo = uIResultRankAnimationInfo
			};
			showUIInfo.pSender = pSender;
		}
		else
		{
			showUIInfo.UIName = "UIResultRankAnimation_B";
			showUIInfo.pSender = uIResultRankAnimationInfo;
		}
		base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
	}
}
