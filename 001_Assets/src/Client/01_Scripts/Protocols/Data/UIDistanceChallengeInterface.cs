/*
 * Drives a race-selection screen for the distance-challenge competition: it builds one grid item
 * per competition entry, polls the server every five seconds for per-entry challenge ranges while
 * the activity is open, and starts a race when an item is clicked. Range replies are merged into
 * rangeEles, which later supplies the distance passed into the race as param. Polling starts in
 * Start, restarts on level-init and relogin events and on an activity START notice, and stops on
 * activity END, on entering a scene and after the enter-scene reply. Entry limits come from the
 * VIP config's Challenge_Count minus the summed played times.
 */
using UnityEngine;
using static GameEvent;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using System.Collections.Generic;
using zenvodor.app.activity;
using zenvodor.app.scene;

public class UIDistanceChallengeInterface : UIRaceStartBase
{

    public UnityEngine.Object itemPrefab;
    public UnityEngine.Object item_AlphaPrefab;
    public UIGrid        m_Grid;
    public UIScrollView  m_ScrollView;
    public UILabel       m_RaceTimesLabel;
    public UILabel       m_RaceTimeLabel;

    private int m_ColumnLimit = 4;
    public GameObject  m_GoVIPButton;
    public UILabel m_CanRaceTimes;
    private int gridCount;
    private int currentPage;
    private List<ClientCompetitionEle>     eles;
    private List<RangeEle> rangeEles = new List<RangeEle>();
    private ReqChallengeRangList elem;
    private RepChallengeRangeList repElem;

    void Start()
    {
        SetTitle("赛事");
        eles = DataUserManager.Singleton().GetUserInstance().GetTargetCompitionList(CompetitionType.COMPETITION_DISTANCE_CHALLENGE);
        InitScrollViewItem();

        // While the activity is open the range list is refreshed every five seconds starting
        // immediately; otherwise one request is still sent so ranges are known.
        if (IsRaceOpen())
        {
            InvokeRepeating("ReqAllChallengeInfo", 0, 5f);
        }
        else
        {
            ReqAllChallengeInfo();
        }



        m_RaceTimeLabel.text = "[75C9FE]本轮挑战时间为：[-]" + DataConfigGame.LengthStart + "点-" + DataConfigGame.LengthEnd + "点";

        int num = 0;
        if (IsRaceOpen())
        {
            // Remaining entries are the VIP allowance minus all plays so far, e.g. allowance 5 and
            // plays 1+2+0 give 2; when closed it stays 0, and negative results are clamped below.
            num = DataConfigVip.Singleton().GetConfigInfo(m_UserInfo.VipLevel).Challenge_Count - GetPlayedTimes();
        }
        if (num < 0) num = 0;
        m_CanRaceTimes.text = "参赛次数：" + num;
        UIEventListener.Get(m_GoVIPButton).onClick = OnClickGoVIP;
    }

    void Update()
    {
    }

    protected void OnEnable()
    {
        base.OnEnable();
        // Button setup is deferred by 0.2 seconds rather than done here.
        this.Invoke("initButtonMess", 0.2f);
        RegistListen(FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleListenInitLevelFinish);
        RegistEvent(WebEvent.kMSGIDX_REP_CHALLENGE_RANGE_LIST, OnHandleRepChallengeRangeInfo);
        RegistListen(WebEvent.kMSGIDX_REP_NOTICE_ACTIVITY_UPDATE, OnHandleActivityStatusUpdate);

    }

    protected void OnDisable()
    {
        base.OnDisable();
        UnRegistListen(FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleListenInitLevelFinish);
        UnRegistEvent(WebEvent.kMSGIDX_REP_CHALLENGE_RANGE_LIST, OnHandleRepChallengeRangeInfo);
        UnRegistListen(WebEvent.kMSGIDX_REP_NOTICE_ACTIVITY_UPDATE, OnHandleActivityStatusUpdate);
    }

    void initButtonMess()
    {
        InitButtonMessage(transform);
    }

    private object OnHandleListenInitLevelFinish(object pSender)
    {
        // Cancelling first keeps a single repeating timer, since InvokeRepeating would otherwise
        // stack a second five-second poll.
        CancelInvoke("ReqAllChallengeInfo");
        InvokeRepeating("ReqAllChallengeInfo", 0, 5f);
        return null;
    }

