/*
 * Result screen for a three-car relay. ShowUI stores a UIResultRelayInfo, and Start fills the
 * total time, finishing place, car names and per-leg times. After a 0.2 s lockout, tapping the
 * background gathers material and gold rewards. It records the last car's cumulative time in the
 * local rank list when that time is new or faster, and then opens the reward screen with both the
 * rewards and the rank-animation data.
 */
using UnityEngine;
using System.Collections.Generic;
using zenvodor.app.scene;
using static GameEvent;
using zenvodor.app.item;
using static zenvodor.protocol.ss2c;
using static zenvodor.protocol.c2ss;
using zenvodor.app;


public class UIResultRelayInfo
{
public StructResult_Info resultInfo;
    public List<GameCarPlayer> m_CarPlayerList;
    public GameCarProps m_FirstCar;
    public GameCarPlayer carPlayerInfo;
    public RepInstanceResult m_RepResult;
    /// <summary>
    /// The last car in the list is treated as the finisher, and its cumulative move time is the
    /// relay score.
    /// </summary>
    public GameCarPlayer m_CarPlayer
    {
        get
        {
            // Reads the last entry, so the list must not be empty.
            return m_CarPlayerList[m_CarPlayerList.Count - 1];
        }
    }
}

public class UIResultRelayNew : UIBase {

    public UILabel m_time_label;
    public UILabel m_car_name_1;
    public UILabel m_car_time_1;
    public UILabel m_car_name_2;
    public UILabel m_car_time_2;
    public UILabel m_car_name_3;
    public UILabel m_car_time_3;
    public UILabel m_rank_label;
    public UILabel m_tip_label;
    UIResultRelayInfo m_Info = null;
    LevelDataInfo m_CurrentLevelInfo;
    bool canClickNext = false;
    void Start()
    {
        canClickNext = false;
        m_time_label.text = string.Empty;
        OnCallbackShowMainAniOver();
    }
    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
            m_Info = pSender as UIResultRelayInfo;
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

        m_CurrentLevelInfo  = DataConfigLevel.Singleton().GetLevelInfoByID (m_Info.resultInfo.m_ID);


