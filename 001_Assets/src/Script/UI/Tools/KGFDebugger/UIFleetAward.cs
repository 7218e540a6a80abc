/*
 * Shows the player's team name, rank and a reward table for the FAMOUS_CAR_TEAM rank list. Start
 * reads FleetMyData and builds the table; OnDisable hides the rows, and a later OnEnable rebuilds
 * them. Row objects are cached by tier index in m_itemDic and reused, so only new tiers
 * instantiate the prefab. Update refreshes the reward-time text every frame. The buttons close the
 * panel through EVENT_UI_HIDE_UI or ask CarTeamDataManager to claim the reward.
 */
using System.Collections.Generic;
using zenvodor.app.rank;
using zenvodor.app.scene;
using UnityEngine;

public class UIFleetAward : UIBase
{

    public UILabel m_txtName;

    public UILabel m_txtDrawAward;

    public UILabel m_txtDrawAwardTime;

    public UILabel m_txtRank;

    public UILabel m_txtPoint;

    public UIGrid m_grid;

    public UIFleetAwardItem ItemPrefab;//预制体

    FleetMyData m_fleetData;

    bool m_inDrawAwardTime;

    /// <summary>
    /// Set by the first OnDisable, so OnEnable rebuilds only on re-enable; the first enable is
    /// covered by Start, which runs after OnEnable and sets m_fleetData.
    /// </summary>
    bool m_isDis;

    /// <summary>
    /// Keyed by tier index; rows survive disable and are re-activated instead of recreated.
    /// </summary>
    Dictionary<int, UIFleetAwardItem> m_itemDic = new Dictionary<int, UIFleetAwardItem>();

    void Awake()
    {
        
    }

    void Start()
    {
        m_txtPoint.text = "0";
        m_fleetData = FleetMyData.Instance();
        ShowFleetInfo();
        ShowItemList();
    }

    void Update()
    {
        ShowTime();
    }

    void OnEnable()
    {
        if (m_isDis)
        {
            ShowItemList();
            ShowFleetInfo();
        }
    }

    void OnDisable()
    {
        HideList();
        m_isDis = true;
    }

    void ShowFleetInfo()
    {
        bool sameDay = CarTeamDataManager.Instance.isSamePeriod;
        m_txtName.text = m_fleetData.name;
        // The rank shows only when the data is for the current period and the rank is nonzero;
        // otherwise the "not ranked" text is shown.
        m_txtRank.text =sameDay && m_fleetData.rank != 0? m_fleetData.rank.ToString():"未上榜";
    }

    void ShowTime()
    {
        m_inDrawAwardTime = DataConfigGame.Singleton().IsTeamRaceRewardTime;
        m_txtDrawAwardTime.text = DataConfigGame.CarTeam_gameRewardTimeTxt;
        m_txtDrawAward.text = "领奖时间";
    }

    void ShowItemList()
    {
        UIFleetAwardItem item;
        RankDataInfo info = DataConfigRank.Singleton().GetTargetRank(CompetitionType.FAMOUS_CAR_TEAM, 1);

        uint minRank = 0;
        uint rankStart = 0;
        uint rankEnd = 0;
        bool isInRank = false;
        uint point = 0;
        // Each RankUInt entry is the upper bound of a tier, and the lower bound is one past the
        // previous bound; e.g. {1,3,10,0} gives tiers 1, 2-3, 4-10, and the 0 entry renders "below
        // 10". With rank 5 only tier 4-10 matches, so point becomes RewardValue[2].
        for (int i = 0; i < info.RankUInt.Length; i++)
        {
            rankStart = minRank + 1;
            rankEnd = info.RankUInt[i];
            // A rank of 0 never matches, because every tier starts at 1 or higher, so point stays
            // 0.
            isInRank = FleetMyData.Instance().rank >= rankStart && FleetMyData.Instance().rank <= rankEnd;
            if (isInRank)
            {
                point = info.RewardValue[i];
            }
            if (!m_itemDic.TryGetValue(i, out item))
            {
                item = CreateItem();
            }
            item.gameObject.SetActive(true);
            item.name = "member" + i;
            item.m_txtRank.text = rankEnd == 0 ? AwardTool.ChangeValue(minRank, 0) + "以下":(rankStart == rankEnd? AwardTool.ChangeValue(rankStart, 0):AwardTool.ChangeValue(rankStart, 0)+"-"+AwardTool.ChangeValue(rankEnd, 0));
            item.m_txtBonus.text = AwardTool.ChangeValue(info.RewardValue[i], 0);
            item.m_select.gameObject.SetActive(isInRank);
            // Carry this bound forward as the next tier's start and as the number used by a
            // trailing 0 tier.
            minRank = rankEnd;
            m_itemDic[i] = item;
        }
        m_txtPoint.text = AwardTool.ChangeValue(point, 0);
        // Reposition after the rows are activated so the grid lays out only the visible ones.
        m_grid.Reposition();
    }

    void HideList()
    {
        foreach (UIFleetAwardItem item in m_itemDic.Values)
        {
            item.gameObject.SetActive(false);
        }
    }

    UIFleetAwardItem CreateItem()
    {
        // New rows take the grid's layer and become children of the grid so the UIGrid arranges
        // them.
        UIFleetAwardItem fleetItem = Instantiate(ItemPrefab) as UIFleetAwardItem;
        NGUITools.SetLayer(fleetItem.gameObject, m_grid.gameObject.layer);
        fleetItem.gameObject.AttachToFatherWithRestore(m_grid.gameObject);
        return fleetItem;
    }

    public void OnClickComeback()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIFleetAward");
    }

    public void OnClickDrawAward()
    {
        LogManager.Log("点击按钮-领取奖励");
        CarTeamDataManager.Instance.ReqDrawAward(true);
    }

}
