/*
 * Saves each new error report as a text file under the persistent data path and queues its name
 * for upload. The queue is kept in memory and mirrored to PlayerPrefs as one '|'-joined string.
 * LateUpdate uploads the queue head by HTTP PUT through one shared WebClient, one file at a time.
 * IsUpLoad is the busy flag: WaitUpload sets it, and the completion handler or a thrown upload
 * error clears it and drops the head. Init must run after the app config is loaded; it replaces
 * the URL and reloads names left queued by a previous run.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Collections.Generic;

public class Debug_Crash : MonoBehaviour
{
    private string Crash_URL = "http://res.crash-host.example/ARaceGame/Crash";

    List<string> mCacheUploadList = new List<string>();
    static Debug_Crash mInterface = null;
    private System.Net.WebClient mUploadClient = null;

    private string _tmpAppend = "/CrashFile";
    private List<string> LastError = new List<string>();
    string CrashInfo = string.Empty;
    bool IsUpLoad = false;
    bool IsRefreshCrash = false;

    public static Debug_Crash Singleton() { return mInterface; }
    private void Awake()
    {
        mInterface = this;
        try
        {
            mUploadClient = new System.Net.WebClient();
            // These credentials go with every upload request sent by this client.
            mUploadClient.Credentials = new System.Net.NetworkCredential("UPLOAD_USER", "UPLOAD_PASSWORD");
            mUploadClient.UploadFileCompleted += UploadAssetListImplFinish;
            mUploadClient.UploadProgressChanged += UploadProgressChangedEventHandler;
        }
        catch (Exception)
        {
            // With no client, WaitUpload returns before uploading anything.
            mUploadClient = null;
        }
    }

    public void Init()
    {
        Crash_URL = DataConfigAppMaster.Singleton().m_Info.Crash_URL;
        mCacheUploadList = LoadLocalSave();
    }

    uint GetUserID() { return DataUserManager.Singleton().GetUserInfo().ID; }
    string GetSavePath() { return Application.persistentDataPath + _tmpAppend; }
    /// <summary>
    /// Fields are not zero-padded; for example, March 7 at 14:05:09 gives "3-7-14_5_9".
    /// </summary>
    string GetTime() { return DateTime.Now.Month + "-" + DateTime.Now.Day + "-" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second; }
    /// <summary>
    /// For user 42 that gives "3-7-14_5_9_42.txt", so two reports in the same second share one
    /// name.
    /// </summary>
    string GetFileName() { return GetTime() + "_" + GetUserID() + ".txt"; }
    /// <summary>
    /// Uses the time and user ID at call time, e.g. Crash_URL + "/3-7-14_5_942_.txt".
    /// </summary>
    string GetUrl(string FileName) { return Crash_URL + "/" + GetTime() + GetUserID() + "_.txt"; }
    public void AppendErrorInfo(string Info)
    {
        // The same report text is saved and queued only once per session.
        if (LastError.Contains(Info))
            return;
        LastError.Add(Info);
        string outName;
        if (CreateFile(Info, out outName))
            UploadInfo(outName);
    }

    public void UploadInfo(string FileName)
    {
        bool wasUpLoad = IsUpLoad;
        IsUpLoad = true;
        // During an upload, index 0 is the file being sent and the completion handler removes
        // index 0, so the new name goes at index 1.
        mCacheUploadList.Insert(wasUpLoad ? 1 : 0, FileName);
        InitLocalSave(mCacheUploadList);
        IsUpLoad = wasUpLoad;
    }
    private bool CreateFile(string content, out string vOutFileName)
    {

        vOutFileName = GetFileName();
        string filePath = GetSavePath() + "/" + vOutFileName;
        LogManager.Log("Save file:" + filePath);
        try
        {
            string path = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // An existing file with this name is left as is, but true is still returned, so the
            // name is queued again.
            if (!File.Exists(filePath))
            {
                FileStream fs = File.Open(filePath, FileMode.OpenOrCreate);
                byte[] buffer = System.Text.Encoding.Default.GetBytes(content);
                fs.Write(buffer, 0, buffer.Length);
                fs.Close();
                fs.Dispose();
            }
            return true;
        }
        catch (Exception e)
        {
            LogManager.LogWarning("Create File Error:" + e);
            return false;
        }
    }

    private void InitLocalSave(List<string> FileList)
    {
        try
        {
            string s = string.Empty;
            for (int i = 0; i < FileList.Count; i++)
            {
                // For example, ["a","b"] becomes "a|b".
                s += FileList[i] + (i < FileList.Count - 1 ? "|" : string.Empty);
            }
            PlayerPrefs.SetString("ErrorFile", s);
        }
        catch (Exception e)
        {
            LogManager.LogWarning("Load Local File Info Error:" + e);
        }
    }
    private List<string> LoadLocalSave()
    {
        List<string> tmpFile = new List<string>();
        // An empty preference splits into one empty entry, which the check below skips.
        string[] FileLoad = PlayerPrefs.GetString("ErrorFile", string.Empty).Split('|');
        if (FileLoad != null && FileLoad.Length > 0)
        {
            for (int i = 0; i < FileLoad.Length; i++)
            {
                if (FileLoad[i] != string.Empty)
                    tmpFile.Add(FileLoad[i]);
            }
            // The key is cleared once read, and the list is written back only on the next
            // InitLocalSave.
            PlayerPrefs.DeleteKey("ErrorFile");
        }
        return tmpFile;
    }

    void LateUpdate()
    {
        if(IsRefreshCrash)
        {
            IsRefreshCrash = false;
            InitLocalSave(mCacheUploadList);
        }
        // Only one upload runs at a time; the next starts on the frame after IsUpLoad clears.
        if (IsUpLoad || mCacheUploadList.Count <= 0)
            return;
        StartCoroutine(WaitUpload(GetSavePath()+"/"+mCacheUploadList[0], GetUrl(mCacheUploadList[0])));
    }
    IEnumerator WaitUpload(string FileName, string vURL)
    {
        IsUpLoad = true;
        if (mUploadClient == null)
            yield break;

        yield return new WaitForSeconds(0.05f);
        try
        {
            LogManager.Log("upload Async Remote:" + vURL + " Local:" + FileName);
            mUploadClient.UploadFileAsync(new Uri(vURL), "PUT",FileName);
        }
        catch (Exception e)
        {
            // A synchronous failure drops the file name from the queue without retrying.
            mCacheUploadList.RemoveAt(0);
            IsUpLoad = false;
            LogManager.LogWarning("Upload Error:"+ e);
        }

        yield return new WaitForSeconds(0.05f);
    }

    private void UploadAssetListImplFinish(System.Object sender,System.Net.UploadFileCompletedEventArgs arg)
    {
        // The head is removed even when arg.Error is set; the error is only logged.
        mCacheUploadList.RemoveAt(0);
        IsUpLoad = false;
        // Lets LateUpdate re-save the shortened queue to PlayerPrefs.
        IsRefreshCrash = true;
        LogManager.LogWarning("Upload Result:" + arg.Error);
    }
    private void UploadProgressChangedEventHandler(object sender, UploadProgressChangedEventArgs e)
    {
        LogManager.Log("Upload progress:" + e.ProgressPercentage);
    }
}
