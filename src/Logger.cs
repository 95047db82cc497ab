/*
 * Thin wrapper over Unity's Debug logging. ms_bEnabled is only a flag for callers to check, since
 * none of these methods read it, and every context argument is ignored.
 */
using System;

// The game's log switch: callers guard with ms_bEnabled, ForceLog always writes.
public static class Logger
{
    public static bool ms_bEnabled = false;

    public static void Log(object message, object context = null)
    {
        UnityEngine.Debug.Log(message);
    }

    public static void LogWarning(object message, object context = null)
    {
        UnityEngine.Debug.LogWarning(message);
    }

    public static void LogError(object message, object context = null)
    {
        UnityEngine.Debug.LogError(message);
    }

    public static void LogException(Exception exception)
    {
        UnityEngine.Debug.LogException(exception);
    }

    public static void ForceLog(object message)
    {
        UnityEngine.Debug.Log(message);
    }
}
