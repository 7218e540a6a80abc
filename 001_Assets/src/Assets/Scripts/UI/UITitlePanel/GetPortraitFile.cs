/*
 * Caches each player's portrait texture by id, loading it from the portrait folder on first use;
 * LoadingPortraitToLocation calls Remove after replacing a file so the next read reloads it.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 从本地头像目录按玩家ID取头像图片
/// </summary>
public class GetPortraitFile
{
    private static GetPortraitFile m_Instance;
    private Dictionary<uint, Texture2D> m_TextureDic = new Dictionary<uint, Texture2D>();

    public static GetPortraitFile Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = new GetPortraitFile();
        }

        return m_Instance;
    }

    public static string PortraitPath(uint vId)
    {
        return LoadingPortraitToLocation.PortraitFolder() + vId + ".png";
    }

    /// <summary> 本地没有该玩家的头像时返回null </summary>
    public Texture2D GetWithId(uint vId)
    {
        string _Path = PortraitPath(vId);
        if (!File.Exists(_Path))
        {
            // A deleted file also drops its cached texture.
            m_TextureDic.Remove(vId);
            return null;
        }

        Texture2D _Texture;
        if (!m_TextureDic.TryGetValue(vId, out _Texture))
        {
            // The 2x2 size is replaced by the image's own size when LoadImage succeeds.
            _Texture = new Texture2D(2, 2);
            // Failed decodes are not cached, so the next call tries the file again.
            if (!_Texture.LoadImage(File.ReadAllBytes(_Path)))
                return null;
            m_TextureDic[vId] = _Texture;
        }
        return _Texture;
    }

    public void Remove(uint vId)
    {
        m_TextureDic.Remove(vId);
    }
}
