/*
 * Shows the daily race leaderboard for one car grade and launches the race. The four grade tabs
 * set raceInfo.carQuality to a value from 1 to 4, fetch that grade's rank info from the user
 * instance, keep one cached entry per grade in rankInfo and redraw the grid. Rows come from a
 * pool: old rows are hidden and parked under the scroll view, and they are reused before new
 * prefabs are instantiated. Server rank lists and clean events redraw the current grade while the
 * panel is enabled. The start button checks the activity window before it opens car selection with
 * raceInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using zenvodor.app.scene;
using zenvodor.app.activity;
using static zenvodor.protocol.ss2c;

public class UIDailyRewardRaceInterface : UIRaceBase
{

    public UnityEngine.Object itemPrefab;
    public GameObject tog_C;
    public GameObject tog_B;
    public GameObject tog_A;
    public GameObject tog_S;
    public GameObject rewardRuleButton;
    public GameObject startGameButton;
    public UIScrollView scrollView;
    public UIGrid uiGrid;

    private GameObject currentTog;
    private RaceInfo raceInfo;
    private LevelRankInfo tempRank;
    private DataConfigRank rankConfig;

    List<LevelRankInfo> rankInfo = new List<LevelRankInfo>();
    List<GameObject> rankObjPool = new List<GameObject>();

    void Start()
    {
        SetTitle("赛事");
        // The defaults are the everyday competition and grade 1, which match tab C, selected just
        // below.
        raceInfo = new RaceInfo();
        raceInfo.competitionType = CompetitionType.CT_EVERYDAY;
        raceInfo.carQuality = 1;

        UIEventListener.Get(tog_C).onClick = SwitchRaceGrade;
        UIEventListener.Get(tog_B).onClick = SwitchRaceGrade;
        UIEventListener.Get(tog_A).onClick = SwitchRaceGrade;
        UIEventListener.Get(tog_S).onClick = SwitchRaceGrade;
        UIEventListener.Get(rewardRuleButton).onClick = RaceRewardButtonOnClick;
        UIEventListener.Get(startGameButton).onClick = RaceButtonOnClick;

        // currentTog is still null here, so the same-tab guard in SwitchRaceGrade does not skip
        // this first draw.
        SwitchRaceGrade(tog_C);
    }

    void Update()
    {

    }

    void OnEnable()
    {
        // The handlers listen only while the panel is enabled, so a disabled panel never redraws.
        // OnDisable removes the same pairs.
        RegistListen(GameEvent.WebEvent.kMSGIDX_REP_FRIEND_BIG_AWARD_DATA, OnHandleRankListInstance);
        RegistListen(GameEvent.DataEvent.EVENT_DATA_CLEAN_BIG_AWARD_RANKING, OnHandleListenInitLevelFinish);
    }

    void OnDisable()
    {
        UnRegistListen(GameEvent.WebEvent.kMSGIDX_REP_FRIEND_BIG_AWARD_DATA, OnHandleRankListInstance);
        UnRegistListen(GameEvent.DataEvent.EVENT_DATA_CLEAN_BIG_AWARD_RANKING, OnHandleListenInitLevelFinish);
    }

    /// <summary>
    /// 每日大奖赛排行榜刷新
    /// </summary>
    object OnHandleListenInitLevelFinish(object pSender)
    {
        LogManager.Log("刷新大奖赛排行榜！");
        // Unlike the server handler, this handler still calls ShowRankItem with null when no rank
        // exists, and that empties the grid.
        tempRank = m_UserInstance.GetRankInfo((uint)raceInfo.carQuality, CompetitionType.CT_EVERYDAY, false);
        if (tempRank != null && !HadRank(raceInfo.carQuality))
        {
            rankInfo.Add(tempRank);
        }
        ShowRankItem(tempRank != null ? tempRank.m_RankDataList : null);

        return null;
    }


    object OnHandleRankListInstance(object pSender)
    {
        RepFriendBigAwardDataList dataInfo = pSender as RepFriendBigAwardDataList;
        // Only a finished everyday batch redraws. When no rank info exists for the current grade,
        // the grid keeps its rows.
        if (dataInfo.competition_type == CompetitionType.CT_EVERYDAY && dataInfo.is_finish == 1)
        {
            tempRank = m_UserInstance.GetRankInfo((uint)raceInfo.carQuality, CompetitionType.CT_EVERYDAY, false);
            if (tempRank != null)
            {
                if (!HadRank(raceInfo.carQuality))
                {
                    rankInfo.Add(tempRank);
                }
                ShowRankItem(tempRank.m_RankDataList);
            }
        }
        return null;
    }

    void SwitchRaceGrade(GameObject arg)
    {
        // Tabs are matched by GameObject name, so the four tabs need distinct names. Clicking the
        // active tab again does nothing.
        if((null != currentTog) && (currentTog.name == arg.name))
        {
            return;
        }
        if (arg.name == tog_C.name)
        {
            raceInfo.carQuality = 1;
        }
        else if (arg.name == tog_B.name)
        {
            raceInfo.carQuality = 2;
        }
        else if (arg.name == tog_A.name)
        {
            raceInfo.carQuality = 3;
        }
        else if(arg.name == tog_S.name)
        {
            raceInfo.carQuality = 4;
        }
        currentTog = arg;
        tempRank = m_UserInstance.GetRankInfo((uint)raceInfo.carQuality, CompetitionType.CT_EVERYDAY);
        // rankInfo holds at most one entry per grade. A repeated fetch is shown but not cached
        // again.
        if (tempRank != null && !HadRank(raceInfo.carQuality))
        {
            rankInfo.Add(tempRank);
        }
        ShowRankItem(tempRank != null?tempRank.m_RankDataList:null);
    }

    /// <summary>
    /// This method compares LevelRankInfo.ID with the car grade, so cached entries are keyed by
    /// grade.
    /// </summary>
    private bool HadRank(int raceDegree)
    {
        for (int i = 0; i < rankInfo.Count; i++)
        {
            if (rankInfo[i].ID == raceDegree)
            {
                return true;
            }
        }

        return false;
    }

    private LevelRankInfo GetRank(int raceDegree)
    {
        for (int i = 0; i < rankInfo.Count; i++)
        {
            if (rankInfo[i].ID == raceDegree)
            {
                return rankInfo[i];
            }
        }

        return null;
    }
    void ReturnButtonOnClick(object arg)
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIDailyRewardRacingInterface");
    }

    void OnClickReturn()
    {
        ReturnButtonOnClick(null);
    }

    private void ShowRankItem(List<RankItemInfo> ranks)
    {
        // The loop walks backward because each DestroyRankItem moves a child out of the grid,
        // which shifts the indices of those left.
        for (int i = uiGrid.transform.childCount - 1; i >= 0; i--)
        {
            if (uiGrid.transform.GetChild(i) == null)
            {
                LogManager.LogError("uiGrid.transform.GetChild(" + i + ") is null!");
            }
            DestroyRankItem(uiGrid.transform.GetChild(i).gameObject);
        }
        if (null == ranks)
        {
            return;
        }

        int personalIndex = 0;
        for (int i = 0; i < ranks.Count; i++)
        {
            // A null entry is skipped but still uses up its index, so row names and positions
            // follow the list index, not the number of rows shown.
            if (ranks[i] == null)
            {
                continue;
            }

            GameObject rank = GetRankItem();
            rank.name = i.ToString();
            if (rank.GetComponent<UIDailyRewardRankItemInfo>() == null)
            {
            	LogManager.LogError("rank.GetComponent<UIDailyRewardRankItemInfo> is null!");
            }
            rank.GetComponent<UIDailyRewardRankItemInfo>().ShowRankInfo(ranks[i], i);

            // If the user's id appears more than once, the last match wins. With no match the
            // index stays 0.
            if (ranks[i].char_idx == DataUserManager.Singleton().GetUserInfo().ID)
            {
                personalIndex = i;
            }
        }

        uiGrid.Reposition();

        // Once the list passes six rows, the scroll target is five rows above the user's row.
        // Example: 20 ranks with the user at index 12 pass 7. Six or fewer ranks, or a user in the
        // first six rows, pass 0.
        if (ranks.Count > 6 && personalIndex > 5)
        {
            personalIndex -= 5;
        }
        else
        {
            personalIndex = 0;
        }

        scrollView.ScrollTo(personalIndex, false);
    }

    private void RegistNewButtonEvent(GameObject arg)
    {
        UIEventListener.Get(arg).onClick = RaceButtonOnClick;
    }

    private void RaceButtonOnClick(GameObject arg)
    {
        //检查每日大奖赛是否开启
        if (!IsRewardRaceOpen()) 
		{
			ActivityInfo info = DataUserManager.Singleton().GetUserActivity().GetActivityInfo(ActivityType.AT_RANK_EVERYDAY);
			string content = Localization.Get("RACE_BIGREWARD_RACECLOSE", true);
			// The close message's {0} placeholder is always filled with "0".
			content = content.Replace("{0}", "0");
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), content,
            new string[] { Localization.Get("UITIP_SUBMIT", true) }, null, null, null, true, true));
            return;
        }

        // The selection panel starts with no chosen cars, whatever was picked on an earlier visit.
        raceInfo.selectedCarIDs.Clear();
        ShowUIInfo info2 = new ShowUIInfo();
        info2.pSender = raceInfo;
        info2.UIName = "UIDailyRewardCarSelection";
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info2);
    }

    #region 奖金排行
    /// <summary>
    /// 检查当前是否在大奖赛开放时间之内
    /// </summary>
    private bool IsRewardRaceOpen()
    {
        return DataUserManager.Singleton().GetUserActivity().IsRaceOpen(ActivityType.AT_RANK_EVERYDAY);
    }

    private void RaceRewardButtonOnClick(GameObject arg)
    {
        if (rankConfig == null)
        {
            // The rank config singleton is fetched on the first click and cached for later clicks.
            rankConfig = DataConfigRank.Singleton();
        }
        ShowUIInfo showInfo = new ShowUIInfo();
        showInfo.pSender = rankConfig.GetTargetRanks(CompetitionType.CT_EVERYDAY, (uint)raceInfo.carQuality);
        showInfo.UIName = "UIRewardRuleInterface";
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showInfo);
    }


    #endregion

    #region 对象缓冲池
    private GameObject GetRankItem()
    {
        // The first inactive pooled row is reused. Hidden rows sit under the scroll view, so this
        // row is moved back under the grid.
        foreach (GameObject item in rankObjPool)
        {
            if (!item.activeSelf)
            {
                item.SetActive(true);
                item.transform.parent = uiGrid.transform;
                return item;
            }
        }

        GameObject temp = CreateNewItem();
        // The pool tracks at most 55 rows. Rows created beyond that are still shown but are never
        // reused.
        if (rankObjPool.Count < 55)
        {
            rankObjPool.Add(temp);
        }
        return temp;
    }

    private void DestroyRankItem(GameObject item)
    {
        item.SetActive(false);
        // Rows are hidden and parked under the scroll view rather than destroyed, which takes them
        // out of the grid before Reposition runs.
        item.transform.parent = scrollView.transform;
    }

    private GameObject CreateNewItem()
    {
        if (itemPrefab == null)
        {
            UnityEngine.Debug.LogError("Waring:NO Item Prefab!");
            return null;
        }
        GameObject newItem = UnityEngine.GameObject.Instantiate(itemPrefab) as GameObject;
        newItem.transform.parent = uiGrid.transform;
        // The row takes the grid's layer, a zero local position and unit scale, so Reposition
        // places it rather than the prefab's own transform.
        NGUITools.SetLayer(newItem, uiGrid.gameObject.layer);
        newItem.transform.localPosition = UnityEngine.Vector3.zero;
        newItem.transform.localScale = UnityEngine.Vector3.one;
        return newItem;
    }
    #endregion
}
