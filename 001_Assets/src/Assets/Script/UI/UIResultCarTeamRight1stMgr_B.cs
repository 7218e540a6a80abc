/*
 * Shows the level ranking after the previous right panel has slid out. While enabled, it listens
 * for that slide-out event. The handler records the player's old rank, writes the score from the
 * race time into the level ranking and reads the new rank. It then builds one row per ranking
 * entry plus one extra object and slides the panel in. OnHandlePhaseRightShow only stores the
 * phase info, so it must run before the event arrives. Finishing the label slide asks a parent to
 * show the continue button, and sliding out raises the general right-slide-out event.
 */
using UnityEngine;
using System.Collections.Generic;
using zenvodor.app.scene;

public class UIResultCarTeamRight1stMgr_B : UIResultRight1stMgrBase
{
    public UIResultCarTeamItemInfo m_Info;
    public LevelDataInfo m_CurrentLevelInfo;

    /// <summary>
    /// This property and m_RankInfoList both go through m_Info, so neither can be read before
    /// OnHandlePhaseRightShow stores it.
    /// </summary>
    private LevelRankInfo m_LevelRankInfo
    {
        get
        {
            return m_Info.m_GoldenResult.resultInfo.rankInfo;
        }
    }

    private List<RankItemInfo> m_RankInfoList
    {
        get
        {
            return m_LevelRankInfo.m_RankDataList;
        }
    }

    private void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_UIRESULT_RELAY0ST_RIGHT_SLIDE_OUTED, OnHandleLastSlidOuted);
    }

    private void OnDisable()
    {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_UIRESULT_RELAY0ST_RIGHT_SLIDE_OUTED, OnHandleLastSlidOuted);
    }

    private object OnHandleLastSlidOuted(object vArg)
    {
        //如果是自己
        uint vPlayerId = DataUserManager.Singleton().GetUserInfo().ID;

        if (m_LevelRankInfo == null)
        {
            //排行榜尚未建立时会产生这个错误。
            Debug.LogError("m_LevelRankInfo == null");
        }
        // With no ranking, both the old and the new rank are set to 0.
        m_OldRank = m_LevelRankInfo == null ? 0 : m_LevelRankInfo.GetRankWithID(vPlayerId);

        //更新排行榜
        if (m_LevelRankInfo != null)
        {
            RankItemInfo selfRankData = m_LevelRankInfo.RankItemInfoByPlayerID(vPlayerId);
            //载具算的得分
            uint vNewScore = UIResultCarTeam.IntegralByMoveTime(m_Info.m_GoldenResult.carPlayerInfo.mCurrentMoveTime);
            // The score is passed on every call. Whether it replaces an older score is decided
            // inside UpdateRankWithValue.
            m_LevelRankInfo.UpdateRankWithValue(vPlayerId, FleetMyData.Instance().name, vNewScore, CompetitionType.ECT_CAR, 0);
        }


        m_NewRank = m_LevelRankInfo == null ? 0 : m_LevelRankInfo.GetRankWithID(vPlayerId);

        LogManager.Log("旧的排名:" + m_OldRank + " 新的排名:" + m_NewRank);

        if (m_Info != null)
        {
            m_CurrentLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(m_Info.m_GoldenResult.resultInfo.m_ID);
            InitGridItem();
        }
        PanelSlideInAndVisibleGridItem_Rank_ContinueLabel(m_Info.m_PhaseSpeed, m_Info.m_DurationPerPhase);
        return null;
    }


    private void OnHandlePhaseRightShow(UIResultCarTeamItemInfo vInfo)
    {
        m_Info = vInfo;
        
    }

    protected override void OnSlideOutFinish()
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_UIRESULT_RIGHT_SLIDE_OUTED, m_Info);
    }


    private void InitGridItem()
    {
        // At least one row is built: with no ranking or an empty list, a single row shows the
        // player.
        m_ItemCount = m_LevelRankInfo == null ? 1 : m_RankInfoList.Count;
        if (m_ItemCount == 0)
        {
            m_ItemCount = 1;
        }

        // The loop runs once more than m_ItemCount. The last object is created, attached, layered
        // and rotated, but it is left unnamed and unfilled.
        for (int i = 0; i < m_ItemCount + 1; i++)
        {
            GameObject vObj = Instantiate(m_CellItem) as GameObject;
            GameObjectTool.AttachToFatherWithRestore(vObj, m_Grid.gameObject);
            NGUITools.SetLayer(vObj, m_Grid.gameObject.layer);
            vObj.transform.localEulerAngles = m_EulerAnglesForGridRotate;

            if (i == m_ItemCount)
                break;

            vObj.name = i.ToString();

            UIResultRight1stItem vItem = vObj.GetComponent<UIResultRight1stItem>();

            string vName = m_LevelRankInfo == null || m_RankInfoList.Count == 0 ? DataConfigPlayer.Singleton().GetPlayerName(DataUserManager.Singleton().GetUserInfo().ID)
                                                                                : DataConfigPlayer.Singleton().GetPlayerName(m_RankInfoList[i].name, m_RankInfoList[i].char_idx);
            vItem.m_DescriptionLabel.text = string.IsNullOrEmpty(vName) ? "神秘玩家" : vName;
            // In the fallback case the value is the race move time cast to uint. Otherwise it is
            // the entry's stored score.
            uint vValue = (uint)(m_LevelRankInfo == null || m_RankInfoList.Count == 0 ? m_Info.m_GoldenResult.carPlayerInfo.mCurrentMoveTime : m_RankInfoList[i].score);
            vItem.m_ValueLabel.text = vValue.ToString() + Localization.Get("分");

            //对第三个节点赋值
            vItem.InitWith(m_LevelRankInfo == null || m_RankInfoList.Count == 0 ? DataUserManager.Singleton().GetUserInfo().ID : m_RankInfoList[i].char_idx);
            
        }

        


        m_Grid.Reposition();
    }

    protected override void OnHandleFinishLabelSlide(UILabel vLabel)
    {
        base.OnHandleFinishLabelSlide(vLabel);
        //显示右边第三块继续按钮
        SendMessageUpwards("OnHandlePhaseButtonShow", SendMessageOptions.DontRequireReceiver);
    }
}
