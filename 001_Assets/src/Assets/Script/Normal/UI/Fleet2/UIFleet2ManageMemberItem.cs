/*
 * Shows one row of the management list, for either a current member or a pending applicant, and
 * turns its buttons into requests on FleetDataManager. ShowInfo looks the character up in
 * FleetMyData to decide the row's state. No match means an applicant, so the handle button offers
 * approval; otherwise it offers leaving for the local player and kicking for anyone else.
 * OnClickHandle follows the same split. While enabled, the row listens for donation and
 * power-change events and redraws itself when the event's member is its own.
 */
using UnityEngine;

public class UIFleet2ManageMemberItem : Controller
{
    /// <summary>
    /// Icon sprite names for the handle button, chosen in ShowInfo: icon_verify for an applicant,
    /// icon_kick for another member, icon_leave for the local player.
    /// </summary>
    private const string icon_verify = "icon_2";
    private const string icon_kick = "icon_4";
    private const string icon_leave = "icon_3";
    public UISprite m_background;
    ///舰队头像
    public UITexture m_playerPic;
    ///姓名
    public UILabel m_txt_name;
    ///职位
    public UILabel m_txt_title;
    ///积分
    public UILabel m_txt_point;
    ///是否队长标志
    public UIButton m_btn_leader;
    ///提升职位
    public UIButton m_btn_Manage;
    /// 踢人/离队
    public UIButton m_btn_handle;
    ///发送邮件
    public UIButton m_btn_email;
    #region 变量

    private bool m_isManager = false;
    
    /// <summary>
    /// The entry last passed to ShowInfo. The click handlers and OnUpdateMember read it, so
    /// ShowInfo must have run with a non-null entry before any of them.
    /// </summary>
    private FleetMemberInfo m_memberInfo = null;
    #endregion

