/*
 * Checks scene bundles that are not shipped in Resources. IsSceneStuffInWeb tests Resources for
 * Scene/<name>, the local copy sits under persistentDataPath at Scene/<name>.assetbundle, and
 * IsMD5Match compares its MD5 with the file at the same relative path under
 * DownLoadManager.ServerFolder.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// 场景资源下载工具：安装包（Resources/Scene）里没有的场景资源放在网上（更新目录），
/// 下载到本地（persistentDataPath）后使用；本地文件与网上文件的MD5一致才算完整。
/// </summary>
public static class DownLoadSceneUtils
{
    /// <summary> 场景资源的相对路径. </summary>
    public static string AssetsPathBySceneName(string vSceneStuffName)
    {
        return "Scene/" + vSceneStuffName + ".assetbundle";
    }

    /// <summary> 场景资源是否需要从网上下载（安装包里没有）. </summary>
    public static bool IsSceneStuffInWeb(string vSceneStuffName)
    {
        return Resources.Load("Scene/" + vSceneStuffName) == null;
    }

    /// <summary> 场景资源是否已经下载到本地. </summary>
    public static bool IsSceneStuffExistsInDoc(string vSceneStuffName)
    {
        return File.Exists(DocPath(vSceneStuffName));
    }

    /// <summary> 本地场景资源与网上的是否一致. </summary>
    public static bool IsMD5Match(string vSceneStuffName)
    {
        string webPath = DownLoadManager.ServerFolder() + AssetsPathBySceneName(vSceneStuffName);
        // Either file missing gives false, so a bundle not yet downloaded never matches.
        if (!File.Exists(webPath) || !IsSceneStuffExistsInDoc(vSceneStuffName))
        {
            return false;
        }

        return FileMD5(DocPath(vSceneStuffName)) == FileMD5(webPath);
    }

    static string DocPath(string vSceneStuffName)
    {
        return Application.persistentDataPath + "/" + AssetsPathBySceneName(vSceneStuffName);
    }

    static string FileMD5(string vPath)
    {
        using (MD5 md5 = MD5.Create())
        using (FileStream stream = File.OpenRead(vPath))
        {
            // Both hashes use BitConverter's dashed hex text, so string equality compares the
            // digests.
            return BitConverter.ToString(md5.ComputeHash(stream));
        }
    }
}
