/*
 * Copies a player's portrait from a local path into the portrait folder, named by player id, and
 * serves it back through GetPortraitFile. Reading a portrait sets the file's write time to now,
 * and DeleteInactivePortrait removes files whose write time is older than INACTIVE_DAYS, so write
 * time acts as last-used time.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// 把玩家头像存到本地头像目录，按玩家ID读取；启动时删除长期未用的头像（没有网络下载，地址须是本地文件）
/// </summary>
public class LoadingPortraitToLocation : Controller
{
    private static LoadingPortraitToLocation m_Instance;

    /// <summary> 超过这么多天未用的头像在启动时删除 </summary>
    public const int INACTIVE_DAYS = 7;

    public static LoadingPortraitToLocation Singleton()
    {
        if (m_Instance == null)
        {
            // Created on first call as a new GameObject holding this component.
            m_Instance = new GameObject("LoadingPortraitToLocation").AddComponent<LoadingPortraitToLocation>();
        }

        return m_Instance;
    }

    public static string PortraitFolder()
    {
        string _Folder = Application.persistentDataPath + "/Portrait/";
        if (!Directory.Exists(_Folder))
        {
            // Created on demand, so every caller gets an existing folder.
            Directory.CreateDirectory(_Folder);
        }
        return _Folder;
    }

    /// <summary> 把头像地址指向的图片存为该玩家的头像，存好后通知 </summary>
    public void LoadingPicture(PortraitData vData)
    {
        if (vData == null || string.IsNullOrEmpty(vData.m_sLoadURL))
            return;

        string _Source = vData.m_sLoadURL;
        if (_Source.StartsWith("file://"))
            _Source = _Source.Substring("file://".Length);
        if (!File.Exists(_Source))
        {
            Debug.Log("Portrait not found: " + vData.m_sLoadURL);
            return;
        }

        // Overwrites any older portrait of this player, then drops the cached texture so the next
        // read loads the new file.
        File.Copy(_Source, GetPortraitFile.PortraitPath(vData.m_iDataId), true);
        GetPortraitFile.Singleton().Remove(vData.m_iDataId);
        SendEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, vData.m_iDataId);
    }

    /// <summary> 本地已有该玩家头像时返回它（并记为刚用过），否则返回null </summary>
    public Texture2D LoadingPictureByUserIdWithReturn(uint vId)
    {
        string _Path = GetPortraitFile.PortraitPath(vId);
        if (!File.Exists(_Path))
            return null;

        File.SetLastWriteTime(_Path, DateTime.Now);
        return GetPortraitFile.Singleton().GetWithId(vId);
    }

    /// <summary> 删除INACTIVE_DAYS天内没用过的头像 </summary>
    public void DeleteInactivePortrait()
    {
        // With 7 days, a file untouched for 8 days is deleted, while one used 6 days ago stays.
        DateTime _Limit = DateTime.Now.AddDays(-INACTIVE_DAYS);
        foreach (string _File in Directory.GetFiles(PortraitFolder(), "*.png"))
        {
            if (File.GetLastWriteTime(_File) < _Limit)
            {
                File.Delete(_File);
            }
        }
    }
}
