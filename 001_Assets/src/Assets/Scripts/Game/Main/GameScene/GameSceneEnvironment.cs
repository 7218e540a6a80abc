using UnityEngine;

/// <summary>
/// 地图天气：放在地图预制上，GameSceneMainGame 初始化关卡时按等级（0 无，最高 5）开启雨、雪。
/// </summary>
public class GameSceneEnvironment : MonoBehaviour
{
    /// <summary>
    /// Rain and snow levels: 0 turns the effect off, and 5 is the highest.
    /// </summary>
    public int RainLevel = 0;
    public int SnowLevel = 0;
    public bool IsNight = false;
}
