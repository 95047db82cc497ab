using System;

/// <summary>
/// Plain-class singleton: the instance is made on first request (non-public constructors too) and
/// dropped by Release.
/// </summary>
public class TSingleton<T> where T : class
{
    private static T ms_Instance;

    /// <summary>
    /// With bCreate false a missing instance stays missing and null is returned; bRenew replaces
    /// the current instance by a new one.
    /// </summary>
    public static T Instance(bool bCreate = true, bool bRenew = false)
    {
        if (ms_Instance == null && bCreate || bRenew)
        {
            ms_Instance = (T)Activator.CreateInstance(typeof(T), true);
        }
        return ms_Instance;
    }

    public static void Release()
    {
        ms_Instance = null;
    }
}
