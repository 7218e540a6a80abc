/*
 * Sends drive-skill upgrade requests and turns the server's character-field changes into a UI
 * refresh. While the component is enabled, it listens on one event id for each UnitModType value
 * from Type_React through Type_Ult_Jet. Each id is the base field-change id plus that type's
 * number. Any of these events raises USER_UPDATE_DRIVE_LV. The constructor stores the newest
 * instance as Instance.
 */
using UnityEngine;
using zenvodor.app.unit;

/// <summary>
/// 驾驶技能升级：发出升级请求，角色的技能等级改变后通知界面
/// </summary>
public class DriveDataManager : DataUserBase
{
    private static DriveDataManager m_Instance = null;
    public static DriveDataManager Instance
    {
        get
        {
            return m_Instance;
        }
    }
    public DriveDataManager()
    {
        m_Instance = this;
    }

    private void OnEnable()
    {
        // The loop covers every UnitModType number between Type_React and Type_Ult_Jet inclusive,
        // so those drive fields must stay in that contiguous range.
        for (uint i = (uint)UnitModType.Type_React; i <= (uint)UnitModType.Type_Ult_Jet; ++i)
            RegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + i, OnHandleDriveLevelChange);
    }

    private void OnDisable()
    {
        for (uint i = (uint)UnitModType.Type_React; i <= (uint)UnitModType.Type_Ult_Jet; ++i)
            UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + i, OnHandleDriveLevelChange);
    }

    /// <summary> 请求把技能（配置类型vType，从1起）从vLevel升一级 </summary>
    public void ReqDriveLevel(uint vType, uint vLevel)
    {
        zenvodor.protocol.c2ss.ReqDriveLevel req = new zenvodor.protocol.c2ss.ReqDriveLevel();
        req.opt_type = DriveLevelOptType.DLOT_UPGRADE;
        // Config types count from 1 and are shifted down, so vType 1 is sent as DriveType value 0.
        // The level sent is the target level, so vLevel 3 is sent as 4.
        req.drive_type = (DriveType)(vType - 1);
        req.level = (byte)(vLevel + 1);
        req.ToBin();
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_DRIVE_LEVEL, req);
    }

    // 服务器在升级结果之后改写角色的技能等级字段（DataUserInfo已记下新等级）
    private object OnHandleDriveLevelChange(object pSender)
    {
        SendEvent(GameEvent.EventUserOpt.USER_UPDATE_DRIVE_LV);
        return null;
    }
}
