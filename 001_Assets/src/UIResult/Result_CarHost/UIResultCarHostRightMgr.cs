/*
 * Shows the car-host leaderboard on the right. On OnHandlePhaseRightShow it records the player's
 * old rank and updates the board when this run's move time is new or lower. It then records the
 * new rank, builds rows from the rank list and slides in. After the slide, rows fade in, the grid
 * scrolls to the player's row, the row lights up, and the rank label slides from the old rank to
 * the new one. Only then does the continue collider appear. A click slides the panel out and fires
 * EVENT_FIGHT_UIRESULT_RIGHT_SLIDE_OUTED with m_Info, which the second right panel listens for.
 */
using UnityEngine;
using System.Collections;
using zenvodor.app.scene;
using System.Collections.Generic;

public class UIResultCarHostRightMgr : UIResultRightMgrBase
{
    public UILabel m_LabelRank;
    public GameObject m_LabelRoot;//this object may deactive
    public GameObject m_ContinueBoxClider;
    public Vector3 m_EulerAnglesForGridRotate = new Vector3(0f, 0f, 14f);
    public GameObject m_CreatRankAni, m_RankAniParent;
    public UIResultCarHostItemInfo m_Info;
    public LevelDataInfo m_CurrentLevelInfo;
    int m_OldRank;
    int m_NewRank;
    /// <summary>
    /// Rows before index m_VisibleCount - 1 fade in one by one. That row and all later ones appear
    /// together.
    /// </summary>
    public int m_VisibleCount = 6;
    /// <summary>
    /// Both properties read through m_Info, so they are only usable after OnHandlePhaseRightShow
    /// sets it.
    /// </summary>
    LevelRankInfo m_LevelRankInfo { get { return m_Info.m_GoldenResult.resultInfo.rankInfo; } }
    List<RankItemInfo> m_RankInfoList { get { return m_LevelRankInfo.m_RankDataList; } }
    protected override void Start()
    {
        base.Start();
        // The rank label and the continue collider stay hidden until the rank animation has run.
        m_LabelRoot.SetActive(false);
        UIEventListener.Get(m_ContinueBoxClider).onClick = OnContinueClicked;
        m_ContinueBoxClider.SetActive(false);
    }

    void OnHandlePhaseRightShow(UIResultCarHostItemInfo vInfo)
    {
        m_Info = vInfo;
        uint vId = DataUserManager.Singleton().GetUserInfo().ID;

        // Without rank info the player counts as rank 1.
        m_OldRank = m_LevelRankInfo == null ? 1 : m_LevelRankInfo.GetRankWithID(vId);

        if (m_LevelRankInfo != null)
        {
            RankItemInfo rankInfo = m_LevelRankInfo.RankItemInfoByPlayerID(vId);
            float val = m_Info.m_GoldenResult.carPlayerInfo.mCurrentMoveTime;
            // A lower time is better. With a stored 42.5, a run of 40.1 updates the board, while
            // 45 leaves it as it is.
            if (rankInfo == null || (rankInfo != null && val < rankInfo.score))
            {
                LogManager.Log("玩家没上榜 || 成绩变好，更新排行榜 Value：" + val);
                m_LevelRankInfo.UpdateRankWithValue(vId, DataUserManager.Singleton().GetUserInfo().UserName, val, CompetitionType.BOUNTY_HUNTER);
            }
            else
            {
                LogManager.Log("成绩变坏，不更新排行榜 Value:" + val);
            }
        }
        // The rank is read again after the possible update. A difference from m_OldRank makes the
        // label slide later.
        m_NewRank = m_LevelRankInfo == null ? 1 : m_LevelRankInfo.GetRankWithID(vId);
        LogManager.Log("旧的排名:" + m_OldRank + " 新的排名:" + m_NewRank);
        if (m_Info != null)
        {
            m_CurrentLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(m_Info.m_GoldenResult.resultInfo.m_ID);
            InitGridItem();
        }
        TweenPosition_Extern comp = SlideIn(vInfo.m_DurationPerPhase);
        SoundManager.Singleton().m_SoundEffect.Play("UIResult_Bar_Insert",-1);
        // The row fades start only once the panel's slide delay plus duration has passed.
        StartCoroutine(WaitTimeVisibleGridItem(comp.delay + comp.duration, vInfo));
    }
    IEnumerator WaitTimeVisibleGridItem(float vTime, UIResultCarHostItemInfo vInfo)
    {
        yield return new WaitForSeconds(vTime);
        for (int i = 0; i < m_ItemCount; i++)
        {
            Transform tran = m_Grid.transform.GetChild(i);
            TweenAlpha_Extern tweenAlpha = tran.GetComponentInChildren<TweenAlpha_Extern>();

            // For example, with m_VisibleCount 6 and m_PhaseSpeed 0.4, rows 5 and up all wait 1.2
            // seconds and fade in 0.01 seconds. Earlier rows wait i * 0.2 seconds.
            if (i >= m_VisibleCount - 1)
            {
                tweenAlpha.delay = (m_VisibleCount * vInfo.m_PhaseSpeed) / 2;
                tweenAlpha.duration = 0.01f;
                if (i == m_VisibleCount - 1)
                {
                    // Only row m_VisibleCount - 1 carries the finish callback that starts the
                    // scroll.
                    EventDelegate.Set(tweenAlpha.onFinished, OnVisibleGridItemFinish);
                }
            }
            else
            {
                // With fewer rows than m_VisibleCount, that callback row never exists. So at the
                // last row the finish runs directly, before its fade. For example, 3 rows with
                // m_VisibleCount 6 trigger at i = 2.
                if (m_ItemCount < m_VisibleCount && i == m_ItemCount - 1)
                {
                    OnVisibleGridItemFinish();
                }
                tweenAlpha.delay = (i * vInfo.m_PhaseSpeed) / 2;
                tweenAlpha.duration = vInfo.m_DurationPerPhase / 2;
            }
            tweenAlpha.enabled = true;
            tweenAlpha.PlayForward();
        }
    }

