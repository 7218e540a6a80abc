/*
 * Belravel SDK start-up settings: app id, key and mode flags.
 */
using UnityEngine;

public class SDKBelravelInitInfo : SDKInitInfo
{
	public string appID;
	public string appKey;
	public bool isDebugMode = false;
	public int screenOrientation = 0;    // 0: 横屏
	public bool isAutoLogin = false;
}
