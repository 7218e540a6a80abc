/*
 * Initialization settings extending SDKInitInfo, with defaults for debug logging, orientation and
 * excess payment.
 */
using UnityEngine;

public class SDK4399InitInfo : SDKInitInfo
{
    public int popLogoStyle;
    public int popWinPosition;
    public bool isDebugEnable = true; //是否开启测试日志
    public int orientation = 6;
    public bool isSupportExcess = true; // 是否支持超额支付
    public string gameKey = "YOUR_4399_GAME_KEY"; //游戏唯一标识
}
