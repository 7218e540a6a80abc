/*
 * Unity logging behind the IsLog switch; errors always print, and Log runs string.Format only when
 * arguments are given.
 */
using UnityEngine;

public class LogManager
{
    public static bool IsLog = true;

    public static void Log(object vMessage, params object[] vArgs)
    {
        if (IsLog)
            Debug.Log(vArgs.Length > 0 ? string.Format(vMessage.ToString(), vArgs) : vMessage);
    }

    public static void LogWarning(object vMessage)
    {
        if (IsLog)
            Debug.LogWarning(vMessage);
    }

    public static void LogError(object vMessage)
    {
        Debug.LogError(vMessage);
    }
}
