/*
 * Copies each file in StreamingAssets/DownLoad that is missing locally, or has an older UTC write
 * time, into persistentDataPath, one file per frame. Enabling the component starts the coroutine.
 * Progress goes to delegatePerDownLoad, success goes to delegateAllDownLoad, and the result string
 * goes to the finish event. The component then disables itself, so enabling it again reruns the
 * scan.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 热更资源下载：启用时把更新目录里比本地新的配置文件复制到本地（persistentDataPath），
/// 每个文件回调进度，完成后回调并发出下载完成事件（结果为空串表示成功），然后停用自己。
/// 没有网络下载：更新目录是本机的StreamingAssets/DownLoad。
/// </summary>
public class DownLoadManager : Controller
{
    public delegate void DelegatePerDownLoad(string fileName, uint percent);
    public delegate void DelegateAllDownLoad(bool assetVersionInServer);

    private static DownLoadManager m_Instance;

    public DelegatePerDownLoad delegatePerDownLoad;
    public DelegateAllDownLoad delegateAllDownLoad;

    public static DownLoadManager Singleton()
    {
        if (m_Instance == null)
        {
            // AddComponent on a new active GameObject runs OnEnable at once, so the first
            // Singleton call also starts a copy pass.
            m_Instance = new GameObject("DownLoadManager").AddComponent<DownLoadManager>();
        }

        return m_Instance;
    }

    public static string ServerFolder()
    {
        return Application.streamingAssetsPath + "/DownLoad/";
    }

    void OnEnable()
    {
        StartCoroutine(DownLoad());
    }

    IEnumerator DownLoad()
    {
        // Waits one frame so that delegates set right after enabling are in place before any
        // callback.
        yield return null;

        string _Result = "";
        bool _AssetVersionInServer = Directory.Exists(ServerFolder());
        List<string> _NewFiles = new List<string>();
        if (_AssetVersionInServer)
        {
            foreach (string _File in Directory.GetFiles(ServerFolder()))
            {
                string _Local = Application.persistentDataPath + "/" + Path.GetFileName(_File);
                if (!File.Exists(_Local) || File.GetLastWriteTimeUtc(_Local) < File.GetLastWriteTimeUtc(_File))
                {
                    _NewFiles.Add(_File);
                }
            }
        }

        for (int i = 0; i < _NewFiles.Count; i++)
        {
            string _FileName = Path.GetFileName(_NewFiles[i]);
            try
            {
                File.Copy(_NewFiles[i], Application.persistentDataPath + "/" + _FileName, true);
            }
            catch (IOException e)
            {
                // The first failed copy stops the loop and its message becomes the result, which
                // skips delegateAllDownLoad.
                _Result = e.Message;
                break;
            }
            if (delegatePerDownLoad != null)
            {
                // Percent is integer division on completed files: with 3 files it reports 33, 66
                // and 100.
                delegatePerDownLoad(_FileName, (uint)((i + 1) * 100 / _NewFiles.Count));
            }
            yield return null;
        }

        if (_Result.Length == 0 && delegateAllDownLoad != null)
        {
            delegateAllDownLoad(_AssetVersionInServer);
        }
        enabled = false;
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_DOWNDLOAD_FINISH, _Result);
    }
}