    #region 系统函数
    void Start()
    {
        this.m_btn_email.gameObject.SetActive(false);
    }
    void OnEnable()
    {
        this.RegistEvent(GameEvent.EventFleet.EVENT_FLEET_MEMBER_DONATE, this.OnUpdateMember);
        this.RegistEvent(GameEvent.EventFleet.EVENT_FLEET_CHANG_EMEMBER_POWER, this.OnUpdateMember);
    }
    void OnDisable()
    {
        this.UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_MEMBER_DONATE, this.OnUpdateMember);
        this.UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_CHANG_EMEMBER_POWER, this.OnUpdateMember);
    }
    #endregion

    public void ShowInfo(FleetMemberInfo data)
    {
        this.m_memberInfo = data;
        // A null entry leaves the previous display in place.
        if (this.m_memberInfo != null)
        {
            this.SetPortraitWithPic();
            this.m_isManager = FleetMyData.Instance().hasPower;
            this.m_btn_leader.gameObject.SetActive(this.m_memberInfo.isLeader);
            this.m_txt_name.text = this.m_memberInfo.name;
            // The title comes from the config entry matching the member's integer value. The
            // result is used without a null check, so GetInfoByValue must return an entry.
            TitleConfigInfo _info = DataConfigTitle.Singleton().GetInfoByValue(this.m_memberInfo.integer);
            this.m_txt_title.text = _info.name;
            this.m_txt_point.text = this.m_memberInfo.alms_funds.ToString();
            // The manage button is activated first because GetComponentInChildren skips inactive
            // objects. Its sprite is then dimmed to 0.3 alpha for members without power, and the
            // button stays shown only if isMember.
            this.m_btn_Manage.gameObject.SetActive(true);
            UISprite _lbl = this.m_btn_Manage.GetComponentInChildren<UISprite>();
            _lbl.alpha = this.m_memberInfo.hasPower ? 1:0.3f;
            this.m_btn_Manage.gameObject.SetActive(this.m_memberInfo.isMember);
            // The handle icon is the UISprite on the handle button's first child.
            UISprite powerStatic = this.m_btn_handle.transform.GetChild(0).GetComponent<UISprite>();
            // No member data in FleetMyData means this row is an applicant.
            if (FleetMyData.Instance().GetMemberData(this.m_memberInfo.char_idx) == null)
            {
                powerStatic.spriteName = UIFleet2ManageMemberItem.icon_verify;
            }
            else
            {
                if (this.m_memberInfo.isSelf)
                {
                    powerStatic.spriteName = UIFleet2ManageMemberItem.icon_leave;
                }
                else
                {
                    powerStatic.spriteName = UIFleet2ManageMemberItem.icon_kick;
                }
            }
            // Resizes the sprite to the native size of whichever icon was just set.
            powerStatic.MakePixelPerfect();
        }
    }
    private void SetPortraitWithPic()
    {
        this.m_playerPic.mainTextureUnconvertedMaterial = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(m_memberInfo.avatar_idx);
    }
    private object OnHandleLoadedPortrait(object vArg)
    {
        if (this.m_memberInfo == null)
        {
            return null;
        }
        // Re-reads the portrait by avatar id and assigns it only when found, so a missing picture
        // keeps the current texture.
        Texture2D _pic = GetPortraitFile.Singleton().GetWithId(this.m_memberInfo.avatar_idx);
        LogManager.Log("OnHandleLoadedPortrait:" + _pic);
        if (_pic != null)
        {
            this.m_playerPic.mainTextureUnconvertedMaterial = _pic;
        }
        return null;
    }

    /// <summary>
    /// 查看详细信息
    /// </summary>
    public void OnClickItem()
    {
        ShowUIInfo _info = new ShowUIInfo();
        _info.UIName = "UIPlayerDetailInfo";
        _info.pSender = this.m_memberInfo.char_idx;
        this.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, _info);
    }
    /// <summary>
    /// 调整权限
    /// </summary>
    public void OnClickManage()
    {
        // The local player cannot change their own power.
        if (this.m_memberInfo.isSelf)
        {
            return;
        }
        // Toggles power: a member with power is set to normal, one without to advanced. Nothing
        // changes locally until the reply event reaches OnUpdateMember.
        if (this.m_memberInfo.hasPower)
        {
            FleetDataManager.Instance.ReqChangeMemberPower(this.m_memberInfo.char_idx, this.m_memberInfo.pos, zenvodor.app.team.PurviewType.PT_NORMAL);
        }
        else
        {
            FleetDataManager.Instance.ReqChangeMemberPower(this.m_memberInfo.char_idx, this.m_memberInfo.pos, zenvodor.app.team.PurviewType.PT_ADVANCED);
        }

    }
    /// <summary>
    /// 处理点击
    /// </summary>
    public void OnClickHandle()
    {
        // The self check comes first, so the local player's row always leaves the fleet, even
        // though that player also has member data.
        if (this.m_memberInfo.isSelf)
        {
            FleetDataManager.Instance.ReqLeaveFleet();
            return;
        }
        // A row with no member data is an applicant and gets approved; an existing member is
        // kicked.
        if (FleetMyData.Instance().GetMemberData(this.m_memberInfo.char_idx) == null)
        {
            FleetDataManager.Instance.ReqCheckPassJoinFleet(this.m_memberInfo.char_idx);
        }
        else
        {
            FleetDataManager.Instance.ReqKickMember(this.m_memberInfo.char_idx);
        }
    }
    /// <summary>
    /// 发送邮件
    /// </summary>
    public void OnClickEmail()
    {
    }
    /// <summary>
    /// 成员信息数据刷新 （修改操作需要消息返回后成员数据才会更新）
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    private object OnUpdateMember(object pSender)
    {
        FleetMemberInfo _data = pSender as FleetMemberInfo;
        if (_data != null)
        {
            // Events go to every enabled row; only the row whose char_idx matches redraws, taking
            // the event's entry as its new data.
            if (_data.char_idx == this.m_memberInfo.char_idx)
            {
                this.ShowInfo(_data);
            }
        }
        return null;
    }
}
