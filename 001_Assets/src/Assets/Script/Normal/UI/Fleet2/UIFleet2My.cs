/*
 * Shows the player's own fleet page: name, rank and points, placard, rank refresh time and the
 * member list. Awake hides the test inputs and button and sets the game-time text, then Start
 * draws the fleet info and the members. Events registered in OnEnable redraw the fleet info, the
 * members, or both after activity, rank, fleet-data, power or member-list updates. Member rows are
 * pooled by position, and only current members are listed, with no applicants.
 */
using UnityEngine;
using System.Collections.Generic;
using static zenvodor.protocol.ss2c;

public class UIFleet2My : Controller
{
    ///成员预制
    public UIFleet2MemberItem ItemPrefab;
    public UIGrid m_Grid;
    public UILabel m_txtName;
    public UILabel m_txtGameTime;
    public UILabel m_txtRank;
    public UILabel m_txtPoint;
    public UILabel m_txtRankRefreshTime;
    public UILabel m_txtPlacard;
    public UIInput m_txt_step;
    public UIInput m_txt_point;

    public UIButton m_btnTest;
    #region 变量
    private Dictionary<int, UIFleet2MemberItem> m_itemDic = new Dictionary<int, UIFleet2MemberItem>();
    /// <summary>
    /// Rebound to FleetMyData's member list on every ShowMemberList.
    /// </summary>
    public List<FleetMemberInfo> memberList = new List<FleetMemberInfo>();
    #endregion

    #region 系统函数
    void Start()
    {
        this.ShowFleetInfo();
        this.ShowMemberList();
    }
    void Update()
    {
    }
    /// <summary>
    /// Awake runs before OnEnable and Start, so the test controls are hidden and the time text is
    /// set before the first draw.
    /// </summary>
    void Awake()
    {
        this.m_txt_step.gameObject.SetActive(false);
        this.m_txt_point.gameObject.SetActive(false);
        this.m_btnTest.gameObject.SetActive(false);
        this.ShowTime();
    }
    void OnEnable()
    {
        this.RegistEvent((int)GameEvent.WebEvent.kMSGIDX_REP_ACTIVITY_OPEN_INIT_LIST, this.OnHandleActivityOpenInit);
        this.RegistEvent((int)GameEvent.WebEvent.kMSGIDX_REP_GROUP_MEMBER_LIST, this.OnHandleUpdateMemberList);
        this.RegistEvent(GameEvent.EventFleet.EVENT_FLEET_RANK_DATA_UPDATE, this.OnHandleUpdateRankData);
        this.RegistEvent(GameEvent.EventFleet.EVENT_FLEET_DATA_UPDATE, this.OnHandleUpdateData);
        this.RegistEvent(GameEvent.EventFleet.EVENT_FLEET_CHANG_EMEMBER_POWER, this.OnHandleUpdateData);
    }

