/*
 * Result screen for the four Mad game modes. ShowUI stores the result and 0.1 s later calls
 * OnCallbackShowMainAniOver. That method picks the mode's headline value, reward tier list and the
 * fun_type/fun_val pair, shows the server rank and folds the score into the local rank list. After
 * a 0.2 s lockout, tapping the background builds the reward list and either opens the reward
 * screen or requests a transfer when nothing was earned. On a scene-enter reply outside
 * reconnection, the screen closes, reloads the starting level and opens the rank screen for this
 * mode.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameEvent;
using static zenvodor.protocol.ss2c;
using System.Linq;
using zenvodor.app.item;
using zenvodor.app;
using static zenvodor.protocol.c2ss;


public class UIResultMad : UIBase
{
	public UILabel m_title_label;
	public UILabel m_tip_label;
    public UILabel m_distance_label;
    public UILabel m_rank_label;
    GoldenResult_info m_Info = null;
    LevelDataInfo m_CurrentLevelInfo;

    List<List<RewardElemInfo>> m_rewardList;

    /// <summary>
    /// Stays false until setCanClickNext runs 0.2 s after results are drawn, so an early tap cannot
    /// skip the screen.
    /// </summary>
    bool canClickNext = false;
    /// <summary>
    /// Mode code set per rule type: 1 race, 2 drift, 3 shoot, 4 pursue. It stays 0 for any other
    /// type.
    /// </summary>
    uint fun_type;
    /// <summary>
    /// Score that matches fun_type, used to look up the instance reward.
    /// </summary>
    uint fun_val;
    private void Awake()
    {
        canClickNext = false;
        m_distance_label.text = string.Empty;
    }
    // Use this for initialization
    void Start ()
    {
        // Start may run before ShowUI has supplied data; the null guard in the callback makes that
        // early call return without drawing.
        OnCallbackShowMainAniOver();
    }
    protected virtual void OnEnable()
    {
        //网络重连时需要检查网络消息
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
    }

    protected virtual void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
    }

    object OnHandleEnterScene(object pSender)
    {
        LogManager.Log ("OnHandleEnterScene1:" + pSender);
        // During reconnection the scene-enter reply is ignored, so the result screen stays open.
        if (NetReLoginFlow.Singleton().GetIsRelogin())
        {
            return null;
        }
        LogManager.Log ("OnHandleEnterScene2:" + pSender);
        
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, this.name);

        DataLevelSendInfo Info = new DataLevelSendInfo();
        Info.ID = 1000;
        Info.MainType = 12u;
        Info.SubType = 00u;
        Info.MapPrefab = "Scene_0_1";

        SendEvent(FightingEvent.EVENT_FIGHT_INIT_LEVEL, Info);

        ShowUIInfo LobbyInfo = new ShowUIInfo();
        LobbyInfo.UIName = "UICrazyMenRankInterface";
        // The cast to int comes before the subtraction, so race gives 0, pursue gives 3 and an
        // unset fun_type gives -1 rather than wrapping.
        LobbyInfo.pSender = (int)this.fun_type -1;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, LobbyInfo);

        return null;
    }
    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
        m_Info = pSender as GoldenResult_info;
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

        SoundManager.Singleton().m_SoundEffect.Play("FinishGame");

        // The short delay lets the finish sound and panel appear before the labels fill in.
        Invoke("OnCallbackShowMainAniOver", 0.1f); //wait for 0.1 seconds to show the ani, or it is not smooth

    }

    public void OnCallbackShowMainAniOver()
    {
        if (m_Info == null)
        {
            return;
        }
        m_distance_label.text = "0";
        string mUpdateColumnValue;
        // Each case sets the title, the headline value with its unit, the reward tier list and
        // fun_type/fun_val. Distances and times are truncated to whole numbers.
        switch ((EGameRuleType)m_Info.resultInfo.m_SubType)
        {
            case EGameRuleType.Mad_Race:
                m_title_label.text = "最远距离";
                m_distance_label.text = (long)m_Info.carPlayerInfo.mCurrentMoveDistance + "米";
                m_rewardList = DataConfigGame.Singleton().getRaceRewardList(DataConfigGame.m_MadTimeRaceBuyRewardStr);

                fun_type = 1;
                fun_val = (uint)m_Info.carPlayerInfo.mCurrentMoveDistance;
                mUpdateColumnValue = string.Empty + (long)m_Info.carPlayerInfo.mCurrentMoveDistance;
                break;
            case EGameRuleType.Mad_Drift:
                m_title_label.text = "漂移距离";
                m_distance_label.text = (long)m_Info.carPlayerInfo.mCurrentDriftDistance + "米";
                m_rewardList = DataConfigGame.Singleton().getRaceRewardList(DataConfigGame.m_MadDriftRaceBuyRewardStr);
                fun_type = 2;
                fun_val = (uint)m_Info.carPlayerInfo.mCurrentDriftDistance;

                mUpdateColumnValue = string.Empty + (long)m_Info.carPlayerInfo.mCurrentDriftDistance;
                break;
            case EGameRuleType.Mad_Shoot:
                m_title_label.text = "喷火次数";
                // The three boost counts are weighted 1, 2 and 3; for example, 4, 2 and 1 uses
                // give 4 + 4 + 3 = 11.
                int mNo2Amount = (int)m_Info.carPlayerInfo.mCurrentNo2Times_1 * 1 + (int)m_Info.carPlayerInfo.mCurrentNo2Times_2 * 2 + (int)m_Info.carPlayerInfo.mCurrentNo2Times_3 * 3;
                m_distance_label.text = mNo2Amount + "次";
                m_rewardList = DataConfigGame.Singleton().getRaceRewardList(DataConfigGame.m_MadTimeRaceBuyRewardStr);
                fun_type = 3;
                fun_val = (uint)mNo2Amount;

                mUpdateColumnValue = string.Empty + mNo2Amount;
                break;
            case EGameRuleType.Mad_Pursue:
                m_title_label.text = "击破时间";
                m_distance_label.text = (int)m_Info.carPlayerInfo.mCurrentMoveTime + "秒";
                fun_type = 4;
                fun_val = (uint)m_Info.carPlayerInfo.mCurrentMoveTime;

                mUpdateColumnValue = string.Empty + (int)m_Info.carPlayerInfo.mCurrentMoveTime;
                break;
            default:
                mUpdateColumnValue = string.Empty;
                break;
        }

        // A server rank of 0 means the player is not on the board; otherwise XX is replaced, so
        // rank 3 reads as the third place.
        if (m_Info.m_repResult.madManResult.rank == 0)
        {
            m_rank_label.text = "未上榜";
        }
        else
        {
            m_rank_label.text = "第XX名".Replace("XX", m_Info.m_repResult.madManResult.rank.ToString());
        }

        Invoke("setCanClickNext", 0.2f);

        UpdateRank();
    }
    void UpdateRank()
    {
        var mCurrentPlayerId = DataUserManager.Singleton().GetUserInfo().ID;
        // An empty rank record is created on demand so the local update always has a target.
        if(m_Info.resultInfo.rankInfo == null)
        {
            m_Info.resultInfo.rankInfo = new LevelRankInfo();
        }
        var mValue = 0.0f;
        // Shoot mode ranks by GetNo2Score rather than the weighted count shown on the label.
        switch ((EGameRuleType)m_Info.resultInfo.m_SubType)
        {
            case EGameRuleType.Mad_Race:
                mValue = m_Info.carPlayerInfo.mCurrentMoveDistance;
                break;
            case EGameRuleType.Mad_Drift:
                mValue = m_Info.carPlayerInfo.mCurrentDriftDistance;
                break;
            case EGameRuleType.Mad_Shoot:
                mValue = m_Info.carPlayerInfo.GetNo2Score();
                break;
            case EGameRuleType.Mad_Pursue:
                mValue = m_Info.carPlayerInfo.mCurrentMoveTime;
                break;
            default:
                break;
        }
        m_Info.resultInfo.rankInfo.UpdateRankWithValue(mCurrentPlayerId, m_Info.carPlayerInfo.mParameter.m_Info.TypeId, DataUserManager.Singleton().GetUserInfo().pvp_score, DataUserManager.Singleton().GetUserInfo().UserName,DataUserManager.Singleton().GetUserInfo().pic_id,mValue, GameSceneManager.Singleton().mCurrentLevel.MainType, (EGameRuleType)GameSceneManager.Singleton().mCurrentLevel.m_SubType);
    }

    void setCanClickNext()
    {
        this.canClickNext = true;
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
        SoundManager.Singleton().m_SoundEffect.Play("Button_Normal");


        var mResultRewardList = new List<RewardElemInfo>();

        if (m_rewardList != null)
        {
            // Purchase count chooses the tier: two or more uses the second list, exactly one uses
            // the first, and zero adds nothing.
            if (m_Info.carPlayerInfo.mBuySuccessTimeCount > 1 )
            {
                mResultRewardList.AddRange(m_rewardList[1]);
            }
            else if (m_Info.carPlayerInfo.mBuySuccessTimeCount > 0)
            {
                mResultRewardList.AddRange(m_rewardList[0]);
            }
        }

        // Honour is added as an attribute reward only when the server granted a positive amount.
        if (m_Info.m_repResult.madManResult.add_honour > 0)
        {
            RewardElemInfo mChickitInfo = new RewardElemInfo();

            mChickitInfo.type = RewardType.ATTR;
            mChickitInfo.id = (uint)zenvodor.protocol.c2ss.AttributeType.HONOUR;
            mChickitInfo.value = m_Info.m_repResult.madManResult.add_honour;

            mResultRewardList.Add(mChickitInfo);
        }
        // The instance reward is looked up by level types plus the mode code and score chosen when
        // the result was drawn.
        var rewardInfo = DataConfigInstanceReward.Singleton().getRewardInfo(m_Info.resultInfo.m_MainType, m_Info.resultInfo.m_SubType, this.fun_type, this.fun_val);
        if (rewardInfo != null)
        {
            mResultRewardList.AddRange(rewardInfo.rewards);
        }

        // The merged list goes through dealList before the empty check, so that check sees the
        // processed list.
        mResultRewardList = ResultClassicHelper.dealList(mResultRewardList);

        // With nothing to award, the reward screen is skipped and a transfer request is sent
        // directly.
        if (mResultRewardList == null || mResultRewardList.Count < 1)
        {
            var reqTransfer = new ReqTransfer();
            SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, reqTransfer);
            return;
        }

        UIResultRewardInfo info = new UIResultRewardInfo();
        info.m_rewardInfoList = mResultRewardList;
		info.m_isMadMan = true;
		// Zero-based mode index for the reward screen, such as 1 for drift.
		info.madIndex = (int)this.fun_type - 1;
        ShowUIInfo ui = new ShowUIInfo();
        ui.UIName = "UIResultCareerReward";
        ui.pSender = info;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, ui);
    }
}
