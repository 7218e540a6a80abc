using UnityEngine;
using zenvodor.app.unit;
using static zenvodor.protocol.ss2c;

/// <summary>
/// 驾驶技能升级：发出升级请求，升级成功后更新角色的技能等级并通知界面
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
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_DRIVE_RESULT, OnHandleDriveResult);
    }

    private void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_DRIVE_RESULT, OnHandleDriveResult);
    }

    /// <summary> 请求把技能（配置类型vType，从1起）从vLevel升一级 </summary>
    public void ReqDriveLevel(uint vType, uint vLevel)
    {
        zenvodor.protocol.c2ss.ReqDriveLevel req = new zenvodor.protocol.c2ss.ReqDriveLevel();
        req.opt_type = DriveLevelOptType.DLOT_UPGRADE;
        req.drive_type = (DriveType)(vType - 1);
        req.level = (byte)(vLevel + 1);
        req.ToBin();
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_DRIVE_LEVEL, req);
    }

    private object OnHandleDriveResult(object pSender)
    {
        RepDriveResult rep = pSender as RepDriveResult;
        if (rep == null || rep.opt_type != DriveLevelOptType.DLOT_UPGRADE || rep.result != DriveResultType.DRT_SUCCESS)
            return null;
        DataUserInfo userInfo = DataUserManager.Singleton().GetUserInfo();
        byte level = (byte)rep.level;
        switch (rep.drive_type)
        {
            case DriveType.DT_REPONSE:
                userInfo.reaction_level = level;
                break;
            case DriveType.DT_CONTROL:
                userInfo.control_level = level;
                break;
            case DriveType.DT_DRIFT:
                userInfo.drift_level = level;
                break;
            case DriveType.DT_DOUBLE_INJECTION:
                userInfo.injection_two_level = level;
                break;
            case DriveType.DT_EXTREME_INJECTION:
                userInfo.injection_ultimate_level = level;
                break;
        }
        SendEvent(GameEvent.EventUserOpt.USER_UPDATE_DRIVE_LV);
        return null;
    }
}
