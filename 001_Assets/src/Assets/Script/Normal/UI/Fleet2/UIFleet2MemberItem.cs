/*
 * Shows one member in the fleet member list: portrait, leader mark, name, points, and either a
 * kick or a leave button depending on whether the row is the local player. Points use the member's
 * integer only when FleetDataManager reports the same period, otherwise 0. While enabled, the row
 * listens for the portrait-loaded event and swaps in the loaded picture.
 */
using UnityEngine;

public class UIFleet2MemberItem : Controller
{
    ///是否队长
    public UISprite m_leader;
    ///玩家头像
    public UITexture m_playerTexture;
    ///玩家姓名
    public UILabel m_txt_name;
    ///玩家积分
    public UILabel m_txt_point;
    ///踢出队伍和离开队伍的按钮
    public UIButton m_btn_kick;
    public UIButton m_btn_out;
  
    /// <summary>
    /// Holds FleetDataManager.isSamePeriod as of the last ShowInfo call.
    /// </summary>
    public bool isSame;
    private FleetMemberInfo m_memberInfo = null;

    #region 系统函数
    void Start()
    {
    }
    void OnEnable()
    {
        this.RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, this.OnHandleLoadedPortrait);
    }

    void OnDisable()
    {
        this.UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }

    #endregion


    public void ShowInfo(FleetMemberInfo data)
    {
        this.m_memberInfo = data;
        if (this.m_memberInfo != null)
        {
            this.SetPortraitWithPic();
            this.m_leader.gameObject.SetActive(this.m_memberInfo.isLeader);
            this.m_txt_name.text = this.m_memberInfo.name;
            this.isSame = FleetDataManager.Instance.isSamePeriod;
            // Example: with isSamePeriod false, a member whose integer is 350 shows 0.
            this.m_txt_point.text = this.isSame ? this.m_memberInfo.integer.ToString() : "0";
            // bo is true for other players. Those rows show kick and the local player's row shows
            // leave, never both.
            bool bo = this.m_memberInfo.char_idx != DataUserManager.Singleton().GetUserInfo().ID;
            this.m_btn_kick.gameObject.SetActive(bo);
            this.m_btn_out.gameObject.SetActive(!bo);
        }
    }
    /// <summary>
    /// 查看详细信息
    /// </summary>
    public void OnClickItem()
    {
        ShowUIInfo _info = new ShowUIInfo();
        _info.UIName = "UIPlayerDetailInfo";
        _info.pSender = m_memberInfo.char_idx;
        this.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, _info);
    }
    /// <summary>
    /// 踢出队伍
    /// </summary>
    public void OnClickKick()
    {
    }
    public void OnClickQuitTeam() { }


    #region 图片相关
    private void SetPortraitWithPic()
    {
        // Shows whatever the loader returns right away. OnHandleLoadedPortrait replaces it once
        // the portrait-loaded event fires.
        this.m_playerTexture.mainTextureUnconvertedMaterial = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(m_memberInfo.avatar_idx);
    }
    private object OnHandleLoadedPortrait(object vArg)
    {
        if (this.m_memberInfo == null)
        {
            return null;
        }
        // The event argument is ignored. Each enabled row re-reads its own avatar by id, so one
        // load event refreshes every row whose portrait is now available.
        Texture2D _pic = GetPortraitFile.Singleton().GetWithId(this.m_memberInfo.avatar_idx);
        LogManager.Log("OnHandleLoadedPortrait:" + _pic);
        if (_pic != null)
        {
            this.m_playerTexture.mainTextureUnconvertedMaterial = _pic;
        }
        return null;
    }
    #endregion
}
