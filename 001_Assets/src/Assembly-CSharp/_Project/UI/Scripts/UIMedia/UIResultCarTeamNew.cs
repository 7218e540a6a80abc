/*
 * Fleet-mode race result. It shows the player's score and best recorded score, then on the button
 * builds reward and ranking data for the career reward screen. ShowUI takes a GoldenResult_info,
 * looks up the level config and plays the finish sound. Start then fills the score at once, so it
 * relies on ShowUI having stored m_Info first. Clicks count only 0.2 s after the score appears.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIResultCarTeamNew : UIBase {
    public UILabel m_title_label;
    // 分数文字
    public UILabel m_score_label;
    // 最牛分数文字
    public UILabel m_record_score_label;
    // 底部按钮
    public GameObject m_btn;
    public UILabel m_btn_label;

    private GoldenResult_info m_Info;
    private LevelDataInfo m_CurrentLevelInfo;
    /// <summary>
    /// Gate for the button and the mask; false until setCanClickNext runs.
    /// </summary>
    private bool canClickNext;

    // Use this for initialization
    void Start()
    {
        // Start resets the gate and hides the button until the score has been filled.
        canClickNext = false;
        m_score_label.text = string.Empty;
        m_btn.SetActive(false);
        m_btn_label.text = "继续";
        m_title_label.text = "评分";
        //显示评价
        OnCallbackShowMainAniOver();
    }

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
        // A null or wrong-typed payload, or one without resultInfo, is logged and skips the level
        // lookup and sound.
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
        //播放音效
        SoundManager.Singleton().m_SoundEffect.Play("FinishGame");
    }

    //显示评价
    public void OnCallbackShowMainAniOver()
    {
        // 赋值
        uint showScore = UIResultRankAnimationHelper.IntegralByMoveTime(m_Info.carPlayerInfo.mCurrentMoveTime);
        // The score comes from the car's move time through the animation helper, for example
        // "850分".
        m_score_label.text = showScore + "分";
        // With no member data the best score reads 0. Otherwise it is read from branch_integer at
        // this level's index, which must be in range.
        if (FleetMyData.Instance().GetMyMemberData == null)
        {
            m_record_score_label.text = "最牛 0 分";
        }
        else
        {
            m_record_score_label.text = "最牛 " + FleetMyData.Instance().GetMyMemberData.branch_integer[m_Info.resultInfo.m_LevelIndex] + " 分";
        }


        // The button appears now, but clicks stay ignored for 0.2 s until setCanClickNext runs.
        Invoke("setCanClickNext", 0.2f);
        m_btn.SetActive(true);
    }

    void setCanClickNext()
    {
        canClickNext = true;
    }

    //点击领取奖励
    public void OnClickGetRewardBtn()
    {

        // Clicks that come before the 0.2 s gate opens do nothing.
        if (!canClickNext)
        {
            return;
        }

        // Without a server result, no reward screen is opened.
        if (m_Info == null || m_Info.m_repResult == null)
        {
            return;
        }

        List<RewardElemInfo> rewardInfoList = new List<RewardElemInfo>();
        // Only positive copper becomes a reward entry. With zero copper the list is empty, but the
        // reward screen is still requested.
        if (m_Info.m_repResult.copper > 0)
        {
            RewardElemInfo tMoneyInfo = new RewardElemInfo();
            tMoneyInfo.type = RewardType.ATTR;
            tMoneyInfo.value = m_Info.m_repResult.copper;
            tMoneyInfo.id = (uint)ResourceAttr.EResourceAttrType_Copper;
            rewardInfoList.Add(tMoneyInfo);
        }

        ShowUIInfo tUIInfo = new ShowUIInfo();
        tUIInfo.UIName = "UIResultCareerReward";

        UIResultRewardInfo tInfo = new UIResultRewardInfo();
        tInfo.m_rewardInfoList = rewardInfoList;

        UIResultRankAnimationInfo tRankInfo = new UIResultRankAnimationInfo();
        // Used only to find the player's position before the update.
        uint MyPlayerID = DataUserManager.Singleton().GetUserInfo().ID;
        // A missing rank list becomes an empty LevelRankInfo. An existing list is swapped for a
        // new list of RankItemInfo objects, each built from the matching entry.
        if (m_Info.resultInfo.rankInfo == null)
        {
            m_Info.resultInfo.rankInfo = new LevelRankInfo();
        }
        else
        {
            LevelRankInfo tNewInfo = new LevelRankInfo();
            for (int i = 0; i < m_Info.resultInfo.rankInfo.m_RankDataList.Count; i++)
            {
                tNewInfo.m_RankDataList.Add(new RankItemInfo(m_Info.resultInfo.rankInfo.m_RankDataList[i]));
            }
            m_Info.resultInfo.rankInfo.m_RankDataList = tNewInfo.m_RankDataList;
        }
        // The old position is read before UpdateRankWithValue changes the list; m_CanNotFind
        // records whether the id was found.
        tRankInfo.m_OldIndex = m_Info.resultInfo.rankInfo.GetPosWithID(MyPlayerID, out tRankInfo.m_CanNotFind);
        
        // Updates the list with the fleet's id, name and current points under the current level's
        // main type.
        m_Info.resultInfo.rankInfo.UpdateRankWithValue(FleetMyData.Instance().fleet_id, FleetMyData.Instance().name,
            FleetMyData.Instance().integer, GameSceneManager.Singleton().mCurrentLevel.MainType, 0);
        // Every entry gets a portrait looked up from its char_idx.
        for (int i = 0; i < m_Info.resultInfo.rankInfo.m_RankDataList.Count; i++)
        {
            m_Info.resultInfo.rankInfo.m_RankDataList[i].poriraitID = FleetDataManager.Instance.GetCarMasterInfoForce(m_Info.resultInfo.rankInfo.m_RankDataList[i].char_idx);
        }
        tRankInfo.m_NewList = m_Info.resultInfo.rankInfo.m_RankDataList;
        tRankInfo.m_MoveTime = m_Info.carPlayerInfo.mCurrentMoveTime;
        tRankInfo.m_GameMainType = (EGameMainType)m_Info.resultInfo.m_MainType;
        // Rank animation data is sent only when the player has member data; otherwise the reward
        // screen gets null.
        if (FleetMyData.Instance().GetMyMemberData == null)
        {
            tInfo.m_RankInfo = null;
        }
        else
        {
            tInfo.m_RankInfo = tRankInfo;
        }
        
        // Marks the reward data as coming from fleet mode for the reward screen.
        tInfo.m_IsCarTeam = true;
        tUIInfo.pSender = tInfo;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, tUIInfo);
    }

    /// <summary>
    /// Mask clicks are gated like the button but trigger nothing more.
    /// </summary>
    public void OnClickMaskBg()
    {
        if (!canClickNext)
        {
            return ;
        }
    }
}
