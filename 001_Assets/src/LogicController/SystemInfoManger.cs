using UnityEngine;

/// <summary>
/// 设备信息 (登录时上报)
/// </summary>
public class SystemInfoManger
{
    public static string DeviceModel()
    {
        return SystemInfo.deviceModel;
    }
}
