// Stand-in for the Unity engine's device notifications (UnityEngine.iOS.LocalNotification and
// NotificationServices): a scheduled local notification is kept, with its time and text, until it is
// cancelled; nothing is shown.
using System;
using System.Collections.Generic;

namespace UnityEngine.iOS
{
    public sealed class LocalNotification
    {
        public DateTime fireDate;
        public string alertBody;
    }

    public static class NotificationServices
    {
        static readonly List<LocalNotification> s_scheduled = new List<LocalNotification>();

        public static LocalNotification[] scheduledLocalNotifications
        {
            get { return s_scheduled.ToArray(); }
        }

        public static void ScheduleLocalNotification(LocalNotification notification)
        {
            s_scheduled.Add(notification);
        }

        public static void CancelLocalNotification(LocalNotification notification)
        {
            s_scheduled.Remove(notification);
        }
    }
}
