/*
 * Displays the madman race leaderboard, with four toggles that each select one InstanceRuleType,
 * and starts a race for the selected rule. Switching toggles, the rank-list reply and an ongoing
 * madman activity update all fetch rank data from the user instance and rebuild the grid through
 * ShowRankItem. Rank rows are pooled: GetRankItem reuses inactive objects, and DestroyRankItem
 * parks rows under the scroll view. ShowUI chooses the starting toggle from a page number, which
 * Start then applies. The start button is disabled once a scene transfer is requested, and
 * re-enabled only in one relogin case.
 */
using UnityEngine;
using System.Collections.Generic;
using static zenvodor.protocol.ss2c;
using zenvodor.app.scene;
using zenvodor.app.activity;
public class UICrazyMenRankInterface : UIRaceStartBase
{

    public GameObject itemPrefab;
    public GameObject gridPrefab;

    /// <summary>
    /// 疯子跑酷赛道
    /// </summary>
    public GameObject tog_1;
    public GameObject tog_2;
    public GameObject tog_3;
    public GameObject tog_4;

    /// <summary>
    /// 描述
    /// </summary>
    public UILabel m_DescLabel;

    public UIGrid grid;
    public UIScrollView scrollView;
    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    public UIButton startGameButton;

    private Transform centerOnObj;
    private GameObject targetTog,currentTog;
    private int currentPage;
    private InstanceRuleType currentRuleType;
    private DataUserInstance m_UserInstance;
    private ClientCompetitionEle clientCompetitionEle;

    /// <summary>
    /// Shared by GetRankItem and DestroyRankItem; an entry counts as free only while its GameObject
    /// is inactive.
    /// </summary>
    List<GameObject> rankObjPool = new List<GameObject>();

    protected override void Awake()
    {
        base.Awake();
        InitButtonMessage(transform);
    }

    protected override void Start()
    {
        base.Start();

        //设置标题
        SetTitle("狂人榜");
        m_DescLabel.text = Localization.Get("RACE_MAD_REWARD");
        m_UserInstance = DataUserManager.Singleton().GetUserInstance();

        //选择赛道
        UIEventListener.Get(tog_1).onClick = SwitchRaceGrade;
        UIEventListener.Get(tog_2).onClick = SwitchRaceGrade;
        UIEventListener.Get(tog_3).onClick = SwitchRaceGrade;
        UIEventListener.Get(tog_4).onClick = SwitchRaceGrade;

        //通知默认赛道显示
        SwitchRaceGrade(targetTog);

        //开始游戏
        UIEventListener.Get(startGameButton.gameObject).onClick = OnClickStartGameButton;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Paired with the UnRegistListen calls in OnDisable, so replies only reach a visible
        // window.
        RegistListen(GameEvent.WebEvent.kMSGIDX_REP_MADMAN_RACE_LIST, OnHandleMadMenRankList);
        RegistListen(GameEvent.WebEvent.kMSGIDX_REP_NOTICE_ACTIVITY_UPDATE, OnHandleActivityStatusUpdate);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistListen(GameEvent.WebEvent.kMSGIDX_REP_MADMAN_RACE_LIST, OnHandleMadMenRankList);
        UnRegistListen(GameEvent.WebEvent.kMSGIDX_REP_NOTICE_ACTIVITY_UPDATE, OnHandleActivityStatusUpdate);

    }

    //回包处理
    System.Object OnHandleMadMenRankList(System.Object pSender)
    {
        // Reloads the rule type that is currently selected; a null result gives ShowRankItem a
        // null list, which just empties the grid.
        hl = m_UserInstance.GetRankInfo((uint)(int)currentRuleType, CompetitionType.CT_MADMAN, false);
        ShowRankItem(hl == null ? null : hl.m_RankDataList);

        return null;
    }

