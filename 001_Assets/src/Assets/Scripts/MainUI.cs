/*
 * Sets up the app at boot. On start it optionally clears PlayerPrefs, copies its inspector
 * switches into GlobalConst and LogManager, may lower the screen resolution, and shows the loading
 * UI. Update watches Return and Escape to open a quit confirmation, and OnClickCloseGame ends the
 * process when the first button is chosen.
 */
using UnityEngine;

public class MainUI : Controller
{
    public bool mIsDebugReceive;
    public bool mIsDebugSend;
    public bool mIsDebugTranslate;
    public bool mIsAutoDriveInPVP;
    public bool mIsDebugResult;
    public bool mIsRelease;
    public bool m_IsEnableTX;
    public bool mIsConnect;

    public string ResourceVersion = "0.2";

    public bool m_IsSocketEncode = true;

    public bool m_IsTrirdPlatform;

    public bool m_IsDebugLog = true;
    public bool m_IsClearPrefs;
    public bool m_IsCrashCatch;

    private int mOriginWidth;
    private int mOriginHeight;
    private bool IsHint = false;
    // Use this for initialization

    void Start()
    {
        if(m_IsClearPrefs)
            PlayerPrefs.DeleteAll();
        GlobalValueManager.SetResourcesVersion(ResourceVersion);
        GlobalConst.IsDebugReceive = mIsDebugReceive;
        GlobalConst.IsDebugSend = mIsDebugSend;
        GlobalConst.IsDebugTranslate = mIsDebugTranslate;
        GlobalConst.IsAutoDriveInPVP = mIsAutoDriveInPVP;
        GlobalConst.IsDebugResult = mIsDebugResult;
        GlobalConst.IsRelease = mIsRelease;
        GlobalConst.IsConnect = mIsConnect;
        GlobalConst.IsSocketEncode = m_IsSocketEncode;
        GlobalConst.IsTrirdPlatform = m_IsTrirdPlatform;
        GlobalConst.IsLog = m_IsCrashCatch;
        LogManager.IsLog = m_IsDebugLog;
        mOriginWidth = Screen.currentResolution.width;
        mOriginHeight = Screen.currentResolution.height;
        // At quality 1 or lower in release mode, the height drops to 600 and the width keeps the
        // current aspect, truncated: 1920×1080 becomes 1066×600, full screen.
        if (GlobalValueManager.GetGlobalQuality() <= 1 && mIsRelease)
        {
            mOriginWidth = (int)((float)Screen.currentResolution.width / (float)Screen.currentResolution.height * 600f);
            mOriginHeight = 600;
            Screen.SetResolution(mOriginWidth,mOriginHeight , true);
        }

        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UILoadingProgress");
        Application.targetFrameRate = 40;
    }

    void OnGUI()
    {
    }

    void OnApplicationPause(bool IsPause)
    {
    }

    void OnDrawGizmos()
    {
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Escape))
        {
            // IsHint keeps further key presses from stacking more dialogs; it is cleared only in
            // OnClickCloseGame.
            if(!IsHint)
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo("提示", "确定退出吗？", new string[] { "确定", "取消" }, null, OnClickCloseGame, null,true,true));
                IsHint = true;
            }
        }
    }

    /// <summary>
    /// Any button clears IsHint. Index 0, the first button, ends the game by killing the current
    /// process when one is returned, and otherwise through Application.Quit.
    /// </summary>
    void OnClickCloseGame(int vIndex, object vUserInfo)
    {
        IsHint = false;
        if (vIndex == 0)
        {
            if (System.Diagnostics.Process.GetCurrentProcess() != null)
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            else
            {
                Application.Quit();
            }
        }
    }
}
