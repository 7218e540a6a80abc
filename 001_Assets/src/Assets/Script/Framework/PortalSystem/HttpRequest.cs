/*
 * Runs the GET synchronously and reports through the callback before returning. File URLs are read
 * from disk, loopback http URLs go through HttpClient, and every other URL fails at once with a
 * fixed message. On failure error holds the exception message and reply stays empty; on success
 * error is null.
 */
using System;
using System.IO;

/// <summary>
/// 平台服务器的 HTTP GET 请求, 结果经回调返回: 失败时 error 为原因, reply 为空.
/// 本地文件 (file://) 直接读取, 本机 (127.0.0.1) 的 http 地址照常请求; 本程序不连外网, 其余地址以失败回调.
/// </summary>
public class HttpRequest
{
    public delegate void GETCB(string url, string error, string reply, object userData);

    private static HttpRequest m_Instance;

    public static HttpRequest Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = new HttpRequest();
        }
        return m_Instance;
    }

    public void GET(string url, GETCB callback, object userData = null)
    {
        LogManager.Log("HttpRequest GET:" + url);
        string error = null;
        string reply = string.Empty;
        if (url.StartsWith("file://"))
        {
            try
            {
                reply = File.ReadAllText(new Uri(url).LocalPath);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
        else if (url.StartsWith("http://127.0.0.1:") || url.StartsWith("http://127.0.0.1/"))
        {
            try
            {
                using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
                {
                    // Blocks the calling thread until the response arrives, which is why the
                    // callback below still runs inside GET.
                    reply = client.GetStringAsync(url).GetAwaiter().GetResult();
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
        else
        {
            error = "network unreachable";
        }

        // A null callback is accepted; the result is then dropped.
        if (callback != null)
        {
            callback(url, error, reply, userData);
        }
    }
}
