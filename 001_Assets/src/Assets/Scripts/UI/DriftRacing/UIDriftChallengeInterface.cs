/*
 * Lists the drift challenge events as rows in a grid and starts a race when one is clicked. While
 * the challenge activity is open, it polls the server every five seconds for per-row distances and
 * merges them into rangeEles in OnHandleRepChallengeRangeInfo. Activity start and end notices
 * restart or stop that polling. A row click checks that the activity is open, computes the entry
 * fee from the level config and the play count, then shows either a shortage tip or a cost
 * confirmation whose confirm button requests the scene transfer. When the enter-scene reply
 * arrives, the stored distance for the chosen entry becomes the race parameter, the play count is
 * updated and polling stops.
 */
using UnityEngine;
using System.Collections.Generic;
using zenvodor.app.scene;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.activity;

public class UIDriftChallengeInterface : UIRaceStartBase
{
    public Object itemPrefab;

    public UIGrid m_Grid;

    public UIScrollView m_ScrollView;

    public UILabel m_RaceTimesLabel;

    public UILabel m_RaceTimeLabel;

    private int gridCount = 0;

    private int currentPage;

    /// <summary>
    /// Competition entries for this challenge. Their ids are the row indices 0 to Count-1 that
    /// GetEleByIndex looks up.
    /// </summary>
    private List<ClientCompetitionEle> eles;

    /// <summary>
    /// Request object built once and reused for every poll.
    /// </summary>
    private ReqChallengeRangList elem;

    private RepChallengeRangeList repElem;

    /// <summary>
    /// Distances received so far, one entry per idx; later replies update the range in place.
    /// </summary>
    private List<RangeEle> rangeEles = new List<RangeEle>();

    private int m_ColumnLimit = 4;

	private void Start () 
    {
        SetTitle("赛事");

        eles = DataUserManager.Singleton().GetUserInstance().GetTargetCompitionList(CompetitionType.CompetitionType_DriftChallenge, 0);
        InitScrollViewItem();
            
        // Polls repeatedly only while the activity is open; otherwise a single request fills the
        // distances and the player count once.
        if (IsRaceOpen())
        {
            InvokeRepeating("ReqAllChallengeInfo",0f,5f);
        }
        else
        {
            ReqAllChallengeInfo();
        }
        m_RaceTimeLabel.text = "[75C9FE]本轮挑战时间为：[-]" + DataConfigGame.DriftStart + "点-" + DataConfigGame.DriftEnd + "点";
	}
	
	private void Update () 
    {
        
	}

