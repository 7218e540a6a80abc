/*
 * Holds the seven flags that SDK360.Login passes to doSdkLogin, with the defaults used when a
 * caller leaves them unchanged.
 */
using UnityEngine;

public class SDK360LoginParams : SDKLoginParams
{
    public bool isLandScape = true;
    public bool isShowClose = true;
    public bool isSupportOffline = false;
    public bool isShowSwitchButton = true;
    public bool isHideWellcome = true;

    public bool isAutoLoginHideUI = false;
    public bool isShowDlgOnFailedAutoLogin = true;
}
