/*
 * Fleet ranking panel for the car-team result. OnHandleUIResultCarTeamRightMgr stores the phase
 * info, reads the fleet's old rank and turns the race time into points. It writes those points to
 * the shared ranking when the fleet has no entry yet or the points beat the entry's score. It then
 * reads the new rank, fills one row per ranked fleet and slides the panel in. The ranking list
 * comes from CarTeamDataManager, and sliding out raises the right-slide-out event with the same
 * info.
 */
using UnityEngine;
using System.Collections.Generic;
using zenvodor.app.scene;


/// <summary>
/// 第1个面板
/// </summary>
public class UIResultCarTeamRightMgr : UIResultRight1stMgrBase
{
    public UIResultCarTeamItemInfo m_Info;
    public LevelDataInfo m_CurrentLevelInfo;
    private FleetRankInfo m_FleetRankInfo;

    private uint m_Integral;

    /// <summary>
    /// False for both a null and an empty list. The handler only logs this case and carries on.
    /// </summary>
    private bool isHaveRankData
    {
        get
        {
            return m_RankInfoList != null && m_RankInfoList.Count > 0;
        }
    }

    private List<FleetRankInfo> m_RankInfoList
    {
        get
        {
            return CarTeamDataManager.Instance.m_RankDataList;
        }
    }
    
    private void OnHandleUIResultCarTeamRightMgr(UIResultCarTeamItemInfo vInfo)
    {
        m_Info = vInfo;
        
        uint vId = FleetMyData.Instance().fleet_id;


        if (!isHaveRankData)
        {
            Debug.LogError("排行榜没有数据");
        }

        //老的名次
        m_FleetRankInfo = CarTeamDataManager.Instance.GetCarTeamRankInfo(vId);
        m_OldRank = CarTeamDataManager.Instance.GetCarTeamRankIndex(vId);

        

        float moveTime = m_Info.m_GoldenResult.carPlayerInfo.mCurrentMoveTime;
        m_Integral = UIResultCarTeam.IntegralByMoveTime(moveTime);

        //如果积分更加好，就会更新排行榜列表数据
        if (m_FleetRankInfo == null || (m_FleetRankInfo != null && m_Integral > m_FleetRankInfo.score))
        {
            CarTeamDataManager.Instance.UpdateCarRankIndx(vId, m_Integral);
            LogManager.Log("新积分:" + m_Integral + " 旧积分:" + (m_FleetRankInfo == null ? 0 : m_FleetRankInfo.score) + " 所以更新排行榜");
        }

        //新的名次
        m_NewRank = CarTeamDataManager.Instance.GetCarTeamRankIndex(vId);

        LogManager.Log("旧的排名:" + m_OldRank + " 新的排名:" + m_NewRank);
        

        if (m_Info != null)
        {
            m_CurrentLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(m_Info.m_GoldenResult.resultInfo.m_ID);
            InitGridItem();
        }


        PanelSlideInAndVisibleGridItem_Rank_ContinueLabel(m_Info.m_PhaseSpeed, m_Info.m_DurationPerPhase);
    }

    protected override void OnSlideOutFinish()
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_UIRESULT_RIGHT_SLIDE_OUTED, m_Info);
    }

    private void InitGridItem()
    {
        // The list is read after the update, so the rows show the updated order. With an empty
        // list, only the extra unnamed object is created.
        m_ItemCount = m_RankInfoList.Count;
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

            //车队名字
            string vName = m_RankInfoList[i].fleet_name;
            vItem.m_DescriptionLabel.text = vName;
            // The player's own fleet row shows the team total from FleetMyData, as set by the left
            // panel, instead of its ranked score.
            uint vValue = m_RankInfoList[i].char_idx == FleetMyData.Instance().fleet_id ? FleetMyData.Instance().integer : (uint)m_RankInfoList[i].score;
            LogManager.Log(string.Empty + i + " " + vName + " " + vValue);
            vItem.m_ValueLabel.text = vValue.ToString() + Localization.Get("分");
        }

        m_Grid.Reposition();
    }
}