        SoundManager.Singleton().m_SoundEffect.Play("FinishGame");
        
    }


    public void OnCallbackShowMainAniOver()
    {
		m_time_label.text = "用时 "+(int)m_Info.carPlayerInfo.mCurrentMoveTime+"秒";

        // The place comes from the server's result for the player.
        m_rank_label.text = "第"+m_Info.resultInfo.m_PlayerInfo.m_Number.ToString()+"名";
        Invoke("setCanClickNext", 0.2f);

        // Indexes 0 to 2 are read directly, so the car list must hold at least three players.
        m_car_name_1.text = m_Info.m_CarPlayerList[0].mParameter.m_Info.Name;
        m_car_name_2.text = m_Info.m_CarPlayerList[1].mParameter.m_Info.Name;
        m_car_name_3.text = m_Info.m_CarPlayerList[2].mParameter.m_Info.Name;
        // Move times are cumulative, so each leg is the difference from the previous car. For
        // example, 40, 75 and 120 give legs of 40, 35 and 45; the int cast truncates.
        float time1 = m_Info.m_CarPlayerList[2].mCurrentMoveTime;
        float time2 = m_Info.m_CarPlayerList[1].mCurrentMoveTime;
        m_car_time_3.text = (int)(time1 - time2) + Localization.Get("秒", true);

        time1 = m_Info.m_CarPlayerList[1].mCurrentMoveTime;
        time2 = m_Info.m_CarPlayerList[0].mCurrentMoveTime;
        m_car_time_2.text = (int)(time1 - time2) + Localization.Get("秒", true);

        time1 = m_Info.m_CarPlayerList[0].mCurrentMoveTime;
        time2 = 0f;
        m_car_time_1.text = (int)(time1 - time2) + Localization.Get("秒", true);
    }

    void setCanClickNext()
    {
        this.canClickNext = true;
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
        if(m_Info == null || m_Info.m_RepResult == null)
        {
            return;
        }
        SoundManager.Singleton().m_SoundEffect.Play("Button_Normal");
        
        
        var mResultRewardList = new List<RewardElemInfo>();
        
        // A material id of 0 means no material reward.
        if(m_Info.m_RepResult.material_id != 0)
        {
            var rewardInfo = new RewardElemInfo ();
            rewardInfo.type = RewardType.ITEM;
            rewardInfo.value = m_Info.m_RepResult.material_amount;
            rewardInfo.id = m_Info.m_RepResult.material_id;
            rewardInfo.showNum = true;
            mResultRewardList.Add(rewardInfo);
        }
        
        if(m_Info.m_RepResult.copper > 0)
        {
            var rewardInfo = new RewardElemInfo ();
            rewardInfo.type = RewardType.ATTR;
            rewardInfo.value = m_Info.m_RepResult.copper;
            // Copper is granted under the gold attribute.
            rewardInfo.id = (uint)(zenvodor.protocol.c2ss.AttributeType.GOLD);
            mResultRewardList.Add (rewardInfo);
        }
        
        ShowUIInfo showUIInfo = new ShowUIInfo ();
        showUIInfo.UIName = "UIResultCareerReward";
        UIResultRewardInfo info = new UIResultRewardInfo ();
        info.m_rewardInfoList = mResultRewardList;
        UIResultRankAnimationInfo rankInfo = new UIResultRankAnimationInfo();

        //获得SS排名，动画显示之前的名次
        var mCurrentPlayerId = DataUserManager.Singleton().GetUserInfo().ID;
        if (m_Info.resultInfo.rankInfo == null)
        {
            m_Info.resultInfo.rankInfo = new LevelRankInfo();
        }
        // The previous position is captured before any update so the reward screen can animate
        // from the old place.
        rankInfo.m_OldIndex = m_Info.resultInfo.rankInfo.GetPosWithID(mCurrentPlayerId, out rankInfo.m_CanNotFind);
        var mCurrentLevelScore = m_Info.m_CarPlayer.mCurrentMoveTime;

        //更新数据
        var mIsLastIndex = false;
        var mItemInfo = m_Info.resultInfo.rankInfo.RankItemInfoByPlayerID(mCurrentPlayerId);
        if(mItemInfo != null)
        {
            // Lower time is better, so the entry updates only on a faster run; a stored 130 beaten
            // by 120 updates, while 140 does not.
            if (mCurrentLevelScore < mItemInfo.score)
            {
                mIsLastIndex = true;
            }
        }
        else
        {
            // A player with no entry yet is always added.
            mIsLastIndex = true;
        }
        if (mIsLastIndex)
        {
            m_Info.resultInfo.rankInfo.UpdateRankWithValue(mCurrentPlayerId, DataUserManager.Singleton().GetUserInfo().UserName, mCurrentLevelScore, GameSceneManager.Singleton().mCurrentLevel.MainType, 0);
        }
        
        rankInfo.m_NewList = m_Info.resultInfo.rankInfo.m_RankDataList;
        rankInfo.m_GameMainType = (EGameMainType)m_Info.resultInfo.m_MainType;
        // Car type ids are passed in relay order for the rank animation.
        var carID = new List<uint>();
        carID.Add (m_Info.m_CarPlayerList[0].mParameter.m_Info.TypeId);
        carID.Add (m_Info.m_CarPlayerList[1].mParameter.m_Info.TypeId);
        carID.Add (m_Info.m_CarPlayerList[2].mParameter.m_Info.TypeId);
        rankInfo.m_CarList = carID;
        info.m_RankInfo = rankInfo;
        
        showUIInfo.pSender = info;
        
        
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI,showUIInfo);
    }   
}
