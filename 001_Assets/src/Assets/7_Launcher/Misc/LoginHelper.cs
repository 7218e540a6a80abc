/*
 * Converts between a resource version string and its display label: StrByVersion appends a label
 * suffix, and VersionByStr returns the text before the first dash.
 */
using UnityEngine;

public class LoginHelper
{
    public static string StrByVersion(string vVersion)
    {
        switch (vVersion)
        {
            case "1.0":
                return vVersion + "-内网资源";
            case "0.0":
                return vVersion + "-外网资源";
            case "0.1":
                return vVersion + "-测试资源";
            // Unknown versions get the same label as "0.1".
            default:
                return vVersion + "-测试资源";
        }
    }

    public static string VersionByStr(string vStr)
    {
        string[] strArray = vStr.Split('-');

        if (strArray.Length == 0)
        {
            LogManager.Log("strArray.Length == 0");
            return "1.0";
        }

        return strArray[0];
    }
}