    protected void OnEnable()
    {
        base.OnEnable();
        // Button messages are wired after a 0.2 second delay rather than directly on enable.
        Invoke("initButtonMess", 0.2f);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH,new RegistFunction(OnHandleListenInitLevelFinish));
        RegistListen(GameEvent.WebEvent.kMSGIDX_REP_CHALLENGE_RANGE_LIST,new RegistFunction(OnHandleRepChallengeRangeInfo));
        RegistListen(GameEvent.WebEvent.kMSGIDX_REP_NOTICE_ACTIVITY_UPDATE, new RegistFunction(OnHandleActivityStatusUpdate));
    }

    protected void OnDisable()
    {
        base.OnDisable();
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, new RegistFunction(OnHandleListenInitLevelFinish));
        UnRegistListen(GameEvent.WebEvent.kMSGIDX_REP_CHALLENGE_RANGE_LIST,new RegistFunction(OnHandleRepChallengeRangeInfo));
        UnRegistListen(GameEvent.WebEvent.kMSGIDX_REP_NOTICE_ACTIVITY_UPDATE, new RegistFunction(OnHandleActivityStatusUpdate));
    }

    private void initButtonMess() 
    {
        InitButtonMessage(transform);
    }

    private object OnHandleListenInitLevelFinish(object pSender)
    {
        // Cancelling first ensures only one repeating poll remains after a level finishes loading.
        CancelInvoke("ReqAllChallengeInfo");

        InvokeRepeating("ReqAllChallengeInfo", 0f, 5f);

        return null;
    }

    private void ReqAllChallengeInfo()
    {
        if (null == elem) elem = new ReqChallengeRangList() { competition_type = CompetitionType.CompetitionType_DriftChallenge };

        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHALLENGE_RANG_LIST, elem);
    }

    private object OnHandleRepChallengeRangeInfo(object pSender)
    {
        repElem = pSender as RepChallengeRangeList;

        // Entries whose idx is already known only get their range updated, and new idx values are
        // appended, so rangeEles keeps one entry per idx across polls.
        for(int i = 0;i < repElem.elems.Length;i++)
        {
            RangeEle ele = GetRangeEleByID(repElem.elems[i].idx);
            if(ele != null)
            {
                ele.range = repElem.elems[i].range;
            }
            else
            {
                rangeEles.Add(repElem.elems[i]);    
            }
        }

        m_RaceTimesLabel.text = "共有挑战人数" + repElem.totoal_join_count + "名！";

        return null;
    }
    private object OnHandleActivityStatusUpdate(object pSender)
    {
        RepActivityStatusUpdate repActivity = pSender as RepActivityStatusUpdate;

        // Only challenge activity notices matter here. A start notice reloads the entries,
        // rebuilds the rows and resumes polling; an end notice stops polling and leaves the rows
        // as they are.
        if (repActivity.activity_type == ActivityType.AT_R_CHALLENGE && repActivity.status == ActivityEvent.AE_START)
        {
            eles = DataUserManager.Singleton().GetUserInstance().GetTargetCompitionList(CompetitionType.CompetitionType_DriftChallenge, 0);
            InitScrollViewItem();
            InvokeRepeating("ReqAllChallengeInfo", 0f, 5f);
        }
        else if (repActivity.activity_type == ActivityType.AT_R_CHALLENGE && repActivity.status == ActivityEvent.AE_END)
        {
            CancelInvoke("ReqAllChallengeInfo");

        }

        return null;
    }

    private void InitScrollViewItem()
    {
        if (eles.Count == 0)
        {

            Debug.LogError("Waring:NO Eles Data!");

            return;
        }

        // Old rows are destroyed backwards and immediately, so the rebuild after an activity start
        // does not leave duplicates.
        for (int i = m_Grid.transform.childCount - 1; i >= 0; i--)
        {

            DestroyImmediate(m_Grid.transform.GetChild(i).gameObject);

        }
  
        int m_index = 1;

        for (int i = 0; i < eles.Count; i++)
        {
            // Rows are built in id order, not list order: row i uses the entry whose id equals i.
            ClientCompetitionEle ele = GetEleByIndex(i);

            GameObject newObject = CreateNewItem(itemPrefab, ele.scene_id, m_Grid.transform, Vector3.zero, Vector3.zero);

            LevelDataInfo levelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(ele.scene_id);

            newObject.GetComponent<UIRaceDetailInfo>().ShowRaceInfo(i, ele, levelInfo);

            // The name stores the scene id and the row index as "sceneId-index", which the click
            // handler splits. E.g. "1203-2" gives level 1203 at index 2.
            newObject.name = ele.scene_id + "-" + i.ToString();

            UIEventListener.Get(newObject).onClick = RegistNewButtonEvent;

            m_index++;
        }

        m_Grid.Reposition();
        // Resets the scroll to the start after rebuilding.
        m_ScrollView.ScrollTo(0, false);
    }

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

    /// <summary>
    /// 点击开始游戏！
    /// </summary>
    /// <param name="arg"></param>
    private void RegistNewButtonEvent(GameObject arg)
    {
        LogManager.Log("开始游戏！");

        // When the activity is closed, the tip fills {0} with the configured drift start hour and
        // nothing else happens.
        if (!IsRaceOpen())
        {
            string tipInfo = Localization.Get("RACE_BIGREWARD_RACECLOSE",true);
            tipInfo = tipInfo.Replace("{0}", DataConfigGame.DriftStart.ToString());
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), tipInfo,
                                                          new string[1] { Localization.Get("UITIP_SUBMIT",true) }));
            return;
        }

        //获取当前突入信息
        string[] levelInfo = arg.name.Split('-');
        m_RacingID = uint.Parse(levelInfo[0]);
        levelIndex = int.Parse(levelInfo[1]);

        LogManager.Log("当前关卡ID：" + m_RacingID);
        currentLevelData = DataConfigLevel.Singleton().GetLevelInfoByID(m_RacingID);

        //判断钻石或金币是否足够，计算费用
        hk = m_UserInstance.GetSingleCompetitionEle(currentLevelData.MainType, m_RacingID);

        // The fee grows geometrically with the play count: EntryFee_Value[0] times
        // EntryFee_Value[1] to the power of the times played. E.g. 1000 with a factor of 2 after
        // three plays gives 8000.
        uint entryFee = (uint)(currentLevelData.EntryFee_Value[0] * Mathf.Pow(currentLevelData.EntryFee_Value[1], hk.times));

        LogManager.Log("EnterFee:" + entryFee);

        // Fee type 3 is checked against diamonds and type 4 against coins. Any other type skips
        // both checks and goes straight to the cost tip. A shortage tip offers GoToShop and passes
        // the fee type.
        if (currentLevelData.EntryFee_Type[0] == 3 && m_UserInfo.DiamondCount < entryFee)
        {
            LogManager.Log("钻石不足！");

        
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("RACE_NODIAMOND", true),
                                                                              new string[1] { Localization.Get("UITIP_SUBMIT", true) },
                                                                              null,
                                                                              GoToShop,
                                                                              (int)currentLevelData.EntryFee_Type[0]));
         
            return;
        }
        else if(currentLevelData.EntryFee_Type[0] == 4 && m_UserInfo.CoinCount < entryFee)
        {
            LogManager.Log("金币不足！");

            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("RACE_NOGOLD", true),
                                                                              new string[1] { Localization.Get("UITIP_SUBMIT", true) },
                                                                              null,
                                                                              GoToShop,
                                                                              (int)currentLevelData.EntryFee_Type[0]));
            return;
        }
        else
        {
            string tipInfo = Localization.Get("RACE_COST", true);

            // Fees above 100000 are shown in units of ten thousand, e.g. 150000 becomes 15 with
            // the 万 suffix.
            if (entryFee > 100000)
            {

                tipInfo = tipInfo.Replace("{0}", ((float)entryFee / 10000) + "万");
            }
            else
            {
                tipInfo = tipInfo.Replace("{0}", entryFee.ToString());
            }

            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), tipInfo,
                                                                       new string[1] { Localization.Get("RACE_GORACING",true) },
                                                                       null,
                                                                       ReqEnterScene, null,true, false));

            

        }
    }

    /// <summary>
    /// 请求进入副本！
    /// </summary>
    /// <param name="index"></param>
    /// <param name="vObj"></param>
    private void ReqEnterScene(int index, object vObj)
    {
        // Index 0 is the confirm button; polling stops once the transfer is requested.
        if (index == 0)
        {
            SoundManager.Singleton().m_SoundEffect.Play("Button_StartGame", -1);

            ReqTransferScene();

            CancelInvoke("ReqAllChallengeInfo");
        }
    }
    protected override object OnHandleRepEnterSceneBase(object arg)
    {
        // During a relogin with no last scene, or with a cached last scene equal to the main UI
        // scene, the reply does not start a race. Polling restarts and the method returns before
        // the base handler runs.
        if (NetReLoginFlow.Singleton().GetIsRelogin())
        {
            if (NetReLoginFlow.Singleton().m_LastSceneId == 0 || NetReLoginFlow.Singleton().m_LastCacheSceneId == GlobalCacheValueManager.MainUISceneId)
            {
                CancelInvoke("ReqAllChallengeInfo");
                InvokeRepeating("ReqAllChallengeInfo", 0f, 5f);
                return null;
            }
        }

        // The distance is looked up by the entry's id among the polled ranges and divided by 100;
        // with no match it is 0. It is set before the base handler runs, so any use of param there
        // sees this entry's distance.
        param = GetChallengeDistance((int)hk.id)/100f;

        base.OnHandleRepEnterSceneBase(arg);

        //更新已玩次数
        if (m_UserInstance == null)
        {
            LogManager.LogError("m_UserInstance为空！");
        }
        else
        {
            LogManager.Log("更新已玩次数！");
            m_UserInstance.UpdateCompitionTimes(CompetitionType.CompetitionType_DriftChallenge, m_RacingID);
        }
        // Polling stops once a race has been entered.
        CancelInvoke("ReqAllChallengeInfo");
 
        return null;
    }

    private bool IsRaceOpen()
    {
        return DataUserManager.Singleton().GetUserActivity().IsRaceOpen(ActivityType.AT_R_CHALLENGE);
    }

    private int GetChallengeDistance(int index)
    {
        // Null entries are skipped, and an unknown index yields 0, unlike the -1 returned by the
        // row widget.
        for (int i = 0; i < rangeEles.Count; i++)
        {
            if (null == rangeEles[i]) continue;

            if (rangeEles[i].idx == index)
            {
                return (int)rangeEles[i].range;
            }
        }


        return 0;
    }

    /// <summary>
    /// Linear search by idx. Returns null for an idx not seen yet, which makes the reply handler
    /// append it.
    /// </summary>
    private RangeEle GetRangeEleByID(uint idx)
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
    private void OnClickReturn()
    {
        LogManager.Log("返回主界面！");
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIDriftChallengeInterface");
    }
}
