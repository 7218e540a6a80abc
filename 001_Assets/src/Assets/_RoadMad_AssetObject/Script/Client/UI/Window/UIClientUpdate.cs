/*
 * Drives the client update window. ShowUI fills the hint and the two size labels from a
 * UIClientUpdateInfo passed in as sender. The two update buttons either hand off to
 * DataConfigAppMaster.UpdateClientByYW or, when UpdateClientByTencent is set, start a platform
 * download depending on the static download phase. The phase and update type are static, so they
 * outlive the window and survive reopening. The four download events registered in OnEnable move
 * the phase between None, DownLoading and DownLoaded and refresh the sliders and labels. The
 * update and close buttons consult that phase, so during a download they show a tip instead of
 * acting.
 */
using UnityEngine;

/// <summary>
/// 客户端更新界面
/// </summary>
public class UIClientUpdate : UIBase
{

    /// <summary>
    /// 下载阶段
    /// </summary>
    public enum DownLoadPhase { None = 0, DownLoading, DownLoaded };

    /// <summary>
    /// 更新类型
    /// </summary>
    public enum UpdateType { None = 0, SaveUpdate,NormalUpdate,YYBUpdate };


    /// <summary>
    /// 应用宝更新标签
    /// </summary>
    public UILabel m_YYBUpdateLabel;

    /// <summary>
    /// 应用宝更新按钮
    /// </summary>
    public UIButton m_YYBUpdateButton;

    /// <summary>
    /// 更新提示标签
    /// </summary>
    public UILabel m_UpdateHint;

    /// <summary>
    /// 常规更新标签
    /// </summary>
    public UILabel m_NormalUpdateLabel;

    /// <summary>
    /// 常规更新按钮
    /// </summary>
    public UIButton m_NormalUpdateButton;

    /// <summary>
    /// 常规更新下载进度
    /// </summary>
    public UISlider m_DownLoadNormalProgress;

    /// <summary>
    /// 应用宝更新下载进度
    /// </summary>
    public UISlider m_DownLoadYYBProgress;

    /// <summary>
    /// 更新文件信息
    /// </summary>
    public static UIClientUpdateInfo m_Info;

    /// <summary>
    /// 更新类型
    /// </summary>
    public static UpdateType m_UpdateType = UpdateType.None;

    /// <summary>
    /// 下载阶段
    /// </summary>
    public static DownLoadPhase m_DownLoadPhase = DownLoadPhase.None;

    /// <summary>
    /// 应用更新进度
    /// </summary>
    public long[] AppProgressChanged;

    /// <summary>
    /// 下载应用状态信息
    /// </summary>
    public TencentUpdateApkMgr.DownloadAppStateChangedInfo m_DownloadAppStateChangedInfo;

    /// <summary>
    /// 下载应用宝状态信息
    /// </summary>
    private TencentUpdateApkMgr.DownloadYYBStateChangedInfo m_DownloadYYBStateChangedInfo;

    /// <summary>
    /// 界面加载
    /// </summary>
    void Start()
    {
        // Shows with a null sender, so m_Info keeps whatever an earlier ShowUI call stored; if
        // none ever did, it stays null and the size labels are left untouched.
        ShowUI(null);
    }

