/*
 * Watches every Unity log message and turns new errors, asserts and exceptions into a report
 * string tagged with scene, race type, UI, seconds since startup and user ID. Awake publishes the
 * instance and subscribes OnLog; OnDestroy unsubscribes. Init stores a mode, and only mode 2
 * enables the Debug_Crash component and forwards assert, exception or null-reference reports to
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class CrashListener : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Singleton returns null until this component has woken.
    /// </summary>
    static CrashListener m_Interface = null;
    int mIsInitBuyly = 0;
    /// <summary>
    /// Stack traces already handled; entries are only added, so each distinct trace is processed at
    /// most once per session.
    /// </summary>
    List<string> mCacheList = new List<string>();
    public static CrashListener Singleton() { return m_Interface; }
    void Awake() { m_Interface = this; Application.logMessageReceived += OnLog; }
    void OnDestroy() { Application.logMessageReceived -= OnLog; }
    public void Init(int IsInitBuyly)
    {
        mIsInitBuyly = IsInitBuyly;
        switch (IsInitBuyly)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                // Needs a Debug_Crash component on the same GameObject.
                this.gameObject.GetComponent<Debug_Crash>().enabled = true;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Falls back to "NoUser" while the user info is not yet initialised.
    /// </summary>
    string GetUserID() { return DataUserManager.Singleton().GetUserInfo().GetIsInit() ? DataUserManager.Singleton().GetUserInfo().ID.ToString() : "NoUser"; }
    string GetSceneName() { return GameSceneManager.Singleton().mCurrentLevel != null ? GameSceneManager.Singleton().mCurrentLevel.name : string.Empty; }
    string GetInGameTime() { return ((int)Time.realtimeSinceStartup).ToString(); }
    string GetCurrentUIName() { return UIManager.Singleton().GetCurrentUI()!=null ? UIManager.Singleton().GetCurrentUI().name : string.Empty; }
    string GetRaceType() { return GameSceneManager.Singleton().mCurrentLevel != null ? GameSceneManager.Singleton().mCurrentLevel.m_MainType + "_" + GameSceneManager.Singleton().mCurrentLevel.m_SubType : string.Empty; }
    string tmpStr = string.Empty;
    private void OnLog(string log, string stackTrace, LogType type)
    {
        // This check runs before the type test, so even an Info log records its trace and blocks a
        // later error with the same trace.
        if (mCacheList.Contains(stackTrace))
            return;
        mCacheList.Add(stackTrace);
        if (type == LogType.Assert || type == LogType.Error || type == LogType.Exception)
        {
            tmpStr = type.ToString() + ":" + log + "\n[{In Scene:" + GetSceneName() + "}{SceneType:" + GetRaceType() + "}{In UI:" + GetCurrentUIName() + "}{GameCostTime:" + GetInGameTime() + "}--{" + GetUserID() + "}]\n" + stackTrace;
            // A plain Error log passes only if its text mentions NullReferenceException.
            if (type == LogType.Assert || type == LogType.Exception || tmpStr.Contains("NullReferenceException"))
            {
                switch (mIsInitBuyly)
                {
                    case 0:
                        break;
                    case 1:
                        break;
                    case 2:
                        Debug_Crash.Singleton().AppendErrorInfo(tmpStr);
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
