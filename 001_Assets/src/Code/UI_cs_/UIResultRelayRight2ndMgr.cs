/*
 * Fills the relay result detail panel. When the slide-out handler gets the relay item info, it
 * looks up the player's rank in the relay rank table and picks that rank's reward type and value.
 * It writes the rank and rest time into the grid items, then starts the slide-in. The reward and
 * scroll fields it sets are inherited.
 */
using UnityEngine;

using zenvodor.app.scene;

/// <summary>
/// 接力赛的详情界面
/// </summary>
public class UIResultRelayRight2ndMgr : UIResultRight2ndMgrBase
{
    UIResultRelayItemInfo m_Info;

    protected override object OnHandleUIResultRightSlideOuted(object arg)
    {
        m_Info = arg as UIResultRelayItemInfo;

        // InitGridItem reads m_Info, so it must run before the slide-in call.
        InitGridItem();

        PanelSlideInAndVisibleItem_Button(m_Info.m_PhaseSpeed, m_Info.m_DurationPerPhase);

        return null;
    }

    void InitGridItem()
    {
        //拿到当前规则类型的排名表数据
        RankDataInfo rankDataInfo = DataConfigRank.Singleton().GetTargetRank(CompetitionType.Relay, 1);

        int myRank;

        //如果没有符合该规则的榜单排名
        if (m_Info.m_RelayResult.resultInfo.rankInfo == null ||
            m_Info.m_RelayResult.resultInfo.rankInfo.m_RankDataList.Count == 0)
        {
            myRank = 1;
            LogManager.Log("排行榜没有数据");
        }
        else
        {
            myRank = m_Info.m_RelayResult.resultInfo.rankInfo.GetRankWithID(DataUserManager.Singleton().GetUserInfo().ID);

            // GetRankWithID gives -1 when the player is not in the list. Rank 1 is used then, as
            // in the empty-list case, so IndexByRankValue always gets a rank.
            if (myRank == -1)
            {
                LogManager.Log("排行榜没有找到玩家排名 :" + DataUserManager.Singleton().GetUserInfo().ID);
                myRank = 1;
            }
        }

        // One index serves both RewardType and RewardValue, so the type and value come from the
        // same row.
        int index = rankDataInfo.IndexByRankValue(myRank);

        //奖励类型
        m_RewardType = zenvodor.app.unit.UnitModTypeHelper.PostfixByUnitModType((zenvodor.app.unit.UnitModType)rankDataInfo.RewardType[index]);

        ItemCompList[0].m_DescriptionLabel.text = Localization.Get("第", false) + myRank + Localization.Get("名", false);

        //接力时间不用插值滚动。
        ItemCompList[1].SetDescriptionWithTime(DataUserManager.Singleton().GetUserInstance().relayRestTime);

        ItemCompList[2].m_ValueLabel.text = "0";

        //奖励值
        m_RewardValue = rankDataInfo.RewardValue[index];

        m_ScrollIndex = 2;
    }

}