    void OnDisable()
    {
        this.UnRegistEvent((int)GameEvent.WebEvent.kMSGIDX_REP_ACTIVITY_OPEN_INIT_LIST, this.OnHandleActivityOpenInit);
        this.UnRegistEvent((int)GameEvent.WebEvent.kMSGIDX_REP_GROUP_MEMBER_LIST, this.OnHandleUpdateMemberList);
        this.UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_RANK_DATA_UPDATE, this.OnHandleUpdateRankData);
        this.UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_DATA_UPDATE, this.OnHandleUpdateData);
        this.UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_CHANG_EMEMBER_POWER, this.OnHandleUpdateData);
    }
    #endregion

    #region 创建和显示
    /// <summary>
    /// new一条数据
    /// </summary>
    /// <returns></returns>
    private UIFleet2MemberItem CreateItem()
    {
        UIFleet2MemberItem _Item = GameObject.Instantiate(this.ItemPrefab) as UIFleet2MemberItem;
        NGUITools.SetLayer(_Item.gameObject, this.m_Grid.gameObject.layer);
        GameObjectTool.AttachToFatherWithRestore(_Item.gameObject, this.m_Grid.gameObject);
        return _Item;
    }
    private void ShowFleetInfo()
    {
        bool _isSame = FleetDataManager.Instance.isSamePeriod;
        this.m_txtName.text = FleetMyData.Instance().name;
        // Rank and points show only when the period matches and rank is positive; otherwise a
        // fixed placeholder and 0 points are shown. Example: rank 3 in the same period shows 3 and
        // fleet_integer, while rank 0 shows the placeholder.
        if (_isSame && FleetMyData.Instance().rank > 0)
        {
            this.m_txtRank.text = FleetMyData.Instance().rank.ToString();
            this.m_txtPoint.text = FleetMyData.Instance().fleet_integer.ToString();
        }
        else
        {
            this.m_txtRank.text = "未上榜";
            this.m_txtPoint.text ="0";
        }
        // An empty or null placard falls back to a localized default text.
        if (string.IsNullOrEmpty(FleetMyData.Instance().fleet_placard))
        {
            this.m_txtPlacard.text = Localization.Get("CAR_TEAM_70");
        }
        else
        {
            this.m_txtPlacard.text = FleetMyData.Instance().fleet_placard;
        }
        // rankRefreshTime 0 means no refresh yet. Any other value is formatted by
        // TimeUtils.GetTimeSince2009.
        this.m_txtRankRefreshTime.text = "排行榜上次更新时间: " + (FleetMyData.Instance().rankRefreshTime == 0 ? "未更新" : TimeUtils.GetTimeSince2009(FleetMyData.Instance().rankRefreshTime));
    }  
    /// <summary>
    /// 显示成员
    /// </summary>
    private void ShowMemberList()
    {
        // Hides every pooled row, then reactivates one per member; rows past the member count stay
        // hidden.
        this.HideList();
        UIFleet2MemberItem _Item;
        int _itemMax = 0;
        this.memberList = FleetMyData.Instance().memberList;
        int max = this.memberList.Count;
        for (int i = 0; i < max; i++)
        {
            // _itemMax tracks i, so the pool key is the row position. A new row is created only
            // when the list is longer than any earlier one.
            if (!this.m_itemDic.TryGetValue(_itemMax, out _Item))
            {
                _Item = CreateItem();
            }
            _Item.gameObject.SetActive(true);
            _Item.name = "member" + i;
            _Item.ShowInfo(this.memberList[i]);
            this.m_itemDic[_itemMax] = _Item;
            _itemMax += 1;
        }

        // Re-lays out the grid after rows were shown, hidden or created.
        this.m_Grid.Reposition();
    }
    private void HideList()
    {
        foreach (UIFleet2MemberItem _Item in this.m_itemDic.Values)
        {
            _Item.gameObject.SetActive(false);
        }
    }
    #endregion

    private void ShowTime()
    {
        this.m_txtGameTime.text = DataConfigGame.CarTeam_gameStartTimeTxt;
    }


    #region 事件响应
    /// <summary>
    /// 按钮-去比赛
    /// </summary>
    public void OnClickGoGame()
    {
        LogManager.Log("点击按钮-去比赛");
        // The racing interface opens only when CanGoPlayGame returns true.
        if (FleetDataManager.Instance.CanGoPlayGame())
        {
            this.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UITeamRacingInterface");
        }
    }
    /// <summary>
    /// 按钮-领取奖励
    /// </summary>
    public void OnClickDrawAward()
    {
        LogManager.Log("点击按钮-领奖");
        this.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIFleetAward");
    }
    /// <summary>
    /// 按钮-测试
    /// </summary>
    public void OnClickTest()
    {
        LogManager.Log("点击按钮-测试");
        // Empty step text becomes -1 and empty point text 0. Other text goes through int.Parse and
        // uint.Parse, which throw FormatException on non-numeric input.
        int _step = this.m_txt_step.text == string.Empty ? -1 : int.Parse(this.m_txt_step.text);
        uint _point = (uint)(this.m_txt_point.text == string.Empty ? 0 : uint.Parse(this.m_txt_point.text));
        CarTeamNetManager.Instance.ReqChangeInteger(_step, _point);
    }
    /// <summary>
    /// 按钮-点击舰队宣言
    /// </summary>
    public void OnClickPlacard()
    {
        // Only players passing CheckPower(true) open the placard editor.
        if (FleetDataManager.Instance.CheckPower(true))
        {
            this.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIFleetPlacard");
        }
    }
    #endregion

    #region 消息处理
    /// <summary>
    /// 原舰队队员操作消息
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    private object OnHandleOperationResult(object pSender)
    {
        RepCarTeamOperationResult _result = pSender as RepCarTeamOperationResult;
        if (_result == null)
        {
            return null;
        }
        // Succession and enter-group results return early. A power change and every other type
        // redraw both the fleet info and the members.
        if (_result.event_type == zenvodor.app.team.CarTeamEventType.CT_SUCCESSION
            || _result.event_type == zenvodor.app.team.CarTeamEventType.CT_ENTER_GROUP)
        {
            return null;//老的消息不在处理
        }
        else if (_result.event_type == zenvodor.app.team.CarTeamEventType.CT_CHANGE_EMEMBER_POWER)
        {
            this.ShowFleetInfo();
            this.ShowMemberList();
        }
        else
        {
            this.ShowFleetInfo();
            this.ShowMemberList();
        }
        return null;
    }
    /// <summary>
    /// 活动开启
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    private object OnHandleActivityOpenInit(object pSender)
    {
        this.ShowFleetInfo();
        this.ShowMemberList();
        return null;
    }
    /// <summary>
    /// 排行数据刷新
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    private object OnHandleUpdateRankData(object pSender)
    {
        this.ShowFleetInfo();
        return null;
    }
    /// <summary>
    /// 舰队数据刷新
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    private object OnHandleUpdateData(object pSender)
    {
        // Fleet-data and power-change events both land here and redraw only the fleet info, not
        // the member rows.
        this.ShowFleetInfo();
        return null;
    }
    /// <summary>
    /// 舰队成员更新
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    private object OnHandleUpdateMemberList(object pSender)
    {
        this.ShowMemberList();
        return null;
    }

    #endregion
}
