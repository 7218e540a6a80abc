/*
 * Drives the client self-update check and passes download progress and state from the native SDK
 * on to the game as events. OnEnable and OnDisable register and remove the two request handlers. A
 * check that goes through WGCheckNeedUpdate shows a transparent loading overlay with a 25-second
 * timeout. The matching SDK callback cancels that timeout, splits the result string on
 * TencentUserDataMgr.KSPERATOR, and then shows either a tip or the UIClientUpdate screen. The
 * download callbacks parse their strings the same way into public fields, then forward the values
 * through reused arrays and info objects.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System;

public class TencentUpdateApkMgr : Controller
{
    public class DownloadAppStateChangedInfo
    {
        public DownloadSDKTaskState state;
        public int errorCode;
        public string errorMsg;
    }
    public class DownloadYYBStateChangedInfo
    {
        public string url;
        public DownloadSDKTaskState state;
        public int errorCode;
        public string errorMsg;
    }
    /// <summary>
    /// Set in Awake, so Singleton() returns null until an instance has awoken, and the most
    /// recently awoken instance replaces any earlier one.
    /// </summary>
    private static TencentUpdateApkMgr m_Instance;


    //clientupdate

    public long newApkSize;
    public string newFeature;
    public long patchSize;
    public TMSelfUpdateState status;
    public string updateDownloadUrl;
    public TMSelfUpdateMethod updateMethod;

    //downloadapp
    public long[] AppProgressChanged = new long[2];
    public long receiveDataLen;
    public long totalDataLen;
    public DownloadAppStateChangedInfo m_DownloadAppStateChangedInfo;

    //downloadyyb

    public string YYB_url;
    public long YYB_receiveDataLen;
    public long YYB_totalDataLen;
    public long[] YYBProgressChange = new long[2];
    public DownloadYYBStateChangedInfo m_DownloadYYBStateChangedInfo;
    public static TencentUpdateApkMgr Singleton()
    {
        return m_Instance;
    }

    void Awake()
    {
        m_Instance = this;
    }

    //=============================================
    void OnEnable()
    {
        RegistEvent(GameEvent.EventTencent.Event_Tencent_REQ_UPDATE_APK, OnHandleReqUpdateApk);
        RegistEvent(GameEvent.SysEvent.EVENT_SYS_UPDATE_CLIENT, OnHandleUpdateClient);
    }
    void OnDisable()
    {
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REQ_UPDATE_APK, OnHandleReqUpdateApk);
        UnRegistEvent(GameEvent.SysEvent.EVENT_SYS_UPDATE_CLIENT, OnHandleUpdateClient);
    }
    //客户端版本过低的提示点了更新: 腾讯更新(检查更新后打开更新界面), 否则打开更新地址
    object OnHandleUpdateClient(object arg)
    {
        // The config flag picks the path. The Tencent path goes through WGCheckNeedUpdate so that
        // the loading overlay and its timeout apply.
        if (DataConfigAppMaster.Singleton().m_Info.UpdateClientByTencent)
        {
            WGCheckNeedUpdate();
        }
        else
        {
            DataConfigAppMaster.Singleton().UpdateClientByYW();
        }
        return null;
    }
    //=============================================
    object OnHandleReqUpdateApk(object arg)
    {
        // Calls the platform directly, so this request shows no loading overlay and sets no
        // timeout, unlike WGCheckNeedUpdate.
        TencentPlatform_Android.Singleton().WGCheckNeedUpdate();
        return null;
    }


    // Use this for initialization
    void Start()
    {

    }

    public void WGCheckNeedUpdate()
    {
        TencentPlatform_Android.Singleton().WGCheckNeedUpdate();

        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_LOADING_TRANSPARENT);
        // Hides the overlay after 25 seconds if no check callback arrives. Invoke and CancelInvoke
        // look the method up by its name string, so renaming HideLoading means changing both
        // strings.
        Invoke("HideLoading", 25);
    }

    void HideLoading()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_TRANSPARENT, -1f);
    }


    /// <summary>
    /// Expects six fields: new APK size, feature text, patch size, status, download URL and update
    /// method. A wrong count is only logged and parsing goes on, so fewer fields make the indexing
    /// below throw, and a non-numeric size or enum field makes long.Parse or int.Parse throw.
    /// </summary>
    void U3DTencentSDKAppCommunicate_WGCheckNeedUpdateCallBack(string vStr)
    {
        // Cancelling first stops the pending timeout from firing again after the overlay has
        // already been hidden here.
        CancelInvoke("HideLoading");
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_TRANSPARENT, -1f);

        string[] resultArray = Regex.Split(vStr, TencentUserDataMgr.KSPERATOR, RegexOptions.Singleline);
        if (resultArray.Length != 6)
        {
            LogManager.LogError("resultArray.Length  != 6 :" + vStr);
        }

        newApkSize = long.Parse(resultArray[0]);
        newFeature = resultArray[1];
        patchSize = long.Parse(resultArray[2]);
        status = (TMSelfUpdateState)int.Parse(resultArray[3]);
        updateDownloadUrl = resultArray[4];
        updateMethod = (TMSelfUpdateMethod)int.Parse(resultArray[5]);

        // The two check-failure statuses show a tip with the status appended and stop. STATUS_OK
        // and every other status fall through.
        switch (status)
        {
            case TMSelfUpdateState.STATUS_OK:
                break;
            case TMSelfUpdateState.STATUS_CHECKUPDATE_RESPONSE_IS_NULL:
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("UIClientUpdate_7") + status, new string[] { Localization.Get("UITIP_WTF") }, null, null, null, true, true));
                return;
            case TMSelfUpdateState.STATUS_CHECKUPDATE_FAILURE:
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("UIClientUpdate_7") + status, new string[] { Localization.Get("UITIP_WTF") }, null, null, null, true, true));
                return;
        }

        // Only an OK status inspects the method: NoUpdate shows a tip, Normal and ByPatch go on to
        // the UI, and any other method shows a tip with the method appended. A status that is
        // neither OK nor one of the two failures skips this check and still opens the UI.
        if (status == TMSelfUpdateState.STATUS_OK)
        {
            switch (updateMethod)
            {
                case TMSelfUpdateMethod.UpdateMethod_NoUpdate:
                    SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("UIClientUpdate_8"), new string[] { Localization.Get("UITIP_WTF") }, null, null, null, true, true));
                    return;
                case TMSelfUpdateMethod.UpdateMethod_Normal:
                case TMSelfUpdateMethod.UpdateMethod_ByPatch:
                    break;
                default:
                    SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("UIClientUpdate_7") + updateMethod, new string[] { Localization.Get("UITIP_WTF") }, null, null, null, true, true));
                    return;
            }
        }


        ShowUIInfo sui = new ShowUIInfo();
        sui.UIName = "UIClientUpdate";
        // The update screen receives patch size, APK size, status and method, but not the feature
        // text or the URL.
        sui.pSender = new UIClientUpdateInfo(patchSize, newApkSize, status, updateMethod);
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, sui);
    }


    /// <summary>
    /// Expects two fields, received then total. For example, "1024", separator, "4096" stores and
    /// sends {1024, 4096}.
    /// </summary>
    void U3DTencentSDKAppCommunicate_OnDownloadAppProgressChangedCallBack(string vStr)
    {
        string[] resultArray = Regex.Split(vStr, TencentUserDataMgr.KSPERATOR, RegexOptions.Singleline);
        if (resultArray.Length != 2)
        {
            LogManager.LogError("resultArray.Length  != 2 :" + vStr);
        }
        receiveDataLen = long.Parse(resultArray[0]);
        totalDataLen = long.Parse(resultArray[1]);

        AppProgressChanged[0] = receiveDataLen;
        AppProgressChanged[1] = totalDataLen;
        SendEvent(GameEvent.EventTencent.Event_Tencent_DOWNLOAD_APP_PROGRESS_CHANGED, AppProgressChanged);
    }

    void U3DTencentSDKAppCommunicate_OnDownloadAppStateChangedCallBack(string vStr)
    {
        string[] resultArray = Regex.Split(vStr, TencentUserDataMgr.KSPERATOR, RegexOptions.Singleline);
        if (resultArray.Length != 3)
        {
            LogManager.LogError("resultArray.Length  != 3 :" + vStr);
        }

        // Created on the first callback and reused after that. Every state event carries this same
        // object, whose fields are overwritten by later callbacks.
        if (m_DownloadAppStateChangedInfo == null)
        {
            m_DownloadAppStateChangedInfo = new DownloadAppStateChangedInfo();
        }
        // Field order is state, error code, message. The state integer is cast to
        // DownloadSDKTaskState without a range check.
        m_DownloadAppStateChangedInfo.state = (DownloadSDKTaskState)int.Parse(resultArray[0]);
        m_DownloadAppStateChangedInfo.errorCode = int.Parse(resultArray[1]);
        m_DownloadAppStateChangedInfo.errorMsg = resultArray[2];
        SendEvent(GameEvent.EventTencent.Event_Tencent_DOWNLOAD_APP_STATE_CHANGED, m_DownloadAppStateChangedInfo);
    }

    /// <summary>
    /// Expects three fields: URL, received, total. The URL is kept only in YYB_url and is not part
    /// of the sent array.
    /// </summary>
    void U3DTencentSDKAppCommunicate_OnDownloadYYBProgressChangedCallBack(string vStr)
    {
        string[] resultArray = Regex.Split(vStr, TencentUserDataMgr.KSPERATOR, RegexOptions.Singleline);
        if (resultArray.Length != 3)
        {
            LogManager.LogError("resultArray.Length  != 3 :" + vStr);
        }

        YYB_url = resultArray[0];
        YYB_receiveDataLen = long.Parse(resultArray[1]);
        YYB_totalDataLen = long.Parse(resultArray[2]);

        YYBProgressChange[0] = YYB_receiveDataLen;
        YYBProgressChange[1] = YYB_totalDataLen;
        SendEvent(GameEvent.EventTencent.Event_Tencent_DOWNLOAD_YYB_PROGRESS_CHANGED, YYBProgressChange);
    }

    /// <summary>
    /// Expects four fields: URL, state, error code, message. As with the app state, the info object
    /// is built once and reused for each event.
    /// </summary>
    void U3DTencentSDKAppCommunicate_OnDownloadYYBStateChangedCallBack(string vStr)
    {
        string[] resultArray = Regex.Split(vStr, TencentUserDataMgr.KSPERATOR, RegexOptions.Singleline);
        if (resultArray.Length != 4)
        {
            LogManager.LogError("resultArray.Length  != 4 :" + vStr);
        }
        if (m_DownloadYYBStateChangedInfo == null)
        {
            m_DownloadYYBStateChangedInfo = new DownloadYYBStateChangedInfo();
        }
        m_DownloadYYBStateChangedInfo.url = resultArray[0];
        m_DownloadYYBStateChangedInfo.state = (DownloadSDKTaskState)int.Parse(resultArray[1]);
        m_DownloadYYBStateChangedInfo.errorCode = int.Parse(resultArray[2]);
        m_DownloadYYBStateChangedInfo.errorMsg = resultArray[3];
        SendEvent(GameEvent.EventTencent.Event_Tencent_DOWNLOAD_YYB_STATE_CHANGED, m_DownloadYYBStateChangedInfo);
    }
}
