/*
 * Drives the fleet management panel. Start fills the labels from localization keys, reads the
 * local player's management power and builds both popups, then draws everything through ShowInfo,
 * which does nothing until Start has set isInit. The member list merges current members from
 * FleetMyData with pending applicants from FleetDataManager, and pooled row items are reused by
 * position. Popup selections are mapped back to indices and sent as change requests, and server
 * events registered in OnEnable redraw the affected parts. Applicant replies are summed in
 * callbackApplyCount, and a finished batch of 40 or more triggers a delayed request for the next
 * page.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFleet2Manage : Controller
{
    ///TextInfo
    public UILabel m_txt1;
    public UILabel m_txt2;
    public UILabel m_txt3;
    public UILabel m_txt4;
    public UILabel m_txt5;

    public UILabel m_txtTitle1;
    public UILabel m_txtTitle2;
    public UILabel m_txtTitle3;
    public UILabel m_txtTitle4;

    public UIButton m_btnUpgrade;
    public UIButton m_btnDonate;
    public UIButton m_btnMaintain;
    public UIButton m_btnEmail;

    public UILabel m_txtLv;
    public UILabel m_txtFund;
    public UILabel m_txtMaintainCost;

    public UIPopupList m_moralePopup;
    public UIPopupList m_managePopup;

    /// 成员预制
    public UIFleet2ManageMemberItem m_memberPrefab;
    public UIGrid m_myGrid;
    public UIScrollView m_scrollView;

    /// <summary>
    /// Running total of applicant entries received since the last finished batch. It is reset in
    /// ReqApplyList and after every reply whose is_over flag is set.
    /// </summary>
    private uint callbackApplyCount = 0;

    #region 变量
    private bool isInit = false;
    /// 是否有舰队管理权限
    private bool hasPower = false;
    /// <summary>
    /// Holds the popup labels in the same order as the popup items, so a stored index
    /// (morale_index, join_type) maps straight to the text to select.
    /// </summary>
    private List<string> moralePopupArr = new List<string>();
    private List<string> managePopupArr = new List<string>();
    /// <summary>
    /// Pool of row items keyed by display position 0..n-1. Rows past the current count are hidden,
    /// not destroyed, so the pool only grows.
    /// </summary>
    private Dictionary<int, UIFleet2ManageMemberItem> m_itemDic = new Dictionary<int, UIFleet2ManageMemberItem>();
    /// <summary>
    /// Rebuilt on every ShowMemberList: current members first, then applicants.
    /// </summary>
    private List<FleetMemberInfo> memberList = new List<FleetMemberInfo>();
    #endregion
    #region 系统函数
    void Start()
    {
        // Set before ShowInfo at the end of Start. Unity runs OnEnable before Start on the first
        // activation, so the ShowInfo call there returns early until this flag is set.
        this.isInit = true;
        this.m_txt1.text = Localization.Get("FLEET_MANAGE_1");
        this.m_txt2.text = Localization.Get("FLEET_MANAGE_2");
        this.m_txt3.text = Localization.Get("FLEET_MANAGE_3");
        this.m_txt4.text = Localization.Get("FLEET_MANAGE_4");
        this.m_txt5.text = Localization.Get("FLEET_MANAGE_5");
        this.m_txtTitle1.text = Localization.Get("FLEET_MANAGE_10");
        this.m_txtTitle2.text = Localization.Get("FLEET_MANAGE_11");
        this.m_txtTitle3.text = Localization.Get("FLEET_MANAGE_12");
        this.m_txtTitle4.text = Localization.Get("FLEET_MANAGE_13");
        this.m_btnUpgrade.GetComponentInChildren<UILabel>().text = Localization.Get("FLEET_MANAGE_6");
        this.m_btnDonate.GetComponentInChildren<UILabel>().text = Localization.Get("FLEET_MANAGE_7");
        this.m_btnMaintain.GetComponentInChildren<UILabel>().text = Localization.Get("FLEET_MANAGE_8");
        this.m_btnEmail.GetComponentInChildren<UILabel>().text = Localization.Get("FLEET_MANAGE_9");
        this.m_btnEmail.gameObject.SetActive(false);
        // Power must be read before the popups are built, because both Init methods use it.
        this.hasPower = FleetMyData.Instance().hasPower;
        this.InitMoralePopup();
        this.InitManagePopup();
        this.ShowInfo();
    }

    void OnEnable()
    {
        // Popup handlers are attached only while the panel is enabled and are detached in
        // OnDisable, so selection changes on a hidden panel send nothing.
        this.m_moralePopup.onSelectionChange += this.OnMoralePopupChange;
        this.m_managePopup.onSelectionChange += this.OnManagePopupChange;
        this.RegistEvent(GameEvent.EventFleet.EVENT_FLEET_DATA_UPDATE, this.OnUpdateFleet);
        this.RegistEvent(GameEvent.EventFleet.EVENT_FLEET_NOTICE_MEMBER_JOIN, this.OnNoticeMemberJoin);
        this.RegistEvent(GameEvent.EventFleet.EVENT_FLEET_NOTICE_MEMBER_KICK, this.OnNoticeMemberKick);
        this.RegistEvent(GameEvent.EventFleet.EVENT_FLEET_CHANG_EMEMBER_POWER, this.OnChangeMemberPower);
        this.RegistEvent(GameEvent.EventFleet.EVENT_FLEET_OPERATION_ERROR, this.OnOperationError);
        // Network reply ids are cast to int for registration. The applicant-list reply drives the
        // paging in OnHandleMemberApplyList.
        this.RegistEvent((int)GameEvent.WebEvent.kMSGIDX_REP_GROUP_MEMBER_LIST, this.OnHandleUpdateMemberList);
        this.RegistEvent((int)GameEvent.WebEvent.kMSGIDX_REP_GROUP_APPLY_LIST, this.OnHandleMemberApplyList);

        // Redraws every time the panel is shown again. On the first enable the isInit check skips
        // this.
        this.ShowInfo();
    }

    void OnDisable()
    {
        this.m_moralePopup.onSelectionChange -= this.OnMoralePopupChange;
        this.m_managePopup.onSelectionChange -= this.OnManagePopupChange;
        this.UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_DATA_UPDATE, this.OnUpdateFleet);   
        this.UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_NOTICE_MEMBER_JOIN, this.OnNoticeMemberJoin);
        this.UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_NOTICE_MEMBER_KICK, this.OnNoticeMemberKick);
        this.UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_CHANG_EMEMBER_POWER, this.OnChangeMemberPower);
        this.UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_OPERATION_ERROR, this.OnOperationError);
        this.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GROUP_MEMBER_LIST, this.OnHandleUpdateMemberList);
        this.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_GROUP_APPLY_LIST, this.OnHandleMemberApplyList);

        // Rows are hidden so the next ShowMemberList starts from an all-hidden pool.
        // DelApplyMemberInfo is then called with 0, the same call OnOperationError makes.
        this.HideList();
        FleetDataManager.Instance.DelApplyMemberInfo(0);
    }

    private void InitMoralePopup()
    {
        this.m_moralePopup.items.Clear();
        this.moralePopupArr.Clear();
        // One popup entry per configured worth value, formatted by AwardTool.ChangeValue. An
        // entry's position is the morale index sent to the server.
        for (int i = 0; i < DataConfigGame.CarTeam_Worth.Length; i++)
        {
            string str = AwardTool.ChangeValue(DataConfigGame.CarTeam_Worth[i],0);
            this.moralePopupArr.Add(str);
            this.m_moralePopup.items.Add(str);
        }
        this.m_moralePopup.enabled = this.hasPower;
    }
    private void InitManagePopup()
    {
        this.m_managePopup.items.Clear();
        this.managePopupArr.Clear();
        // Three join-type entries from localization keys with suffixes 1 to 3. Positions 0..2 are
        // cast directly to the join type, so this order must match the enum's values.
        for (int i = 1; i <= 3; i++)
        {
            string str = Localization.Get("FLEET_MANAGE_JOIN_"+i);
            this.m_managePopup.items.Add(str);
            this.managePopupArr.Add(str);
        }
        this.m_managePopup.enabled = this.hasPower;
    }
    #endregion
    /// <summary>
    /// 更新界面数据
    /// </summary>
    public void ShowInfo()
    {
        // Guards against drawing before Start has built the popup label lists.
        if (!isInit)
        {
            return;
        }

        this.ShowBaseInfo();
        this.ShowMemberList();
        this.ShowFleetSet();
    }
    private void ShowBaseInfo()
    {
        this.m_txtLv.text = "LV" + FleetMyData.Instance().lv;
        this.m_txtFund.text = FleetMyData.Instance().fleet_funds.ToString();
        // The maintenance cost is followed by a localized suffix.
        this.m_txtMaintainCost.text = FleetMyData.Instance().maintainCost.ToString() + Localization.Get("FLEET_UPGRADE_8");
    }
    private void ShowFleetSet()
    {
        if (this.m_moralePopup != null)
        {
            // morale_index is used directly as a list index, so it must lie in
            // 0..CarTeam_Worth.Length-1. If assigning value raises the selection handler,
            // OnMoralePopupChange finds the same index and sends no request.
            this.m_moralePopup.value = this.moralePopupArr[FleetMyData.Instance().morale_index];
        }
        if (this.m_managePopup != null)
        {
            // join_type is cast to int and indexes the three entries, so it must be 0..2.
            this.m_managePopup.value = this.managePopupArr[(int)FleetMyData.Instance().join_type];
        }
    }
    /// <summary>
    /// 显示成员
    /// </summary>
    private void ShowMemberList()
    {
        // All pooled rows are hidden first, and the loop reactivates only as many as there are
        // entries. Rows left over from a longer previous list stay hidden.
        this.HideList();
        memberList.Clear();

        UIFleet2ManageMemberItem _Item;
        int _itemMax = 0;
        // Members are added before applicants, so applicant rows get the higher indices and names.
        this.memberList.AddRange(FleetMyData.Instance().memberList);
        this.memberList.AddRange(FleetDataManager.Instance.applyMemberList);
        int max =this.memberList.Count;
        for (int i = 0; i < max; i++)
        {
            // _itemMax always equals i here, so the pool key is the row position. A missing key
            // means the list is longer than any earlier one, and a new row is instantiated.
            if (!this.m_itemDic.TryGetValue(_itemMax, out _Item))
            {
                _Item = CreateItem();
            }            
            _Item.gameObject.SetActive(true);
            _Item.name = "member" + i;
            // Background alternates by row parity: even rows (0, 2, ...) get one sprite, odd rows
            // the other.
            _Item.m_background.spriteName = i % 2 == 0 ? "box_3" : "box_1";
            _Item.ShowInfo(this.memberList[i]);
            // Writing back adds newly created rows to the pool for the next redraw.
            this.m_itemDic[_itemMax] = _Item;
            _itemMax += 1;
        }
        // Re-lays out the grid after rows were shown, hidden or created.
        this.m_myGrid.Reposition();
    }
    private void HideList()
    {
        foreach (UIFleet2ManageMemberItem _Item in this.m_itemDic.Values)
        {
            _Item.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// new一条数据
    /// </summary>
    /// <returns></returns>
    private UIFleet2ManageMemberItem CreateItem()
    {
        // Instantiating the component clones its whole GameObject. The clone is moved to the
        // grid's layer so it renders with the grid, then parented under the grid.
        UIFleet2ManageMemberItem _Item = GameObject.Instantiate(this.m_memberPrefab) as UIFleet2ManageMemberItem;
        NGUITools.SetLayer(_Item.gameObject, this.m_myGrid.gameObject.layer);
        GameObjectTool.AttachToFatherWithRestore(_Item.gameObject, this.m_myGrid.gameObject);
        return _Item;
    }

    #region 事件响应
    /// <summary>
    /// 升级
    /// </summary>
    public void OnClickUpgrade()
    {
        LogManager.Log("点击->OnClickUpgrade");
        // The upgrade panel opens only when CheckPower(true) passes. Donating below has no such
        // check.
        if (FleetDataManager.Instance.CheckPower(true))
        {
            this.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIFleetUpgrade");
        }
    }
    /// <summary>
    /// 维护
    /// </summary>
    public void OnClickMaintain()
    {
        LogManager.Log("点击->OnClickMaintain");
        if (FleetDataManager.Instance.CheckPower(true))
        {
            this.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIFleetMaintain");
        }
    }
    /// <summary>
    /// 捐赠
    /// </summary>
    public void OnClickDonate()
    {
        LogManager.Log("点击->OnClickDonate");
        this.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIFleetDonate");
    }
    /// <summary>
    /// 舰队邮件
    /// </summary>
    public void OnClickGroupEmail()
    {
        LogManager.Log("点击->OnClickGroupEmail");
        if (FleetDataManager.Instance.CheckPower(true))
        {
        }
    }
    /// <summary>
    /// 士气
    /// </summary>
    public void OnClickMoralePopup()
    {
        // The return value is discarded here. The change request itself is sent from
        // OnMoralePopupChange.
        FleetDataManager.Instance.CheckPower(true);
    }
    /// <summary>
    /// 招募
    /// </summary>
    public void OnClickManagerPopup()
    {
        FleetDataManager.Instance.CheckPower(true);
    }
    /// <summary>
    /// 士气改变事件
    /// </summary>
    public void OnMoralePopupChange(string arg)
    {
        LogManager.Log("点击->OnMoralePopupChange");
        if (string.IsNullOrEmpty(arg))
        {
            return;
        }
        // The selected text is mapped back to its position, which is the morale index. An index
        // equal to the stored one means the popup only echoed the current value, so nothing is
        // sent. Example: with three worth values, picking the third gives index 2, and a request
        // goes out only if morale_index is not 2.
        int _index = this.m_moralePopup.items.IndexOf(arg);
        if (_index == FleetMyData.Instance().morale_index)
        {
            return;
        }
        // FleetMyData is not changed here. When EVENT_FLEET_DATA_UPDATE arrives, OnUpdateFleet
        // reselects the popup from the server's data.
        FleetDataManager.Instance.ReqChangeWorth(_index);
    }
    /// <summary>
    /// 权限改变事件
    /// </summary>
    public void OnManagePopupChange(string arg)
    {
        LogManager.Log("点击->OnManagePopupChange");
        if (string.IsNullOrEmpty(arg))
        {
            return;
        }
        // Uses the same index mapping as the morale popup. The index is then cast straight to
        // GroupJoinType, relying on the order built in InitManagePopup.
        int _index = this.m_managePopup.items.IndexOf(arg);
        if (_index == (int)FleetMyData.Instance().join_type)
        {
            return;
        }
        FleetDataManager.Instance.ReqChangeJoinStyle((zenvodor.app.team.GroupJoinType)_index);
    }
    #endregion

    #region 消息处理
    /// <summary>
    /// 舰队数据更新
    /// </summary>
    private object OnUpdateFleet(object pSender)
    {
        // Redraws only the settings and header values. Member rows are refreshed by their own
        // events.
        this.ShowFleetSet();
        this.ShowBaseInfo();
        return null;
    }
    /// <summary>
    /// 有人加入舰队消息
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    private object OnNoticeMemberJoin(object pSender)
    {
        this.ShowMemberList();
        return null;
    }
    /// <summary>
    /// 有人离开舰队消息
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    private object OnNoticeMemberKick(object pSender)
    {
        this.ShowMemberList();
        return null;
    }
    /// <summary>
    /// 成员权限改变
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    private object OnChangeMemberPower(object pSender)
    {
        FleetMemberInfo _FleetMemberInfo = pSender as FleetMemberInfo;
        if (_FleetMemberInfo != null)
        {
            // Only a change to the local player's own power affects this panel. Other members'
            // rows refresh themselves through their own subscription to the same event.
            if (_FleetMemberInfo.isSelf)
            {
                this.hasPower = FleetMyData.Instance().hasPower;
                this.ShowFleetSet();
            }
        }
        return null;  
    }

    /// <summary>
    /// 操作失败了,刷新界面
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    private object OnOperationError(object pSender)
    {
        // After a failed operation the panel may no longer match the server. Fleet data and the
        // applicant list are requested again, and the screen redraws when those replies arrive.
        FleetDataManager.Instance.ReqMyFleetData(false);
        this.ReqApplyList();
        FleetDataManager.Instance.DelApplyMemberInfo(0);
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

    /// <summary>
    /// 收到申请列表
    /// </summary>
    private object OnHandleMemberApplyList(object pSender)
    {
        zenvodor.protocol.ss2c.RepGroupApplyDataList data = pSender as zenvodor.protocol.ss2c.RepGroupApplyDataList;
        if (data == null)
        {
            return null;
        }
        // num is summed across replies until one arrives with is_over set, which ends a batch.
        this.callbackApplyCount =this.callbackApplyCount+ data.num;
        if (data.is_over != 0)
        {
            this.ShowMemberList();
            // A batch of 40 or more, the page size ReqApplyList asks for, is treated as a full
            // page, and the next page is requested 0.6 seconds later. Example: one reply with num
            // 40 and is_over 1 schedules another request; a batch of 25 does not.
            if (this.callbackApplyCount >= 40)
            {
                this.Invoke("ReqApplyList", 0.6f);
            }
            // Reset after each finished batch so the next batch counts from zero.
            this.callbackApplyCount = 0;
        }
        return null;
    }
    private void ReqApplyList()
    {
        // Asks for up to 40 applicants starting from last_list_id and cancels any pending delayed
        // call so the request is not repeated. Invoke refers to this method by its name string, so
        // renaming it breaks the delayed paging.
        this.callbackApplyCount = 0;
        FleetDataManager.Instance.ReqFleetApplyList(FleetDataManager.Instance.last_list_id, 40, false, false);
        this.CancelInvoke("ReqApplyList");
    }
    #endregion

}