    //刷新排行榜
    System.Object OnHandleActivityStatusUpdate(System.Object pSender)
    {
        RepActivityStatusUpdate repAct = pSender as RepActivityStatusUpdate;
        // Only a madman race activity moving to the ongoing state refreshes the board; other
        // activity updates are ignored.
        if (repAct.activity_type == ActivityType.AT_MADMAN_RACE && repAct.status == ActivityEvent.AE_OnGoing)
        {
            hl = m_UserInstance.GetRankInfo((uint)(int)currentRuleType, CompetitionType.CT_MADMAN, false);
            ShowRankItem(hl == null ? null : hl.m_RankDataList);
            LogManager.Log("刷新排行榜！");
        }

        return null;
    }


    /// <summary>
    /// 切换赛道等级
    /// </summary>
    /// <param name="arg"></param>
    void SwitchRaceGrade(GameObject arg)
    {
        // Toggles are matched by name, so clicking the active toggle again does not refetch or
        // rebuild the list.
        if (currentTog != null && currentTog.name == arg.name)
        {
            return;
        }
        currentTog = arg;

        // Any toggle not named like tog_1 to tog_3 falls to the time rule, so the four toggles
        // need distinct names.
        if (currentTog.name == tog_1.name)
        {
            currentRuleType = InstanceRuleType.IRT_MADMAN_DISTANCE;
        }
        else if (currentTog.name == tog_2.name)
        {
            currentRuleType = InstanceRuleType.IRT_MADMAN_HIT;
        }
        else if (currentTog.name == tog_3.name)
        {
            currentRuleType = InstanceRuleType.IRT_MADMAN_SMASH;
        }
        else
        {
            currentRuleType = InstanceRuleType.IRT_MADMAN_TIME;
        }

        // Passes true as the last argument, while both reply handlers pass false.
        hl = m_UserInstance.GetRankInfo((uint)(int)currentRuleType, CompetitionType.CT_MADMAN,true);
        ShowRankItem(hl == null ? null : hl.m_RankDataList);
    }


    /// <summary>
    /// 创建排行榜条目
    /// </summary>
    void ShowRankItem(List<RankItemInfo> items)
    {
        //先回收所有观察列表下的物体
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            // Goes from the last child down because DestroyRankItem moves each row out of the
            // grid, which shifts the indices of the children after it.
            DestroyRankItem(grid.transform.GetChild(i).gameObject);
        }

        int curPlayerIndex = 0;
        for (int i = 0; items != null && i < items.Count; i++)
        {
            if (items[i] == null)
            {
                continue;
            }
            GameObject rankItemObj = GetRankItem();
            // Rows are named by character index, and null entries are skipped, yet the list index
            // i is still passed as the row's position.
            rankItemObj.name = items[i].char_idx.ToString();
            rankItemObj.GetComponent<UICrazyRankItem>().ShowRankInfo(items[i],i,currentRuleType);
            // If the local player is absent, curPlayerIndex stays 0 and the view scrolls to the
            // top.
            if (items[i].char_idx == DataUserManager.Singleton().GetUserInfo().ID)
            {
                curPlayerIndex = i;
            }
        }
        grid.Reposition();