    void OnVisibleGridItemFinish()
    {
        // The row index is rank minus one. The light-up waits 0.7 seconds when ScrollTo returns
        // true, and 0.2 seconds per rank otherwise, so rank 4 waits 0.8 seconds.
        if (ScrollTo((m_NewRank - 1), m_VisibleCount))
        {
            Invoke("LightUpMe", 0.7f);
        }
        else
        {
            Invoke("LightUpMe", 0.2f * m_NewRank);
        }
    }

    void LightUpMe()
    {
        // GameObjectByIndex can return null, and then the light-up is skipped but the rank label
        // still follows.
        GameObject obj = GameObjectByIndex(m_NewRank - 1);
        if (obj != null)
        {
			SoundManager.Singleton().m_SoundEffect.Play("UIResultRank",-1);
            UIResultRight1stItem comp = obj.GetComponent<UIResultRight1stItem>();
            comp.ShowLightUpAni();
            comp.ItemIsMe = true;
        }
        StartCoroutine(WaitForShowLank(m_LightUpMeTime));
    }

    IEnumerator WaitForShowLank(float vTime)
    {
        yield return new WaitForSeconds(vTime);
        m_LabelRoot.SetActive(true);
        GameObject obj = Instantiate(m_CreatRankAni) as GameObject;
        NGUITools.SetLayerWithAttach(obj, m_RankAniParent, new Vector3(-404f, 634f));
        m_LabelRank.m_PostfixStr = Localization.Get("名");
        // Only a changed rank slides the label. An unchanged rank is written directly, with 0
        // shown as 1.
        if (m_OldRank != m_NewRank)
        {
            m_LabelRank.OnFinishLabelSlide = OnHandleFinishLabelSlide;
            m_LabelRank.SlideTo(m_OldRank, m_NewRank, GlobalConst.SLIDE_SPEED);
        }
        else
        {
            m_LabelRank.text = (m_NewRank == 0 ? 1 : m_NewRank) + Localization.Get("名");
            // Called by hand so the continue collider appears in both branches.
            OnHandleFinishLabelSlide(m_LabelRank);
        }

    }
   
    void OnHandleFinishLabelSlide(UILabel vLabel)
    {
        m_ContinueBoxClider.SetActive(true);
    }

    void OnContinueClicked(GameObject vGo)
    {
        // Hiding the clicked collider stops a second click from starting another slide-out.
        vGo.SetActive(false);
        TweenPosition_Extern comp = SlideOut();
        SoundManager.Singleton().m_SoundEffect.Play("UIResult_Bar_Out", -1);
        EventDelegate.Set(comp.onFinished, OnSlideOutFinish);
    }
    void OnSlideOutFinish()
    {
        // UIResultCarHostRightMgr_2nd is registered for this event and slides in with m_Info.
        SendEvent((int)GameEvent.FightingEvent.EVENT_FIGHT_UIRESULT_RIGHT_SLIDE_OUTED, m_Info);
    }

    private void InitGridItem()
    {
        // Missing rank info or an empty list both give one row. That row is filled with the
        // player's own name and this run's move time.
        m_ItemCount = m_LevelRankInfo == null ? 1 : m_RankInfoList.Count;
        if (m_ItemCount == 0)
        {
            m_ItemCount = 1;
        }
        for (int i = 0; i < m_ItemCount + 1; i++)
        {
            GameObject obj = Instantiate(m_CellItem) as GameObject;
            GameObjectTool.AttachToFatherWithRestore(obj, m_Grid.gameObject);
            NGUITools.SetLayer(obj, m_Grid.gameObject.layer);
            obj.transform.localEulerAngles = m_EulerAnglesForGridRotate;
            // The extra pass creates and attaches one more cell before breaking, so the grid holds
            // m_ItemCount + 1 children. The last child keeps its default name and labels.
            if (i != m_ItemCount)
            {
                obj.name = i.ToString();
                UIResultRight1stItem comp = obj.GetComponent<UIResultRight1stItem>();
                comp.m_DescriptionLabel.text = (m_LevelRankInfo == null || (m_RankInfoList.Count == 0)) ? DataConfigPlayer.Singleton().GetPlayerName(DataUserManager.Singleton().GetUserInfo().ID) : DataConfigPlayer.Singleton().GetPlayerName(m_RankInfoList[i].name, m_RankInfoList[i].char_idx);
                float val = m_LevelRankInfo == null || (m_RankInfoList.Count == 0) ? m_Info.m_GoldenResult.carPlayerInfo.mCurrentMoveTime : m_RankInfoList[i].score;
                // Rounded to two decimals before the seconds key is appended, for example 42.567
                // becomes 42.57.
                comp.m_ValueLabel.text = string.Empty + System.Math.Round(val, 2)+Localization.Get("秒");
                comp.InitWith(m_LevelRankInfo == null || (m_RankInfoList.Count == 0) ? DataUserManager.Singleton().GetUserInfo().ID : m_RankInfoList[i].char_idx);
            }
            else
            {
                break;
            }
        }
        m_Grid.Reposition();
    }
}
