/*
 * Static helpers: culture-sensitive string comparison, a build-level lookup, and splitting a
 * delimited string into a typed list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class CommonFunction
{
   

    /// <summary>
    /// 判断字符串1是是否新于字符串2，相同时候返回0，反之则返回非0
    /// </summary>
    public static int CheckStringIsNew(string vStr1, string vStr2)
    {
        // Compares character by character under the current culture, so "1.2" against "1.10" gives
        // a positive value.
        return string.Compare(vStr1, vStr2);       
    }

    public static int GetSingleBuildMaxLV( int vBuildType )
    {
        // 暂时固定处理
        return 1;
    }

    public static List<T> Split<T>(string str, char split)
    {
        string[] stringArray = str.Split(split);

        List<T> list = new List<T>();
        // Only int, uint, float and string are handled; the value is boxed through object so it
        // can be cast to T.
        if (typeof(T) == typeof(int))
        {
            for (int i = 0; i < stringArray.Length; ++i)
            {
                // Parse throws on an empty piece, as with "1,,2" or a trailing separator.
                list.Add((T)(object)int.Parse(stringArray[i]));
            }
        }
        else if (typeof(T) == typeof(uint))
        {
            for (int i = 0; i < stringArray.Length; ++i)
            {
                list.Add((T)(object)uint.Parse(stringArray[i]));
            }
        }
        else if (typeof(T) == typeof(float))
        {
            for (int i = 0; i < stringArray.Length; ++i)
            {
                // The invariant culture reads "1.5" as 1.5 whatever the device locale.
                list.Add((T)(object)float.Parse(stringArray[i], System.Globalization.CultureInfo.InvariantCulture));
            }
        }
        else if (typeof(T) == typeof(string))
        {
            for (int i = 0; i < stringArray.Length; ++i)
            {
                list.Add((T)(object)(stringArray[i]));
            }
        }
        else
        {
            // Any other type gets an empty list.
            Debug.LogError("Split : type error");
        }
        return list;
    }
}
