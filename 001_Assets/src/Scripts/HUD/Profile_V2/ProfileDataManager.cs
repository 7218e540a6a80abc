/*
 * Exposes the player's drive-skill levels and chosen race levels as reads and writes on the shared
 * DataUserInfo, and flags that a VIP activation effect should play. Nothing is cached here: every
 * property goes through DataUserManager's current user info, so the values always follow the user
 * data. The VIP flag is raised by the server's field-change event for Type_VIP, and this class
 * only ever sets it to true. The constructor stores the newest instance as Instance.
 */
using UnityEngine;
using zenvodor.app.unit;

/// <summary>
/// 角色档案数据：驾驶技能（反应、操控、漂移、双喷、极限喷射）的等级与出战时选用的等级，VIP激活动画的标志
/// </summary>
public class ProfileDataManager : DataUserBase
{
    private static ProfileDataManager m_Instance = null;
    public static ProfileDataManager Instance
    {
        get
        {
            return m_Instance;
        }
    }
    public ProfileDataManager()
    {
        m_Instance = this;
    }

    /// <summary> VIP等级变化后，打开贵族界面时要播放激活效果 </summary>
    public bool needPlayVipActivation = false;

    private void OnEnable()
    {
        // The event id is the base field-change id plus Type_VIP's number, which is the same
        // scheme DriveDataManager uses for the skill fields.
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)UnitModType.Type_VIP, OnVipLevelChange);
    }

    private void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)UnitModType.Type_VIP, OnVipLevelChange);
    }

    private object OnVipLevelChange(object pSender)
    {
        needPlayVipActivation = true;
        return null;
    }

    private DataUserInfo UserInfo
    {
        get { return DataUserManager.Singleton().GetUserInfo(); }
    }

    /// <summary>
    /// These setters write straight into DataUserInfo. Nothing is sent to the server from here.
    /// </summary>
    public byte select_reaction_level
    {
        get { return UserInfo.select_reaction_level; }
        set { UserInfo.select_reaction_level = value; }
    }

    public byte select_control_level
    {
        get { return UserInfo.select_control_level; }
        set { UserInfo.select_control_level = value; }
    }

    public byte select_drift_level
    {
        get { return UserInfo.select_drift_level; }
        set { UserInfo.select_drift_level = value; }
    }

    public byte select_injection_two_level
    {
        get { return UserInfo.select_injection_two_level; }
        set { UserInfo.select_injection_two_level = value; }
    }

    public byte select_injection_ultimate_level
    {
        get { return UserInfo.select_injection_ultimate_level; }
        set { UserInfo.select_injection_ultimate_level = value; }
    }

    /// <summary> 驾驶技能的等级 </summary>
    public byte GetDriveLevel(uint vDriveType)
    {
        // vDriveType is a 0-based DriveType value, not the 1-based config type that ReqDriveLevel
        // takes. Any value outside the five skills, such as EDRIVE_INVALID, returns 0.
        switch ((DriveType)vDriveType)
        {
            case DriveType.DT_REPONSE:
                return UserInfo.reaction_level;
            case DriveType.DT_CONTROL:
                return UserInfo.control_level;
            case DriveType.DT_DRIFT:
                return UserInfo.drift_level;
            case DriveType.DT_DOUBLE_INJECTION:
                return UserInfo.injection_two_level;
            case DriveType.DT_EXTREME_INJECTION:
                return UserInfo.injection_ultimate_level;
        }
        return 0;
    }

    /// <summary> 驾驶技能出战时选用的等级 </summary>
    public byte GetSelectDriveLevel(int vDriveType)
    {
        // This uses the same mapping as GetDriveLevel but reads the selected levels. It takes an
        // int, so GetDriveType's result can be passed straight in.
        switch ((DriveType)vDriveType)
        {
            case DriveType.DT_REPONSE:
                return select_reaction_level;
            case DriveType.DT_CONTROL:
                return select_control_level;
            case DriveType.DT_DRIFT:
                return select_drift_level;
            case DriveType.DT_DOUBLE_INJECTION:
                return select_injection_two_level;
            case DriveType.DT_EXTREME_INJECTION:
                return select_injection_ultimate_level;
        }
        return 0;
    }

    /// <summary> 角色属性类型对应的驾驶技能类型 </summary>
    public int GetDriveType(UnitModType vModType)
    {
        // Unrelated field types such as Type_VIP give EDRIVE_INVALID. GetDriveLevel and
        // GetSelectDriveLevel both turn that value into 0.
        switch (vModType)
        {
            case UnitModType.Type_React:
                return (int)DriveType.DT_REPONSE;
            case UnitModType.Type_Handle:
                return (int)DriveType.DT_CONTROL;
            case UnitModType.Type_Slide:
                return (int)DriveType.DT_DRIFT;
            case UnitModType.Type_Two_Jet:
                return (int)DriveType.DT_DOUBLE_INJECTION;
            case UnitModType.Type_Ult_Jet:
                return (int)DriveType.DT_EXTREME_INJECTION;
        }
        return (int)DriveType.EDRIVE_INVALID;
    }
}
