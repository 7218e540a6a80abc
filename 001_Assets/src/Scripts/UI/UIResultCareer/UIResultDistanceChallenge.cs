/*
 * Shows the distance-challenge result: this run's distance, the best distance, and success or
 * failure. On a click it builds the reward list and either opens the reward panel or requests a
 * transfer directly. ShowUI stores the result, Start clears the labels and fills them from it, and
 * a 0.2 s delay gates clicks through canClickNext. The enter-scene reply restarts level 1000 and
 * reopens the distance-challenge interface.
 */
using UnityEngine;
using System.Collections.Generic;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.item;

public class UIResultDistanceChallenge : UIBase {

    public UILabel m_title_label;
    public UILabel m_distanceLabel_1;
    public UILabel m_distanceLabel_2;
    public UILabel m_statusLabel;

    public GameObject m_btn;
    public UILabel m_btn_label;

    private GoldenResult_info m_Info;

    private LevelDataInfo m_CurrentLevelInfo;

    /** 翻倍奖励 0:挑战成功多1个  1:购买翻倍奖励多2个*/
    private List<List<RewardElemInfo>> m_rewardList;

    /// <summary>
    /// Stays false until setCanClickNext runs, so early clicks on the mask or the button are
    /// ignored.
    /// </summary>
    private bool canClickNext = false;

    #region 注册监听信息

    protected virtual void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
    }

    protected virtual void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
    }
    #endregion

    #region 来自于WebSocket的消息
    System.Object OnHandleEnterScene(System.Object pSender)				// 进入场景
    {
        LogManager.Log("OnHandleEnterScene1:" + pSender);
        if (NetReLoginFlow.Singleton().GetIsRelogin())
        {
            return null;
        }
        LogManager.Log("OnHandleEnterScene2:" + pSender);

        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, this.name);
        DataLevelSendInfo sendxInfo = new DataLevelSendInfo();
        sendxInfo.ID = 1000;
        sendxInfo.MainType = 12;
        sendxInfo.SubType = 0;
        sendxInfo.MapPrefab = "Scene_0_1";
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, sendxInfo);

        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIDistanceChallengeInterface");
        
        return null;
    }
    #endregion
    /// <summary>
    /// Calls OnCallbackShowMainAniOver directly, so ShowUI must already have set m_Info when Start
    /// runs. The button stays hidden.
    /// </summary>
    void Start()
    {
        m_title_label.text = string.Empty;
        m_distanceLabel_1.text = string.Empty;
        m_distanceLabel_2.text = string.Empty;
        m_statusLabel.text = string.Empty;
        canClickNext = false;
        m_btn.SetActive(false);

        m_btn_label.text = "继续";
        OnCallbackShowMainAniOver();
    }

    public override void ShowUI(System.Object pSender)
    {
        base.ShowUI(pSender);
        m_Info = pSender as GoldenResult_info;
        // On a missing result it logs and returns before the level lookup and the finish sound.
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

        SoundManager.Singleton().m_SoundEffect.Play("FinishGame", -1.0f);
    }

    /// <summary>
    /// 主界面动画播放结束回调函数
    /// </summary>
    public void OnCallbackShowMainAniOver()
    {
        m_title_label.text = "挑战距离";
        // Distances are cast to long, which drops the fraction: 1234.9 shows as 1234米.
        m_distanceLabel_1.text = (long)m_Info.carPlayerInfo.mCurrentMoveDistance + "米";
        m_distanceLabel_2.text = (long)m_Info.resultInfo.m_MaxDistance + "米";
        // A score of zero counts as failure; any other score counts as success.
        if(m_Info.m_repResult.score == 0)
        {
            m_statusLabel.text = "挑战失败";
        }
        else
        {
            m_statusLabel.text = "挑战成功";
        }
        m_rewardList = DataConfigGame.Singleton().getRaceRewardList(DataConfigGame.m_ChallengeN2ORaceBuyRewardStr);
        // Invoke finds setCanClickNext by name, so the string must match the method name.
        Invoke("setCanClickNext", 0.2f);
    }

    private void setCanClickNext()
    {
        canClickNext = true;
    }


    /// <summary>
    /// 点击领取奖励
    /// </summary>
    public void OnClickGetRewardBtn()
    {
        if (!canClickNext)
        {
            return;
        }
    }

	/// <summary>
	/// 点击关闭结果面板
	/// </summary>
	public void OnClickMaskBg()
	{
		if(!canClickNext)
		{
			return;
		}

        if (m_Info == null || m_Info.m_repResult == null)
        {
            return;
        }

        //副本奖励
		List<RewardElemInfo> rewardInfoList = new List<RewardElemInfo>();

		RewardElemInfo elem;
		LevelDataInfo DistanceLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(m_Info.resultInfo.m_ID);
		// Instance rewards are added only for a nonzero score. The config is looked up by the
		// level's main type and the zero-based level index plus one, so index 0 asks for entry 1.
		// Only the first type, value and ID of each config row are used.
		if (m_Info.m_repResult.score > 0) 
		{
			List<InstanceRewardConfigInfo> infos =  DataConfigInstanceReward.Singleton().GetRewardConfigInfo((uint)DistanceLevelInfo.MainType,(uint)(m_Info.resultInfo.m_LevelIndex + 1));
			LogManager.Log("mainType:"+DistanceLevelInfo.MainType+"   index:"+m_Info.resultInfo.m_LevelIndex);
			foreach(InstanceRewardConfigInfo reward in infos)
			{
				elem = new RewardElemInfo ();
				elem.type = AwardHandle.GetRewardType (reward.RewardType [0]);
				elem.value = reward.RewardValue [0];
				elem.id = reward.RewardID [0];
				rewardInfoList.Add (elem);
			}
		}

        if(m_rewardList != null)
        {
            // A buy count of 2 or more adds list 1, exactly 1 adds list 0, and zero adds nothing.
            if (m_Info.carPlayerInfo.mBuySuccessTimeCount > 1)
            {
                rewardInfoList.AddRange(m_rewardList[1]);
            }
            else if (m_Info.carPlayerInfo.mBuySuccessTimeCount > 0)
            {
                rewardInfoList.AddRange(m_rewardList[0]);
            }
        }

        rewardInfoList = ResultClassicHelper.dealList(rewardInfoList);
        // With nothing to show, the reward panel is skipped and the transfer is requested straight
        // away.
        if(rewardInfoList.Count < 1)
        {
            ReqTransfer Req = new ReqTransfer();
            SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, Req);
            return;
        }
        ShowUIInfo showUIInfo = new ShowUIInfo();
		showUIInfo.UIName = "UIResultCareerReward";
		UIResultRewardInfo info = new UIResultRewardInfo();
		info.m_rewardInfoList = rewardInfoList;
		// This flag makes the reward panel's enter-scene handler return to the distance-challenge
		// interface.
		info.m_distanceChallenge = true;
		showUIInfo.pSender = info;
		
		SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
    }

}
