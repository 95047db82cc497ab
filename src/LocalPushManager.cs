using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Notifications the device shows while the game is in the background: when the stamina will
/// be full. The boot scene carries this component where the platform has device notifications;
/// each is handed to the device's local notifications and kept by type until cancelled.
/// </summary>
public class LocalPushManager : MonoBehaviour
{
    public enum OnceType
    {
        ActionPoint,
    }

    public static LocalPushManager instance;

    // The stamina notification's text (string id).
    private const int AP_FULL_TEXT = 1082005;

    // type -> the device notification scheduled for it
    private Dictionary<OnceType, UnityEngine.iOS.LocalNotification> m_scheduled = new Dictionary<OnceType, UnityEngine.iOS.LocalNotification>();

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    // The stamina notification fires when the stamina will be full.
    public void checkApFullNoti()
    {
        CancelEvent(OnceType.ActionPoint);
        AssetProperty asset = MyPlayerInfo.Instance().MyAssetProperty;
        if (asset == null || asset.ap >= AssetProperty.MAX_AP)
        {
            return;
        }
        int seconds = asset.getAPFullTime();
        if (seconds <= 0)
        {
            return;
        }
        UnityEngine.iOS.LocalNotification notification = new UnityEngine.iOS.LocalNotification();
        notification.fireDate = DateTime.Now.AddSeconds(seconds);
        notification.alertBody = GUIHelper.ParseStringTable(AP_FULL_TEXT);
        UnityEngine.iOS.NotificationServices.ScheduleLocalNotification(notification);
        m_scheduled[OnceType.ActionPoint] = notification;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("Local push " + OnceType.ActionPoint + " in " + seconds + " s");
        }
    }

    public void CancelEvent(OnceType type)
    {
        UnityEngine.iOS.LocalNotification notification;
        if (m_scheduled.TryGetValue(type, out notification))
        {
            UnityEngine.iOS.NotificationServices.CancelLocalNotification(notification);
            m_scheduled.Remove(type);
        }
    }
}
