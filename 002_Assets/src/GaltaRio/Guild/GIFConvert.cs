/*
 * Downloads head-icon image bytes, works out their format from the first two bytes, saves them
 * under persistentDataPath/HeadIcon and turns GIF data into a Texture2D. The path helpers build
 * file names from a numeric ID plus the extension that GetFileFormatWithBytes returns, so format
 * detection feeds file naming. Call InitSavaDirectory before saving, because File.Open does not
 * create a missing folder. The other helpers wrap System.IO for existence checks, deletion, file
 * counts and last-access times.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine;

/// <summary>
/// GIF处理类的定义
/// </summary>
public class GIFConvert
{
    static  Dictionary<string, int> cn;

    /// <summary>
    /// 获取保存头像的地址
    /// </summary>
    /// <returns></returns>
    static public string GetSaveDirectoryPath()
    {
        return Application.persistentDataPath + "/HeadIcon";
    }
    /// <summary>
    /// 获取头像保存文件全地址
    /// </summary>
    /// <returns></returns>
    static public string GetSaveFilePath(uint ID,string FileFormat)
    {
        // The extension must include its dot. For example, ID 42 and ".gif" give
        // persistentDataPath + "/HeadIcon/42.gif".
        return GetSaveDirectoryPath() + "/" + ID + FileFormat;
    }

    /// <summary>
    /// 初始化头像保存所使用的目录
    /// </summary>
    static public void InitSavaDirectory()
    {
        // Only creates the folder when it is missing, so repeated calls are harmless.
        if (GetIsDirectoryExists(GetSaveDirectoryPath()) == false)
        {
            CreateDirectory(GetSaveDirectoryPath());
        }
    }

    /// <summary>
    /// 获得指定服务器URL路径的图像文件
    /// </summary>
    /// <param name="URL"></param>
    /// <returns></returns>
    static public IEnumerator LoadAssetFormWWW(string URL, RegistFunction Callback)
    {
        // A coroutine, so it does nothing unless it is started with StartCoroutine and the caller
        // keeps running it.
        WWW tmpWWW = new WWW(URL);

        yield return tmpWWW;

        // On a download error the callback gets null, so callers must check the argument before
        // using it.
        if (tmpWWW.error != null)
        {
            // -- 下载有问题
            LogManager.Log("DownLoad Asset Error:" + tmpWWW.error);
            if (Callback != null)
            {
                Callback(null);
            }
            yield break;
        }

        // A download with no error but an empty body is also reported as null, so the callback
        // only ever sees null or non-empty data.
        if (tmpWWW.bytes == null || tmpWWW.bytes.Length == 0)
        {
            // -- 下载有问题
            LogManager.Log("DownLoad Asset Error:" + tmpWWW.error);
            if (Callback != null)
            {
                Callback(null);
            }
            yield break;
        }

        if (Callback != null)
        {
            Callback(tmpWWW.bytes);
        }
    }

    /// <summary>
    /// 给定数据，判断是图片，还是GIF（规范大小写）
    /// </summary>
    /// <param name="Data">字节数组</param>
    /// <returns></returns>
    static public string GetFileFormatWithBytes(byte[] Data)
    {
        // Fewer than two bytes returns an empty string, which is no usable extension.
        if (Data.Length < 2)
        {
            return string.Empty;
        }
        // This joins the two byte values as decimal text. For example, bytes 71 and 73 give "7173"
        // and bytes 255 and 216 give "255216".
        switch (Data[0] + "" + Data[1])//注意，这里面的字符是int类型
        {
            case "255216":
                {
                    return ".jpg";
                } 
            case "7173":
                {
                    return ".gif";
                }
            default:
                {
                    // Any unmatched pair is treated as PNG without further checking.
                    return ".png";
                }
        }
    }


        /// <summary>
    ///保存文件到本地
    /// </summary>
    /// <param name="path"></param>
    /// <param name="Data"></param>
    static public void SavaDataToFile(string path, byte[] Data)
    {
       FileStream fileStream = File.Open(path, FileMode.OpenOrCreate);
       fileStream.Write(Data, 0, Data.Length);
       fileStream.Close();
    }

    #region  UniGif 方式加载Gif文件
    
    /// <summary>
    /// 创建GIF图像
    /// </summary>
    /// <param name="Info"></param>
    /// <returns></returns>
    static public Texture2D LoadGIFAsset(byte[] Info)
    {
        int x=0, y=0, d=0;
        List<UniGif.GifTexture> gifTexList = new List<UniGif.GifTexture>();
        // The width, height and other out values are discarded.
        gifTexList = UniGif.GetTextureList(Info,1, out x, out y, out d, FilterMode.Bilinear, TextureWrapMode.Clamp, false);
        if (gifTexList.Count > 0)
	    {
            // Only the first frame's texture is returned, so an animated GIF shows as a still
            // image.
            return gifTexList[0].texture2d;
        }
        else
	    {
            // Data that yields no frames gives null, so callers must check the result.
            return null;
        }
    }
    #endregion

    //获得指定文件夹的文件个数
    static public int GetFileCountWithDirectory(string path)
    {
        if (GetIsDirectoryExists(path))
        {
            DirectoryInfo tmpDirInfo = new DirectoryInfo(path);
            // Counts only the files directly inside the folder, not subfolders or their contents.
            return tmpDirInfo.GetFiles().Length;
        }
       //如果文件目录不存在直接返回0
        return 0;
    }

    //判断指定的文件夹是否存在
    static public bool GetIsDirectoryExists(string path)
    {
        return Directory.Exists(path);
    }

    //创建指定的目录
    static public void CreateDirectory(string path)
    {
        Directory.CreateDirectory(path);
    }
    //判断指定文件是否存在
    static public bool GetIsFileExists(string path)
    {
        return File.Exists(path);
    }
    //删除指定文件
    static public void DeleteFile(string path)
    {
        // Deleting a file that does not exist does nothing.
        if (GetIsFileExists(path))
        {
            File.Delete(path);
        }
    }
    //设置指定文件的最后访问时间
    static public void SetFileLastAccessTime(string path,long TimeSec)
    {
       // TimeSec is a Windows file time in 100-nanosecond ticks, the same unit that
       // GetFileLastAccessTime returns, despite its name.
       File.SetLastAccessTime(path, DateTime.FromFileTime(TimeSec));
    }
    //获得指定文件的最后访问时间
    static public System.Int64 GetFileLastAccessTime(string path)
    {
        // ToFileTime converts the local time into UTC file-time ticks, so the result round-trips
        // with SetFileLastAccessTime.
        System.Int64 Result = File.GetLastAccessTime(path).ToFileTime();
        return Result;
    }
    //获得指定文件夹下的文件列表
    static public List<string> GetDirectoryFileListWithAccessTime(string directoryPath)
    {
        List<FileInfo> temp = new List<FileInfo>();
        if (GetIsDirectoryExists(directoryPath))
        {
            DirectoryInfo tmpDirInfo = new DirectoryInfo(directoryPath);
            foreach (FileInfo fileInfo in tmpDirInfo.GetFiles())
            {
            }
        }
        List<string> List = new List<string>();
        for (int i = 0; i < temp.Count; i++)
        {
            List.Add(temp[i].FullName);
        }
        return List;
    }
    //按照时间插入列表
    static private void InsertFileNameToList(FileInfo TargetInfo, ref List<FileInfo> TargetList)
    {
        // DateTime.Compare 返回负数表示 t1 早于 t2，零表示相同，正数表示 t1 晚于 t2
        for (int i = 0; i < TargetList.Count; i++)
        {
            // A positive result means TargetInfo was accessed more recently than this entry.
            if (DateTime.Compare(TargetInfo.LastAccessTime, TargetList[i].LastAccessTime) > 0)
            {
                return;
            }
        }
    }
}
