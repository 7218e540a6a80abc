/*
 * Shows the player's own fleet: its name, rank, points, rank refresh time and game start time
 * text. It also offers buttons to go racing, claim awards and send a test points change. Awake
 * hides the test inputs and writes the start time, and Start fills in the fleet info. While
 * enabled, it refreshes the fleet info when the activity-open list arrives or the fleet rank data
 * updates.
 */
using UnityEngine;
using System.Collections.Generic;
using zenvodor.app.scene;
using static zenvodor.protocol.ss2c;
using static zenvodor.protocol.c2ss;
using zenvodor.app.team;

//车队玩法
public class UIMyFleet : Controller 
{
    public UIFleetMemberItem ItemPrefab;
    public UIGrid m_Grid;
    public UILabel m_txtName;
    public UILabel m_txtGameTime;
    public UILabel m_txtRank;
    public UILabel m_txtPoint;
    public UILabel m_txtRankRefreshTime;

    //测试
    public UIInput m_txt_step;
    public UIInput m_txt_point;
    public UIButton m_btnTest;
    //-----

    Dictionary<int, UIFleetMemberItem> m_itemDic = new Dictionary<int, UIFleetMemberItem>();

    void Start()
    {
        ShowFleetInfo();
        ShowMemberList();
    }

    void Update()
    {
    }

    void Awake()
    {
        // The test input fields and button start hidden each time this object awakes.
        m_txt_step.gameObject.SetActive(false);
        m_txt_point.gameObject.SetActive(false);
        m_btnTest.gameObject.SetActive(false);
        ShowTime();
    }

    void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ACTIVITY_OPEN_INIT_LIST, OnHandleActivityOpenInit);

        RegistEvent(GameEvent.EventFleet.EVENT_FLEET_RANK_DATA_UPDATE, OnHandleUpdateRankData);
    }
    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ACTIVITY_OPEN_INIT_LIST, OnHandleActivityOpenInit);

        UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_RANK_DATA_UPDATE, OnHandleUpdateRankData);
    }

    UIFleetMemberItem CreateItem()
    {
        UIFleetMemberItem go = (UIFleetMemberItem)Instantiate(ItemPrefab);
        NGUITools.SetLayer(go.gameObject, m_Grid.gameObject.layer);
        GameObjectTool.AttachToFatherWithRestore(go.gameObject, m_Grid.gameObject);
        return go;
    }

    void ShowFleetInfo()
    {
        bool isSame = CarTeamDataManager.Instance.isSamePeriod;

        m_txtName.text = FleetMyData.Instance().name;
        // Outside the same period, or with rank 0, the not-ranked text is shown instead of a
        // number.
        m_txtRank.text = isSame && FleetMyData.Instance().rank!=0 ? FleetMyData.Instance().rank.ToString() : "未上榜";
        m_txtPoint.text = isSame ? FleetMyData.Instance().integer.ToString() : "0";
        // A refresh time of 0 shows the not-updated text; other values are formatted by
        // TimeUtils.GetTimeSince2009.
        m_txtRankRefreshTime.text ="排行榜上次更新时间: "+ (FleetMyData.Instance().rankRefreshTime == 0 ? "未更新" : TimeUtils.GetTimeSince2009(FleetMyData.Instance().rankRefreshTime));
    }

    //队员列表数据
    void ShowMemberList()
    {
    }

    void HideList()
    {
        foreach (var go in m_itemDic.Values)
        {
            go.gameObject.SetActive(false);
        }
    }

    void ShowTime()
    {
        m_txtGameTime.text = DataConfigGame.CarTeam_gameStartTimeTxt;
    }

    #region 按钮事件
    public void OnClickGoGame()
    {
        LogManager.Log("点击按钮-去比赛");
        // The racing UI opens only when CanGoPlayGame returns true; otherwise the click does
        // nothing here.
        if (CarTeamDataManager.Instance.CanGoPlayGame())
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UITeamRacingInterface");
        }
    }

    public void OnClickDrawAward()
    {
        LogManager.Log("点击按钮-领奖");
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIFleetAward");
    }

    //测试按钮
    public void OnClickTest()
    {
        LogManager.Log("点击按钮-测试");
        // An empty step sends -1 and empty points send 0. Non-numeric text makes the Parse calls
        // throw FormatException.
        int step =  m_txt_step.text==string.Empty?-1: int.Parse(m_txt_step.text);
        uint point = (uint)(m_txt_point.text == string.Empty ? 0 : uint.Parse(m_txt_point.text));
        CarTeamNetManager.Instance.ReqChangeInteger(step,point);
    }
    #endregion

    #region net

    object OnHandleOperationResult(object pSender)
    {
        RepCarTeamOperationResult vPak = pSender as RepCarTeamOperationResult;
        if (null == vPak)
        {
            return null;
        }
        // Results of the CAN_B_KICKED and CAN_B_QUIT types leave the display unchanged; any other
        // result refreshes it.
        if (vPak.event_type == CarTeamEventType.CAN_B_KICKED || vPak.event_type == CarTeamEventType.CAN_B_QUIT)
        {
            return null;
        }

        ShowFleetInfo();
        ShowMemberList();

        return null;
    }

    /// <summary>
    /// 1001活动开始
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    object OnHandleActivityOpenInit(object pSender)
    {
        ShowFleetInfo();
        ShowMemberList();

        return null;
    }
    /// <summary>
    /// Rank data updates refresh only the fleet info, not the member list.
    /// </summary>
    object OnHandleUpdateRankData(object pSender)
    {
        ShowFleetInfo();
        return null;
    }
    #endregion
}
