/*
 * Fills and shows the final results panel once the base class passes in the item info. It looks up
 * the car rank table and finds the reward bracket for the fleet's rank. It then writes the rank,
 * the remaining draw time and a reward suffix into the first three rows before sliding the panel
 * in. The reward value and suffix are stored in base-class fields for the row at m_ScrollIndex.
 */
using UnityEngine;
using zenvodor.app.scene;
using zenvodor.app.unit;

/// <summary>
/// 第3阶段面板
/// </summary>
public class UIResultCarTeamRightMgr_2nd : UIResultRight2ndMgrBase
{
    private UIResultCarTeamItemInfo m_Info;

    protected override object OnHandleUIResultRightSlideOuted(object arg)
    {
        m_Info = arg as UIResultCarTeamItemInfo;

        // The rows are filled before the slide-in starts, so they appear with their values already
        // set.
        InitGridItem();

        PanelSlideInAndVisibleItem_Button(m_Info.m_PhaseSpeed, m_Info.m_DurationPerPhase);
        return null;
    }

    private void InitGridItem()
    {
        //次数兑换奖品排名规则
        RankDataInfo vRankData = DataConfigRank.Singleton().GetTargetRank(CompetitionType.ECT_CAR, 1);

        int vRank = CarTeamDataManager.Instance.GetCarTeamRankIndex(FleetMyData.Instance().fleet_id);
        // vIndex is the reward bracket that contains the fleet's rank, and it indexes both
        // RewardType and RewardValue.
        int vIndex = vRankData.IndexByRankValue(vRank);

        UnitModType vPostfixType = (UnitModType)vRankData.RewardType[vIndex];        
        string vpostfixString = UnitModTypeHelper.PostfixByUnitModType(vPostfixType);

        ItemCompList[0].m_DescriptionLabel.text = Localization.Get("第", false) + vRank + Localization.Get("名", false);

        ItemCompList[1].SetDescriptionWithTime(CarTeamDataManager.Instance.GetDrawRewardRemainTime);
        // Row 2 is the value row and starts at "0" followed by the reward suffix.
        m_ScrollIndex = 2;
        ItemCompList[m_ScrollIndex].m_ValueLabel.text = "0" + vpostfixString;

        // Falls back to a reward of 0 when vIndex lies past the end of RewardValue.
        m_RewardValue = vIndex < vRankData.RewardValue.Length ? vRankData.RewardValue[vIndex] : 0;
        m_RewardType = vpostfixString;
    }
}
