/*
 * Drift challenge result screen. ShowUI stores the GoldenResult_info payload, and Start shows the
 * driven and target drift distances with a success or failure status. A tap after 0.2 s merges
 * level rewards and purchase-tier rewards and opens the reward screen, or sends a transfer request
 * when there are none. While enabled, the screen also handles the enter-scene reply by hiding
 * itself, starting a fixed level and opening the drift challenge interface.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.item;
public class UIResultDriftChallenge : UIBase
{
	public UILabel m_title_label;

	public UILabel m_distanceLabel_1;

	public UILabel m_distanceLabel_2;

	public UILabel m_statusLabel;

	public GameObject m_btn;

	public UILabel m_btn_label;

	private List<List<RewardElemInfo>> m_rewardList;

	private GoldenResult_info m_Info;

	private LevelDataInfo m_CurrentLevelInfo;

	private bool canClickNext;

	protected virtual void OnEnable()
	{
		// Registered on enable and removed on disable, so only an enabled screen handles
		// enter-scene replies.
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, new RegistFunction(OnHandleEnterScene));
	}

	protected virtual void OnDisable()
	{
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, new RegistFunction(OnHandleEnterScene));
	}

	private object OnHandleEnterScene(object pSender)
	{
		LogManager.Log("OnHandleEnterScene1:" + pSender);
		// During a relogin the reply is ignored, so the screen is not hidden.
		if (NetReLoginFlow.Singleton().GetIsRelogin())
		{
			return null;
		}
		LogManager.Log("OnHandleEnterScene2:" + pSender);
		base.SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, base.name);
		DataLevelSendInfo dataLevelSendInfo = new DataLevelSendInfo();
		// The level id, types and map prefab fixed here are sent before the challenge interface is
		// shown.
		dataLevelSendInfo.ID = 1000u;
		dataLevelSendInfo.MainType = 12u;
		dataLevelSendInfo.SubType = 0u;
		dataLevelSendInfo.MapPrefab = "Scene_0_1";
		base.SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, dataLevelSendInfo);
		base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIDriftChallengeInterface");
		return null;
	}

	private void Start()
	{
		m_title_label.text = string.Empty;
		m_distanceLabel_1.text = string.Empty;
		m_distanceLabel_2.text = string.Empty;
		m_statusLabel.text = string.Empty;
		canClickNext = false;
		m_btn.SetActive(false);
		m_btn_label.text = "继续";
		// Needs m_Info set by ShowUI with non-null carPlayerInfo, resultInfo and m_repResult,
		// because OnCallbackShowMainAniOver reads them without checks.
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
		m_title_label.text = "挑战距离";
		m_distanceLabel_1.text = (long)m_Info.carPlayerInfo.mCurrentDriftDistance + "米";
		m_distanceLabel_2.text = (long)m_Info.resultInfo.m_MaxDistance + "米";
		// A score of 0 counts as failure; any other score counts as success.
		if (m_Info.m_repResult.score == 0)
		{
			m_statusLabel.text = "挑战失败";
		}
		else
		{
			m_statusLabel.text = "挑战成功";
		}
		m_rewardList = DataConfigGame.Singleton().getRaceRewardList(DataConfigGame.m_ChallengeDriftRaceBuyRewardStr);
		base.Invoke("setCanClickNext", 0.2f);
	}

	private void setCanClickNext()
	{
		canClickNext = true;
	}

	public void OnClickGetRewardBtn()
	{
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
		List<RewardElemInfo> list = new List<RewardElemInfo>();
		RewardElemInfo item;
		LevelDataInfo levelInfoByID = DataConfigLevel.Singleton().GetLevelInfoByID(m_Info.resultInfo.m_ID);
		if (m_Info.m_repResult.score > 0)
		{
			// Level-reward configs are keyed by the 1-based level number, so m_LevelIndex 0 looks
			// up entry 1. Each config contributes only its first reward type, value and id.
			List<InstanceRewardConfigInfo> rewardConfigInfo = DataConfigInstanceReward.Singleton().GetRewardConfigInfo((uint)levelInfoByID.MainType, (uint)(m_Info.resultInfo.m_LevelIndex + 1));
			LogManager.Log("mainType:" + levelInfoByID.MainType + "   index:" + m_Info.resultInfo.m_LevelIndex);
			for (int i = 0; i < rewardConfigInfo.Count; i++)
			{
				InstanceRewardConfigInfo instanceRewardConfigInfo = rewardConfigInfo[i];
				item = new RewardElemInfo();
				item.type = AwardHandle.GetRewardType((ConfigRewardType)instanceRewardConfigInfo.RewardType[0]);
				item.value = instanceRewardConfigInfo.RewardValue[0];
				item.id = instanceRewardConfigInfo.RewardID[0];
				list.Add(item);
			}
		}
		if (m_rewardList != null)
		{
			// A purchase count above 1 grants the second tier, and exactly 1 grants the first.
			if (m_Info.carPlayerInfo.mBuySuccessTimeCount > 1)
			{
				list.AddRange(m_rewardList[1]);
			}
			else if (m_Info.carPlayerInfo.mBuySuccessTimeCount > 0)
			{
				list.AddRange(m_rewardList[0]);
			}
		}
		list = ResultClassicHelper.dealList(list);
		// With nothing to show, the transfer request is sent directly instead of opening the
		// reward screen.
		if (list.Count < 1)
		{
			ReqTransfer data = new ReqTransfer();
			base.SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, data);
		}
		else
		{
			ShowUIInfo showUIInfo = new ShowUIInfo();
			showUIInfo.UIName = "UIResultCareerReward";
			UIResultRewardInfo pSender = new UIResultRewardInfo
			{
				m_rewardInfoList = list,
				m_driftChallenge = true
			};
			showUIInfo.pSender = pSender;
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
		}
	}
}