    /// <summary>
    /// 当前帧更新
    /// </summary>
    void Update()
    {

    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
        // Falls back to an info built from null so the hint label still gets a value when the app
        // master config has no info.
        var updateClientLabel = DataConfigAppMaster.Singleton().m_Info;
        if (null == updateClientLabel)
        {
            updateClientLabel = new DataConfigAppMasterInfo(null);
        }

        m_UpdateHint.text = updateClientLabel.UpdateClientHint;

        // Only a UIClientUpdateInfo sender replaces the stored info; any other sender, including
        // the null from Start, keeps the previous one.
        if (pSender as UIClientUpdateInfo != null)
        {
            // Phase and type are reset only the first time info arrives; later calls keep them, so
            // a download started earlier still reads as in progress.
            if (m_Info == null)
            {
                m_UpdateType = UpdateType.None;
                m_DownLoadPhase = DownLoadPhase.None;
            }
            m_Info = pSender as UIClientUpdateInfo;
        }

        if (m_Info != null)
        {
            LogManager.Log("SaveUpdateSize:"+m_Info.m_SaveUpdateSize+ " NormalUpdateSize" + m_Info.m_NormalUpdateSize);

            // A SaveUpdate size below one byte falls back to the normal size, e.g. 0 with a normal
            // size of 52428800 makes both labels show 50MB.
            if (m_Info.m_SaveUpdateSize < 1)
            {
                m_Info.m_SaveUpdateSize = m_Info.m_NormalUpdateSize;
            }
            m_YYBUpdateLabel.text = Localization.Get("UIClientUpdate_0") + "(" + GetMBFromB(m_Info.m_SaveUpdateSize) + "MB)";
            m_NormalUpdateLabel.text = Localization.Get("UIClientUpdate_1") + "(" + GetMBFromB(m_Info.m_NormalUpdateSize) + "MB)";
        }


    }
    /// <summary>
    /// 点击应用宝下载
    /// </summary>
    public void OnClickSaveUpdateButton()
    {
        // Without platform-routed updates the whole update goes to UpdateClientByYW and no phase
        // checks apply.
        if (DataConfigAppMaster.Singleton().m_Info.UpdateClientByTencent)
        {
            // A transparent loading overlay is shown for one second on every click, whatever the
            // phase.
            ClickUpdate();

            switch (m_DownLoadPhase)
            {
                case DownLoadPhase.None:
                    // If the YYB app is installed the SaveUpdate starts at once; otherwise a
                    // two-button tip asks the user and OnInstallYYBCallBack decides.
                    if (TencentPlatform_Android.Singleton().WGCheckYYBInstalled())
                    {
                        TencentPlatform_Android.Singleton().WGStartSaveUpdate();
                        m_UpdateType = UpdateType.SaveUpdate;
                    }
                    else
                    {
                        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("UIClientUpdate_2"), new string[] { Localization.Get("UIClientUpdate_3"), Localization.Get("UIClientUpdate_4") }, null, OnInstallYYBCallBack, null, true));
                    }
                    break;
                case DownLoadPhase.DownLoading:
                    // While downloading, a one-button tip is shown and no new download starts.
                    SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("UIClientUpdate_5"), new string[] { Localization.Get("UITIP_OK") }, null, null, null, true));
                    break;
                case DownLoadPhase.DownLoaded:
                    // A finished download is treated like none, so pressing again restarts the
                    // SaveUpdate path.
                    goto case DownLoadPhase.None;
                default:
                    break;

            }
        }
        else
        {
            DataConfigAppMaster.Singleton().UpdateClientByYW();
        }
    }

    /// <summary>
    /// 点击常规下载按钮
    /// </summary>
    public void OnClickNormalUpdateButton()
    {
        if (DataConfigAppMaster.Singleton().m_Info.UpdateClientByTencent)
        {
            ClickUpdate();

            switch (m_DownLoadPhase)
            {
                case DownLoadPhase.None:
                    // The common update starts without any installation check, unlike the
                    // SaveUpdate path.
                    TencentPlatform_Android.Singleton().WGStartCommonUpdate();
                    m_UpdateType = UpdateType.NormalUpdate;
                    break;
                case DownLoadPhase.DownLoading:
                    SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("UIClientUpdate_5"), new string[] { Localization.Get("UITIP_OK") }, null, null, null, true));
                    break;
                case DownLoadPhase.DownLoaded:
                    // A finished download is treated like none, so pressing again starts a new
                    // common update.
                    goto case DownLoadPhase.None;
                default:
                    break;

            }
        }
        else
        {
            DataConfigAppMaster.Singleton().UpdateClientByYW();
        }
    }

    /// <summary>
    /// 点击更新按钮
    /// </summary>
    private void ClickUpdate()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_LOADING_TRANSPARENT);
        // Invoke looks the method up by its string name, so renaming DelayHideLoading would stop
        // the overlay being hidden without a compile error.
        Invoke("DelayHideLoading", 1);
    }

    /// <summary>
    /// 延时隐藏挡
    /// </summary>
    private void DelayHideLoading()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_TRANSPARENT, -1f);
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public void OnCloseButtonClick()
    {

        // Closing is immediate when idle or finished; during a download a tip asks first and
        // OnWantToCloseUICallBack hides the window only for the first button.
        switch (m_DownLoadPhase)
        {
            case DownLoadPhase.None:
                SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, gameObject.name);
                break;
            case DownLoadPhase.DownLoading:
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("UIClientUpdate_6"), new string[] { Localization.Get("UIClientUpdate_9"), Localization.Get("UIClientUpdate_10") }, null, OnWantToCloseUICallBack, null, true));
                break;
            case DownLoadPhase.DownLoaded:
                goto case DownLoadPhase.None;
            default:
                break;

        }





    }
    /// <summary>
    /// B-MB的转换
    /// </summary>
    /// <param name="vB"></param>
    /// <returns></returns>
    public float GetMBFromB(long vB)
    {

        // 1048576 is bytes per MB; the result is rounded to two decimals, e.g. 1500000 bytes gives
        // 1.4305 and then 1.43.
        float result = vB / 1048576.0f;
        return (float)(System.Math.Round(result, 2));

    }

    /// <summary>
    /// 安装应用宝回调
    /// </summary>
    /// <param name="vIndex"></param>
    /// <param name="vUserInfo"></param>
    private void OnInstallYYBCallBack(int vIndex, object vUserInfo)
    {
        // Index 0 is the first tip button; it starts the SaveUpdate but records the type as
        // YYBUpdate, unlike the direct path in OnClickSaveUpdateButton.
        if (vIndex == 0)
        {
            TencentPlatform_Android.Singleton().WGStartSaveUpdate();
            m_UpdateType = UpdateType.YYBUpdate;
        }


    }

    /// <summary>
    /// 监听事件
    /// </summary>
    private void OnEnable()
    {
        // Registered on enable and removed on disable, so download callbacks only reach this
        // window while it is active.
        RegistEvent(GameEvent.EventTencent.Event_Tencent_DOWNLOAD_APP_PROGRESS_CHANGED, OnDownloadAppProgressChanged);
        RegistEvent(GameEvent.EventTencent.Event_Tencent_DOWNLOAD_APP_STATE_CHANGED, OnDownloadAppStateChanged);
        RegistEvent(GameEvent.EventTencent.Event_Tencent_DOWNLOAD_YYB_PROGRESS_CHANGED, OnDownloadYYBProgressChanged);
        RegistEvent(GameEvent.EventTencent.Event_Tencent_DOWNLOAD_YYB_STATE_CHANGED, OnDownloadYYBStateChanged);
    }

    /// <summary>
    /// 监听事件
    /// </summary>
    private void OnDisable()
    {
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_DOWNLOAD_APP_PROGRESS_CHANGED, OnDownloadAppProgressChanged);
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_DOWNLOAD_APP_STATE_CHANGED, OnDownloadAppStateChanged);
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_DOWNLOAD_YYB_PROGRESS_CHANGED, OnDownloadYYBProgressChanged);
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_DOWNLOAD_YYB_STATE_CHANGED, OnDownloadYYBStateChanged);
    }
    /// <summary>
    /// 应用下载进度回调
    /// </summary>
    /// <param name="arg"></param>
    /// <returns></returns>
    private System.Object OnDownloadAppProgressChanged(System.Object arg)
    {

        // arg is cast to a long array holding downloaded bytes at index 0 and total bytes at index
        // 1; the slider gets the ratio of the rounded MB values, e.g. 26214400 of 52428800 gives
        // 25 / 50 = 0.5.
        AppProgressChanged = (long[])arg;
        m_DownLoadNormalProgress.value = GetMBFromB(AppProgressChanged[0]) / GetMBFromB(AppProgressChanged[1]);
        m_NormalUpdateLabel.text = Localization.Get("UIClientUpdate_1") + "(" + GetMBFromB(AppProgressChanged[0]) + "MB/" + GetMBFromB(AppProgressChanged[1]) + "MB)";
        return null;
    }

    /// <summary>
    /// 应用下载状态回调
    /// </summary>
    /// <param name="arg"></param>
    /// <returns></returns>
    private System.Object OnDownloadAppStateChanged(System.Object arg)
    {
        // Waiting, downloading and paused all count as DownLoading, both success states as
        // DownLoaded, and any other state resets to None so the buttons can start again.
        m_DownloadAppStateChangedInfo = arg as TencentUpdateApkMgr.DownloadAppStateChangedInfo;

        switch (m_DownloadAppStateChangedInfo.state)
        {
            case DownloadSDKTaskState.DownloadSDKTaskState_Normal_Update_Succeed:
                m_DownLoadPhase = DownLoadPhase.DownLoaded;
                break;
            case DownloadSDKTaskState.DownloadSDKTaskState_WAITING:
                m_DownLoadPhase = DownLoadPhase.DownLoading;
                break;
            case DownloadSDKTaskState.DownloadSDKTaskState_DOWNLOADING:
                m_DownLoadPhase = DownLoadPhase.DownLoading;
                break;
            case DownloadSDKTaskState.DownloadSDKTaskState_PAUSED:
                m_DownLoadPhase = DownLoadPhase.DownLoading;
                break;
            case DownloadSDKTaskState.DownloadSDKTaskState_SUCCEED:
                m_DownLoadPhase = DownLoadPhase.DownLoaded;
                break;
            default:
                m_DownLoadPhase = DownLoadPhase.None;
                break;
        }
        return null;
    }

    /// <summary>
    /// 应用宝下载进度回调
    /// </summary>
    /// <param name="arg"></param>
    /// <returns></returns>
    private System.Object OnDownloadYYBProgressChanged(System.Object arg)
    {
        // Uses the same array layout as the app progress but drives the YYB slider and label; both
        // handlers share AppProgressChanged, which holds whichever update came last.
        AppProgressChanged = (long[])arg;
        m_DownLoadYYBProgress.value = GetMBFromB(AppProgressChanged[0]) / GetMBFromB(AppProgressChanged[1]);
        m_YYBUpdateLabel.text = Localization.Get("UIClientUpdate_0") + "(" + GetMBFromB(AppProgressChanged[0]) + "MB/" + GetMBFromB(AppProgressChanged[1]) + "MB)";
        return null;

    }
    /// <summary>
    /// 应用宝下载状态回调
    /// </summary>
    /// <param name="arg"></param>
    /// <returns></returns>
    private System.Object OnDownloadYYBStateChanged(System.Object arg)
    {
        // Uses the same state-to-phase mapping as the app handler, so both downloads write the
        // single static phase.
        m_DownloadYYBStateChangedInfo = arg as TencentUpdateApkMgr.DownloadYYBStateChangedInfo;

        switch (m_DownloadYYBStateChangedInfo.state)
        {
            case DownloadSDKTaskState.DownloadSDKTaskState_Normal_Update_Succeed:
                m_DownLoadPhase = DownLoadPhase.DownLoaded;
                break;
            case DownloadSDKTaskState.DownloadSDKTaskState_WAITING:
                m_DownLoadPhase = DownLoadPhase.DownLoading;
                break;
            case DownloadSDKTaskState.DownloadSDKTaskState_DOWNLOADING:
                m_DownLoadPhase = DownLoadPhase.DownLoading;
                break;
            case DownloadSDKTaskState.DownloadSDKTaskState_PAUSED:
                m_DownLoadPhase = DownLoadPhase.DownLoading;
                break;
            case DownloadSDKTaskState.DownloadSDKTaskState_SUCCEED:
                m_DownLoadPhase = DownLoadPhase.DownLoaded;
                break;
            default:
                m_DownLoadPhase = DownLoadPhase.None;
                break;
        }
        return null;

    }

    /// <summary>
    /// 提示框确认回调 关闭更新界面
    /// </summary>
    /// <param name="vIndex"></param>
    /// <param name="vUserInfo"></param>
    private void OnWantToCloseUICallBack(int vIndex, object vUserInfo)
    {
        // Index 0 is the first button of the close tip; any other index leaves the window open and
        // the phase unchanged.
        if (vIndex == 0)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, gameObject.name);
        }

    }

}
