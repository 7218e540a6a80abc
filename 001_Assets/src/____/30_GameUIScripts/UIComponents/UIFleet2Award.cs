/*
 * Shows the car-team reward screen: the fleet's name and rank, the reward-time text, and a list of
 * rank brackets with their rewards, highlighting the bracket the fleet's rank falls in. Start
 * builds everything once. Update refreshes the reward-time fields every frame. OnDisable hides the
 * rows and sets a flag so the next OnEnable rebuilds them. Rows are pooled in m_itemDic by bracket
 * index and reused on each rebuild.
 */
using UnityEngine;
using static zenvodor.protocol.ss2c;
using System.Collections.Generic;
using zenvodor.app.scene;

//车队领奖界面
public class UIFleet2Award : UIBase 
{
    public UILabel m_txtName;
    public UILabel m_txtDrawAward;
    public UILabel m_txtDrawAwardTime;
    public UILabel m_txtRank;
    public UILabel m_txtPoint;

    public UIGrid m_grid;

    public UIFleet2AwardItem ItemPrefab;

    FleetMyData m_fleetData;

    Dictionary<int, UIFleet2AwardItem> m_itemDic = new Dictionary<int, UIFleet2AwardItem>();
    bool m_inDrawAwardTime=false;
    bool m_isDis = false;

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
        // Skipped on the first enable, because OnEnable runs before Start, which builds the
        // screen; Start does not run again after a later re-enable.
        if (m_isDis)
        {
            ShowItemList();
            ShowFleetInfo();
        }

        RegistEvent(GameEvent.EventFleet.EVENT_FLEET_FREE, OnFreeFleet);
    }

    void OnDisable()
    {
        HideList();

        m_isDis = true;
        UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_FREE, OnFreeFleet);
    }

    void ShowFleetInfo()
    {
        bool isSame = FleetDataManager.Instance.isSamePeriod;

        m_txtName.text = m_fleetData.name;
        // A rank of 0, or data from another period, shows the unranked text instead.
        m_txtRank.text = isSame && m_fleetData.rank != 0 ? m_fleetData.rank.ToString() : "未上榜";
    }

    void ShowTime()
    {
        m_inDrawAwardTime = DataConfigGame.Singleton().IsTeamRaceRewardTime;
        m_txtDrawAwardTime.text = DataConfigGame.CarTeam_gameRewardTimeTxt;
        m_txtDrawAward.text =  "领奖时间";
    }


    void ShowItemList()
    {
        UIFleet2AwardItem itemGrid;

        RankDataInfo rankInfo = DataConfigRank.Singleton().GetTargetRank(CompetitionType.CARTEAM, 1u);

        uint min = 0;
        uint max = 0;
        uint maxValue = 0;
        bool canDraw = false;
        uint bonus = 0;

        // RankUInt[i] is each bracket's upper bound and the previous bound plus one is its lower
        // bound. For example, bounds {1,3,10,0} give 1, 2-3, 4-10 and "below 10", where 0 means
        // open-ended.
        for (int i = 0; i < rankInfo.RankUInt.Length; i++)
        {
            max = min + 1;                  //最大值
            maxValue = rankInfo.RankUInt[i];
            // Rank 5 with the bounds above matches only i=2 (max=4, maxValue=10), so bonus becomes
            // RewardValue[2]. Rank 0 never matches, since max is at least 1.
            canDraw = FleetMyData.Instance().rank >= max && (maxValue == 0 || FleetMyData.Instance().rank <= maxValue);

            if (canDraw)
            {
                bonus = rankInfo.RewardValue[i];
            }
            if (!m_itemDic.TryGetValue(i, out itemGrid))
            {
                itemGrid = CreateItem(); 
            }
            itemGrid.gameObject.SetActive(true);
            itemGrid.name = "member" + i;

            itemGrid.m_txtRank.text = maxValue==0?AwardTool.ChangeValue(min, 0)+"以下" : (max == maxValue ? AwardTool.ChangeValue(max, 0) : AwardTool.ChangeValue(max, 0) + "-" + AwardTool.ChangeValue(maxValue,0));
            itemGrid.m_txtBonus.text = AwardTool.ChangeValue(rankInfo.RewardValue[i],0);

            itemGrid.m_select.gameObject.SetActive(canDraw);

            // The next bracket starts after this upper bound.
            min = maxValue;
            m_itemDic[i] = itemGrid;
        }

        // Stays 0 when no bracket matched.
        m_txtPoint.text = AwardTool.ChangeValue(bonus, 0);
        m_grid.Reposition();
    }

    void HideList()
    {
        foreach (var go in m_itemDic.Values)
        {
            go.gameObject.SetActive(false);
        }
    }

    UIFleet2AwardItem CreateItem()
    {
        // The grid's layer is copied so the new row renders with the grid.
        UIFleet2AwardItem go = (UIFleet2AwardItem)Instantiate(ItemPrefab);
        NGUITools.SetLayer(go.gameObject, m_grid.gameObject.layer);
        GameObjectTool.AttachToFatherWithRestore(go.gameObject, m_grid.gameObject);
        return go;
    }
    //按钮操作
    public void OnClickComeback()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIFleetAward");
    }
    public void OnClickDrawAward()
    {
        LogManager.Log("点击按钮-领取奖励");
        FleetDataManager.Instance.ReqDrawAward();
    }

    /// <summary>
    /// Closes this panel, looked up by its own object name.
    /// </summary>
    object OnFreeFleet(object pSender)
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);
        return null;
    }
}