    private void OnClickGoVIP(GameObject arg)
    {
        ShowUIInfo info = new ShowUIInfo();
        info.UIName = "UIProfile";
        info.pSender = UIProfile.TAG_VIP;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
    }
    #region **************** 服务器消息请求 ****************
    //请求所有挑战范围
    void ReqAllChallengeInfo()
    {
        // The request is built once and the same object is resent on every poll.
        if (elem == null)
        {
            elem = new ReqChallengeRangList();
            elem.competition_type = zenvodor.app.scene.CompetitionType.COMPETITION_DISTANCE_CHALLENGE;
        }
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHALLENGE_RANG_LIST, elem);
    }

    /// <summary>
    /// Merges the reply into rangeEles by idx: a known idx has its range overwritten, an unknown
    /// one has the reply's element itself appended, so the list grows only with new indices.
    /// </summary>
    object OnHandleRepChallengeRangeInfo(object pSender)
    {
        repElem = pSender as RepChallengeRangeList;


        //找到对应的Distance 并且显示
        for (int i = 0; i < repElem.elems.Length; i++)
        {
            RangeEle ele = GetRangeEleByID(repElem.elems[i].idx);
            if (ele != null)
            {
                ele.range = repElem.elems[i].range;
            }
            else
            {
                rangeEles.Add(repElem.elems[i]);
            }
        }
        m_RaceTimesLabel.text = "共有挑战人数" + repElem.totoal_join_count + "名！";

        for (int i = 0; i < rangeEles.Count; i++)
        {
            LogManager.Log("idx:" + rangeEles[i].idx + " Range:" + rangeEles[i].range);
        }
        return null;
    }

    #endregion

    #region  ************* 活动更新 ***************

    private object OnHandleActivityStatusUpdate(object pSender)
    {
        RepActivityStatusUpdate rep = pSender as RepActivityStatusUpdate;
        // On START the entries are reloaded and the grid rebuilt, since the competition list may
        // have changed; END only stops polling.
        if (rep.activity_type == ActivityType.ACTIVITY_DISTANCE_CHALLENGE && rep.status == ActivityEvent.START)
        {
            eles = DataUserManager.Singleton().GetUserInstance().GetTargetCompitionList(CompetitionType.COMPETITION_DISTANCE_CHALLENGE);
            InitScrollViewItem();
            InvokeRepeating("ReqAllChallengeInfo", 0, 5f);
        }
        else if (rep.activity_type == ActivityType.ACTIVITY_DISTANCE_CHALLENGE && rep.status == ActivityEvent.END)
        {
            CancelInvoke("ReqAllChallengeInfo");
        }
        return null;
    }

    #endregion

    #region **************** 数据  ****************
    private void InitScrollViewItem()
    {
        // With no entries the method returns before clearing, so any existing grid items stay on
        // screen.
        if (eles.Count == 0)
        {
            Debug.LogError("Waring:NO Eles Data!");
            return;
        }
        // Children are destroyed back to front with DestroyImmediate so child indices stay valid
        // and Reposition below sees only the new items.
        for (int i = m_Grid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.DestroyImmediate(m_Grid.transform.GetChild(i).gameObject);
        }
        
        int count = 1;
        for (int i = 0; i < eles.Count; i++)
        {
            // The entry is looked up by its id matching the loop index, so ids are expected to run
            // from 0 to Count minus 1.
            ClientCompetitionEle ele = GetEleByIndex((int)i);
            GameObject go = CreateNewItem(itemPrefab, ele.scene_id, m_Grid.transform, default(Vector3), default(Vector3));
            LevelDataInfo levelDataInfo = DataConfigLevel.Singleton().GetLevelInfoByID(ele.scene_id);
            go.GetComponent<UIRaceDetailInfo>().ShowRaceInfo(i, ele, levelDataInfo);
            // The name encodes scene id and position, e.g. "1203-2", which the click handler
            // splits back apart.
            go.name = ele.scene_id + "-" + i;
            UIEventListener.Get(go).onClick = RegistNewButtonEvent;
            count++;
        }
        m_Grid.Reposition();
        m_ScrollView.ScrollTo(0, false);
    }

    /// <summary>
    /// Linear search on id; returns null when no entry carries that id.
    /// </summary>
    private ClientCompetitionEle GetEleByIndex(int index)
    {
        for (int i = 0; i < eles.Count; i++)
        {
            if (eles[i].id == index)
            {
                return eles[i];
            }
        }
        return null;
    }
    private void RegistNewButtonEvent(GameObject arg)// 进入搜索界面
    {
        LogManager.Log("开始游戏！");
        //检查是否在活动时间内
        if (!IsRaceOpen())
        {
            // The closed-race tip fills its {0} placeholder with the configured start hour.
            string Des2 = Localization.Get("RACE_BIGREWARD_RACECLOSE", true);
            Des2 =Des2.Replace("{0}",DataConfigGame.LengthStart.ToString());
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), Des2, new string[] { Localization.Get("UITIP_SUBMIT", true) }));
            return;
        }
        // Reverses the item name, e.g. "1203-2" gives m_RacingID 1203 and levelIndex 2, and the
        // reward lookup below then asks for level 3 because it adds one.
        string[] name = arg.name.Split(new char[] { '-' });
        m_RacingID = uint.Parse(name[0]);
        levelIndex = int.Parse(name[1]);
        LogManager.Log("当前关卡ID：" + m_RacingID);
        currentLevelData = DataConfigLevel.Singleton().GetLevelInfoByID(m_RacingID);   //当前赛事
        List<InstanceRewardConfigInfo> rewardList = DataConfigInstanceReward.Singleton().GetRewardConfigInfo((uint)currentLevelData.MainType, (uint)(levelIndex + 1));  //奖励

        hk = m_UserInstance.GetSingleCompetitionEle(currentLevelData.MainType, m_RacingID);
        ///检查玩的次数够不够
        if (GetPlayedTimes() >= DataConfigVip.Singleton().GetConfigInfo(m_UserInfo.VipLevel).Challenge_Count)
        {
            LogManager.Log("次数不足！");
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), "参赛次数已经用完，成为VIP后可获得更多参赛次数！",
              (new string[] { Localization.Get("UITIP_SUBMIT", true) }), null, new UITipShowInfo.TipButtonClickCallBack(OnOnClickGoToVIP)));
            return;
        }
        ReqEnterScene(0, null);
    }
    /// <summary>
    /// Has the tip-callback signature (int, object); only index 0 acts, sending the scene transfer
    /// request and stopping the range poll.
    /// </summary>
    private void ReqEnterScene(int index, object vObj)
    {
        if (index == 0)
        {

            ReqTransferScene();
            SoundManager.Singleton().m_SoundEffect.Play("Button_StartGame");
            CancelInvoke("ReqAllChallengeInfo");
        }
    }

    /// <summary>
    /// Same navigation as OnClickGoVIP, in the callback form the tip dialog expects.
    /// </summary>
    private void OnOnClickGoToVIP(int index, object arg)
    {
        ShowUIInfo info = new ShowUIInfo();
        info.UIName = "UIProfile";
        info.pSender = UIProfile.TAG_VIP;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
    }

    /// <summary>
    /// 获取玩过的次数
    /// </summary>
    /// <returns></returns>
    private int GetPlayedTimes()
    {
        int count = 0;
        for (int i = 0; i < eles.Count; i++)
        {
            count += eles[i].times;
        }
        return count;
    }

    /// <summary>
    /// 接收到进入场景的消息，之后执行的操作，与Tip的选择有关
    /// </summary>
    /// <param name="arg"></param>
    protected override object OnHandleRepEnterSceneBase(object arg)
    {

        // After a relogin that returns to no scene or to the main UI, the screen resumes polling
        // and skips the race start steps below.
        if (NetReLoginFlow.Singleton().GetIsRelogin())
        {
            if (NetReLoginFlow.Singleton().m_LastSceneId == 0
                || NetReLoginFlow.Singleton().m_LastCacheSceneId == GlobalCacheValueManager.MainUISceneId)
            {
                CancelInvoke("ReqAllChallengeInfo");
                InvokeRepeating("ReqAllChallengeInfo", 0, 5f);
                return null;
            }
        }
        // The stored range for this entry is scaled down by 100, e.g. 2550 becomes 25.5; an entry
        // with no received range gives 0.
        param = GetChallengeDistance((int)hk.id) / 100f;
        base.OnHandleRepEnterSceneBase(arg);
        if (m_UserInstance == null)
        {
            LogManager.LogError("m_UserInstance为空！");
        }
        else
        {
            LogManager.Log("更新已玩次数！");
            // Played times are updated only after the enter-scene reply, so the count used by the
            // limit check rises once per actual entry.
            m_UserInstance.UpdateCompitionTimes(CompetitionType.COMPETITION_DISTANCE_CHALLENGE, m_RacingID);
        }
        ///取消定时器请求
        CancelInvoke("ReqAllChallengeInfo");
        return null;
    }


    bool IsRaceOpen()
    {
        return DataUserManager.Singleton().GetUserActivity().IsRaceOpen(ActivityType.ACTIVITY_DISTANCE_CHALLENGE);
    }

    int GetChallengeDistance(int index)
    {
        // Null slots are skipped; the first matching idx wins and its range is truncated to int.
        for (int i = 0; i < rangeEles.Count; i++)
        {
            if (rangeEles[i] == null) continue;
            if (rangeEles[i].idx == index)
            {
                return (int)rangeEles[i].range;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the first entry with this idx or null, which the reply handler uses to decide
    /// between update and append.
    /// </summary>
    RangeEle GetRangeEleByID(uint idx)
    {
        for (int i = 0; i < rangeEles.Count; i++)
        {
            if (rangeEles[i].idx == idx)
            {
                return rangeEles[i];
            }
        }
        return null;
    }
    #endregion

    void OnClickReturn()
    {
        LogManager.Log("返回主界面！");
        // The screen hides itself by sending its own UI name.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIDistanceChallengeInterface");
    }
}