        //滚动到玩家所在位置
        if (items != null && items.Count > 6 && curPlayerIndex > 5)
        {
            // Keeps the player about five rows down: with 20 rows and the player at index 8, it
            // scrolls to 3; at index 4, or with six rows or fewer, it scrolls to 0.
            curPlayerIndex = curPlayerIndex - 5;
        }
        else
        {
            curPlayerIndex = 0;
        }
        scrollView.ScrollTo(curPlayerIndex, false);
    }

    GameObject GetRankItem()
    {
        foreach (GameObject v in rankObjPool)
        {
            if (!v.activeSelf)
            {
                v.SetActive(true);
                v.transform.parent = grid.transform;
                return v;
            }
        }
        GameObject newObj = CreateNewItem(itemPrefab, 0, grid.transform);
        // At most 55 rows are kept in the pool; a row created after that is returned without being
        // tracked, so GetRankItem never reuses it.
        if (rankObjPool.Count < 55)
        {
            rankObjPool.Add(newObj);
        }
        return newObj;
    }

    /// <summary>
    /// 销毁排行榜预设物体
    /// </summary>
    /// <param name="item"></param>
    void DestroyRankItem(GameObject item)
    {
        item.SetActive(false);
        // Reparenting to the scroll view takes the row out of the grid, so grid.Reposition and the
        // child loop skip it.
        item.transform.parent = scrollView.transform;
    }

    /// <summary>
    /// 开始游戏回调
    /// </summary>
    private void OnClickStartGameButton(GameObject vButtonObj)
    {
        List<ClientCompetitionEle> list = m_UserInstance.GetTargetCompitionList(CompetitionType.CT_MADMAN, (uint)currentRuleType);
        if (list == null || list.Count == 0)
        {
            LogManager.LogError("没有获取到服务端关卡数据！");
            return;
        }
        // Only the first competition returned for this rule type is used; its scene_id picks the
        // level configuration.
        clientCompetitionEle = list[0];
        m_RacingID = clientCompetitionEle.scene_id;
        currentLevelData = DataConfigLevel.Singleton().GetLevelInfoByID(m_RacingID);

        // levelIndex follows the same order as the toggles and the page numbers in ShowUI, 0 to 3.
        switch (currentRuleType)
        {
            case InstanceRuleType.IRT_MADMAN_DISTANCE:
                levelIndex = 0;
                break;
            case InstanceRuleType.IRT_MADMAN_HIT:
                levelIndex = 1;
                break;
            case InstanceRuleType.IRT_MADMAN_SMASH:
                levelIndex = 2;
                break;
            case InstanceRuleType.IRT_MADMAN_TIME:
                levelIndex = 3;
                break;
            default:
                break;
        }

        LogManager.Log("开始游戏！ m_RacingID:" + m_RacingID);

        SoundManager.Singleton().m_SoundEffect.Play("Button_StartGame");

        // The click sound and the log still happen when no level configuration is found; the
        // method then returns without any request.
        if (currentLevelData == null)
        {
            return;
        }
        // With less than one unit of physical strength, a power purchase is requested in place of
        // the scene transfer.
        if (userManager.GetUserInfo().PhysicalCount < 1)
        {
            //体力不足，购买体力
            GoToBuyPhysical(0, null);
            return;
        }
        ReqTransferScene();

        // Disabled after the request so the race cannot be started twice.
        startGameButton.SetEnable(false);
    }
    protected override System.Object OnHandleRepEnterSceneBase(System.Object arg)
    {
        LogManager.Log("更新已玩次数！");
        base.OnHandleRepEnterSceneBase(arg);
        if (NetReLoginFlow.Singleton().GetIsRelogin())
        {
            // The button comes back only on a relogin whose last scene id is 0 or whose cached
            // scene is the main UI scene.
            if ((NetReLoginFlow.Singleton().m_LastSceneId == 0) || (NetReLoginFlow.Singleton().m_LastCacheSceneId == GlobalCacheValueManager.MainUISceneId))
            {
                startGameButton.SetEnable(true);
                return null;
            }
        }
        return null;
    }
    /// <summary>
    /// 体力不足，去购买体力
    /// </summary>
    /// <param name="index"></param>
    /// <param name="vObj"></param>
    private void GoToBuyPhysical(int index, System.Object vObj)
    {
        // Only index 0 sends the purchase request; other values do nothing.
        if (index == 0)
        {
            ReqBuyPower();
        }
    }

    public override void ShowUI(object pSender)
    {
        if (pSender != null)
        {
            // A null argument keeps the previous page, so reopening the window restores the last
            // selected rule.
            currentPage = (int)pSender;
        }

        switch (currentPage)
        {
            case 0:
                targetTog = tog_1;
                break;
            case 1:
                targetTog = tog_2;
                break;
            case 2:
                targetTog = tog_3;
                break;
            case 3:
                targetTog = tog_4;
                break;
            default:
                break;
        }

        // Only turns the toggle on; SwitchRaceGrade runs here only after Start has set currentTog.
        targetTog.GetComponent<UIToggle>().value = true;
        if (currentTog != null)
        {
            SwitchRaceGrade(targetTog);
        }
    }

    /// <summary>
    /// 返回按钮
    /// </summary>
    private void OnClickReturn()
    {
        LogManager.Log("返回赛事界面！");
        // Hides this window by sending its own class name with the hide event.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UICrazyMenRankInterface");
    }


}
