/*
 * Runs the first right-hand panel of the classic-mode result screen: the level's ranking list with
 * the player's entry highlighted, and a rank number that counts from the old rank to the new one.
 * OnHandlePhaseRightShow notes the player's rank and merges this run's distance into the ranking
 * when it beats the stored score. It then reads the new rank and builds the cells. After the
 * slide-in, the cells fade in, the list scrolls to the player, the entry lights up, the rank label
 * runs and a continue collider appears. A click slides the panel out and sends the slide-out event
 * with the same info, which starts the second panel.
 */
using zenvodor.app.scene;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class UIResultClassicRightMgr : UIResultRightMgrBase
{
    public UILabel m_LabelRank;
    public GameObject m_LabelRoot;
    public GameObject m_ContinueBoxClider;
    public Vector3 m_EulerAnglesForGridRotate = new Vector3(0f, 0f, 14f);
    public UIResultClassicItemInfo m_Info;
    public int m_VisibleCount = 6;
    public LevelDataInfo m_CurrentLevelInfo;

    /// <summary>
    /// Shortcut into the result info, so m_Info must be set first. It can itself be null when no
    /// ranking came back.
    /// </summary>
    private LevelRankInfo m_LevelRankInfo
    {
        get
        {
            return m_Info.m_ClassicResultInfo.resultInfo.rankInfo;
        }
    }

    private List<RankItemInfo> m_RankInfoList
    {
        get
        {
            return m_LevelRankInfo.m_RankDataList;
        }
    }

    /// <summary>
    /// The player's rank before and after this run's score is merged. Both are 1 when there is no
    /// ranking data.
    /// </summary>
    private int m_OldRank = 0;
    private int m_NewRank = 0;


    public GameObject m_LankNumAniParent;
    public GameObject m_CreateLankNumAni;




    #region Frame

    protected override void Start()
    {
        base.Start();
        m_LabelRoot.SetActive(false);

        UIEventListener.Get(m_ContinueBoxClider).onClick = OnContinueClicked;

        m_ContinueBoxClider.SetActive(false);
    }

    #endregion


    #region Handle


    private void OnHandlePhaseRightShow(UIResultClassicItemInfo vInfo)
    {
        m_Info = vInfo;

        //Update rank
        uint playerId = DataUserManager.Singleton().GetUserInfo().ID;
        m_OldRank = m_LevelRankInfo == null ? 1 : m_LevelRankInfo.GetRankWithID(playerId);

        if (m_LevelRankInfo != null)
        {
            RankItemInfo myRankInfo = m_LevelRankInfo.RankItemInfoByPlayerID(playerId);
            float curDistance = m_Info.m_ClassicResultInfo.carPlayerInfo.mCurrentMoveDistance;
            // The ranking is rewritten only when the player is absent from it or the new distance
            // beats the stored score, so a worse run keeps the old rank.
            if ((myRankInfo == null) || (myRankInfo != null && curDistance > myRankInfo.score))
            {
                LogManager.Log("玩家没上榜 || 成绩变好，更新排行榜 Value：" + curDistance);               
                m_LevelRankInfo.UpdateRankWithValue(playerId, DataUserManager.Singleton().GetUserInfo().UserName, curDistance, CompetitionType.COMPETITION_CLASSICAL, 0);
            }
            else
            {
                LogManager.Log("成绩变坏，不更新排行榜 Value:" + curDistance);
            }
        }
        
        m_NewRank = m_LevelRankInfo == null ? 1 : m_LevelRankInfo.GetRankWithID(playerId);    

        LogManager.Log("旧的排名:" + m_OldRank + " 新的排名:" + m_NewRank);

        if (m_Info != null)
        {
            m_CurrentLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByID((uint)m_Info.m_ClassicResultInfo.resultInfo.m_ID);
            InitGridItem();
        }

        TweenPosition_Extern vSlide = SlideIn(vInfo.m_DurationPerPhase, 0f);
        SoundManager.Singleton().m_SoundEffect.Play("UIResult_Bar_Insert");
        // Cells fade in only after the slide-in tween's delay plus duration has passed.
        StartCoroutine(WaitTimeVisibleGridItem(vSlide.delay + vSlide.duration, vInfo));
    }

    private IEnumerator WaitTimeVisibleGridItem(float vTime, UIResultClassicItemInfo vInfo)
    {
        yield return new WaitForSeconds(vTime);

        for (int index = 0; index < m_ItemCount; ++index)
        {
            var tran = m_Grid.transform.GetChild(index);
            var tweenAlpha = tran.GetComponentInChildren<TweenAlpha_Extern>();

            // Cells from index m_VisibleCount - 1 onward appear together, with a near-instant
            // fade, after the visible ones. For example, with 6 visible and phase speed 0.2, the
            // first five start at 0, 0.1, 0.2, 0.3 and 0.4 s and the rest at 0.6 s. The cell at
            // index 5 then triggers the scroll and highlight.
            if (index >= m_VisibleCount - 1)
            {
                tweenAlpha.delay = m_VisibleCount * vInfo.m_PhaseSpeed / 2f;
                tweenAlpha.duration = 0.01f;
                if (index == m_VisibleCount - 1)
                {
                    EventDelegate.Set(tweenAlpha.onFinished, OnVisibleGridItemFinish);
                }
            }
            else
            {
                // With fewer cells than m_VisibleCount, the last cell triggers the highlight step
                // at once, without waiting for its fade.
                if (m_ItemCount < m_VisibleCount)
                {
                    if (index == m_ItemCount - 1)
                    {
                        OnVisibleGridItemFinish();
                    }
                }
                tweenAlpha.delay = index * vInfo.m_PhaseSpeed / 2f;
                tweenAlpha.duration = vInfo.m_DurationPerPhase / 2f;
                
            }

            tweenAlpha.enabled = true;
            tweenAlpha.PlayForward();
        }
    }

    private void OnVisibleGridItemFinish()
    {
        // Ranks are 1-based and cell indexes 0-based. When ScrollTo returns true, the highlight
        // follows after a fixed 0.7 s. Otherwise the wait grows with rank, e.g. rank 3 waits 0.6
        // s.
        if (ScrollTo(m_NewRank - 1, m_VisibleCount))
        {
            Invoke("LightUpMe", 0.7f);
        }
        else
        {
            Invoke("LightUpMe", 0.2f * m_NewRank);
        }
    }

    private void LightUpMe()
    {
        var obj = GameObjectByIndex(m_NewRank - 1);
        // With no cell at that index there is no highlight, but the rank label still follows.
        if (obj != null)
        {            
            SoundManager.Singleton().m_SoundEffect.Play("UIResultRank");
            var item1th = obj.GetComponent<UIResultRight1stItem>();
            item1th.ShowLightUpAni();
            item1th.ItemIsMe = true;
        }
        StartCoroutine(WaitForShowLank(m_LightUpMeTime));
    }

    private IEnumerator WaitForShowLank(float vTime)
    {
        yield return new WaitForSeconds(vTime);
        m_LabelRoot.SetActive(true);
        m_LabelRank.m_PostfixStr = Localization.Get("名");
        // Equal ranks skip the count-up and set the text directly, with a rank of 0 shown as 1.
        // Both paths end in OnHandleFinishLabelSlide, which shows the continue collider.
        if (m_OldRank != m_NewRank)
        {
            m_LabelRank.OnFinishLabelSlide = OnHandleFinishLabelSlide;
            m_LabelRank.SlideTo(m_OldRank, m_NewRank, GlobalConst.SLIDE_SPEED);
        }
        else
        {
            m_LabelRank.text = (m_NewRank==0?"1":(m_NewRank.ToString()))+Localization.Get("名");
            OnHandleFinishLabelSlide(m_LabelRank);
        }
    }

    private void OnHandleFinishLabelSlide(UILabel vLabel)
    {
        SoundManager.Singleton().m_SoundEffect.Play("UIResultRank");
        GameObject obj = GameObject.Instantiate(m_CreateLankNumAni) as GameObject;
        NGUITools.SetLayerWithAttach(obj, m_LankNumAniParent, new Vector3(-381f, 629f, 0f));

        m_ContinueBoxClider.SetActive(true);
    }

    private void OnContinueClicked(GameObject vGo)
    {
        // Hiding the collider at once keeps a second click from starting another slide-out.
        vGo.SetActive(false);
        TweenPosition_Extern vSlideOut = SlideOut();
        SoundManager.Singleton().m_SoundEffect.Play("UIResult_Bar_Out");
        EventDelegate.Set(vSlideOut.onFinished, OnSlideOutFinish);
    }

    private void OnSlideOutFinish()
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_UIRESULT_RIGHT_SLIDE_OUTED, m_Info);
    }

    #endregion


    #region Logic


    private void InitGridItem()
    {
        // At least one cell is built. With no ranking data or an empty list, that cell shows the
        // player's own name, distance and ID instead of a ranking entry.
        m_ItemCount = m_LevelRankInfo == null ? 1 : m_RankInfoList.Count;
        if (m_ItemCount == 0)
        {
            m_ItemCount = 1;
        }

        // The loop builds one cell more than there are entries. The break leaves that extra cell
        // attached and rotated, but unnamed and unfilled.
        for (int index = 0; index < m_ItemCount+1; ++index)
        {
            GameObject vItem = GameObject.Instantiate(m_CellItem) as GameObject;
            GameObjectTool.AttachToFatherWithRestore(vItem, m_Grid.gameObject);           
            NGUITools.SetLayer(vItem, m_Grid.gameObject.layer);
            UIResultRight1stItem vItemComp = vItem.GetComponent<UIResultRight1stItem>();
            vItem.transform.localEulerAngles = m_EulerAnglesForGridRotate;

            if (index == m_ItemCount)
            {
                break;
            }

            vItem.name = (index).ToString();
            vItemComp.m_DescriptionLabel.text = (m_LevelRankInfo == null || (m_RankInfoList.Count == 0)) ? DataUserManager.Singleton().GetUserInfo().UserName : DataConfigPlayer.Singleton().GetPlayerName(m_RankInfoList[index].name, m_RankInfoList[index].char_idx);
            uint value = (uint)(m_LevelRankInfo == null || (m_RankInfoList.Count == 0) ? m_Info.m_ClassicResultInfo.carPlayerInfo.mCurrentMoveDistance : (m_RankInfoList[index]).score);
            vItemComp.m_ValueLabel.text = string.Empty + value + Localization.Get("米");
            vItemComp.InitWith(m_LevelRankInfo == null || (m_RankInfoList.Count == 0) ? DataUserManager.Singleton().GetUserInfo().ID : m_RankInfoList[index].char_idx);
            
            if (m_LevelRankInfo != null && m_RankInfoList.Count != 0)
            {
                LogManager.Log(string.Empty + index + " " + vItemComp.m_DescriptionLabel.text + " " + m_RankInfoList[index].ranking);
            }
        }

        m_Grid.Reposition();

    }


    #endregion
}
