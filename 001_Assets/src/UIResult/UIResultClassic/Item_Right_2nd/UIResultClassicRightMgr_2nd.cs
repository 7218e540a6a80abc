/*
 * Runs the second right-hand panel of the classic-mode result screen. It starts when the first
 * panel announces its slide-out, taking the result info from that event. It fills three rows with
 * the player's rank, a reset time and a coin reward, then slides in. After that the rows fade in
 * one after another. Once the third row is visible, its value counts up from 0 to the reward.
 */
using zenvodor.app.scene;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIResultClassicRightMgr_2nd : UIResultRightMgrBase
{
    public UIResultClassicItemInfo m_Info;
    public TweenAlpha_Extern[] m_TweenAlphaList;
    public UIResultRight2ndItem[] ItemCompList;
    protected uint m_RewardValue;
    public string m_RewardType;

    #region Frame
    protected override void Start()
    {
        base.Start();
        foreach (TweenAlpha_Extern vItem in m_TweenAlphaList)
        {
            // Each fading row begins transparent, so nothing shows before its staggered fade
            // starts.
            vItem.GetComponent<UIPanel>().alpha = 0f;
        }
    }

    private void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_UIRESULT_RIGHT_SLIDE_OUTED, OnHandleUIResultRightSlideOuted);
    }

    private void OnDisable()
    {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_UIRESULT_RIGHT_SLIDE_OUTED, OnHandleUIResultRightSlideOuted);
    }

    #endregion

    #region Handle

    private object OnHandleUIResultRightSlideOuted(object arg)
    {
        m_Info = arg as UIResultClassicItemInfo;
        InitGridItem();
        TweenPosition_Extern vSlide = SlideIn(m_Info.m_DurationPerPhase, 0f);
        SoundManager.Singleton().m_SoundEffect.Play("UIResult_Bar_Insert");
        EventDelegate.Set(vSlide.onFinished, OnSlideInFinish);
        return null;
    }

    private void OnSlideInFinish()
    {
        for (int index = 0; index < m_TweenAlphaList.Length; ++index)
        {
            // Rows start one phase speed apart. For example, phase speed 0.3 and duration 0.5
            // start the rows at 0, 0.3 and 0.6 s, and each coroutine waits delay plus duration,
            // until that row's fade is done.
            m_TweenAlphaList[index].delay = index * m_Info.m_PhaseSpeed;
            m_TweenAlphaList[index].duration = m_Info.m_DurationPerPhase;
            m_TweenAlphaList[index].enabled = true;
            StartCoroutine(OnTweenAlphaVisible(m_TweenAlphaList[index].delay + m_TweenAlphaList[index].duration, index));
        }
    }

    private IEnumerator OnTweenAlphaVisible(float vTime, int vIndex)
    {
        yield return new WaitForSeconds(vTime);
        // Only the reward row (index 2) counts up, and only when InitGridItem found a reward.
        if (vIndex == 2 && m_RewardValue != 0)
        {
            ItemCompList[2].ScrollValueTo(0, m_RewardValue, m_RewardType);           
        }      
    }    

    public void OnTheLastTweenAlphaFinish()
    {
        SendMessageUpwards("OnHandlePhaseButtonShow", SendMessageOptions.DontRequireReceiver);
    }

    #endregion
    #region Logic

    private void InitGridItem()
    {
        RankDataInfo vRank = DataConfigRank.Singleton().GetTargetRank(CompetitionType.COMPETITION_CLASSICAL, 1);
        LevelRankInfo rankSeverInfo = m_Info.m_ClassicResultInfo.resultInfo.rankInfo;

        uint playerId = DataUserManager.Singleton().GetUserInfo().ID;
        List<uint> serverRankList = new List<uint>(vRank.RankUInt);
        // With no server ranking, the player counts as first.
        int rankCurrent = rankSeverInfo == null ? 1 : rankSeverInfo.GetRankWithID(playerId);        

        LogManager.Log("玩家排名:" + rankCurrent);

        int rankDicIndex = 0;
        m_RewardValue = 0;
        // The last rank-table entry is used as the cutoff: a worse rank gets no reward.
        int playerMaxongRank = (int)serverRankList[serverRankList.Count - 1];

        //第几名
        ItemCompList[0].m_DescriptionLabel.text = Localization.Get("第") + rankCurrent + Localization.Get("名");
        //时间
        ItemCompList[1].SetDescriptionWithTime(DataUserManager.Singleton().GetUserInstance().classicalResetTime);

        //奖励
        if (rankCurrent <= playerMaxongRank)
        {
            // Picks the table index whose rank equals the player's. For example, table [1, 2, 3,
            // 10] with rank 3 gives index 2 and RewardValue[2]. A rank within the cutoff that
            // matches no entry keeps index 0.
            for (int index = 0; index < serverRankList.Count; ++index)
            {
                if (rankCurrent == serverRankList[index])
                {
                    rankDicIndex = index;
                }                
            }

            m_RewardType = Localization.Get("金币");
            m_RewardValue = vRank.RewardValue[rankDicIndex];
            // Shows zero for now; OnTweenAlphaVisible later counts it up to m_RewardValue.
            ItemCompList[2].m_ValueLabel.text = "0" + m_RewardType;
        }
        else
        {
            ItemCompList[2].m_ValueLabel.text = Localization.Get("无");
        }
    }

    #endregion
}
