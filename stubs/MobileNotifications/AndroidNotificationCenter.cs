// Stand-in for Unity's Mobile Notifications (com.unity.mobile.notifications, Android): the device's notification service. It
// keeps the channels and the notifications scheduled on them, and logs each one; nothing is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Notifications.Android
{
    public enum Importance
    {
        None,
        Low,
        Default,
        High
    }

    /// <summary>A channel: only its id counts here (its name, description and importance are for the device's settings).</summary>
    public struct AndroidNotificationChannel
    {
        public string Id;

        public AndroidNotificationChannel(string id, string name, string description, Importance importance)
        {
            Id = id;
        }
    }

    public struct AndroidNotification
    {
        public string Title;
        public string Text;
        public DateTime FireTime;

        public AndroidNotification(string title, string text, DateTime fireTime)
        {
            Title = title;
            Text = text;
            FireTime = fireTime;
        }
    }

    public static class AndroidNotificationCenter
    {
        static readonly HashSet<string> sChannels = new HashSet<string>();

        /// <summary>The notifications scheduled and not cancelled (what the device would show at their time).</summary>
        public static readonly List<AndroidNotification> Scheduled = new List<AndroidNotification>();

        static AndroidNotificationCenter()
        {
            Engine.ResetHook += () =>
            {
                sChannels.Clear();
                Scheduled.Clear();
            };
        }

        public static void RegisterNotificationChannel(AndroidNotificationChannel channel)
        {
            sChannels.Add(channel.Id);
        }

        /// <summary>Schedules the notification on a registered channel (Android drops it on an unknown one); returns its id.</summary>
        public static int SendNotification(AndroidNotification notification, string channelId)
        {
            if (!sChannels.Contains(channelId))
            {
                Debug.LogWarning("Notification dropped: no channel " + channelId);
                return -1;
            }
            Scheduled.Add(notification);
            Debug.Log("Notification scheduled at " + notification.FireTime.ToString("yyyy-MM-dd HH:mm:ss") + ": " + notification.Title + " | " + notification.Text);
            return Scheduled.Count;
        }

        public static void CancelAllScheduledNotifications()
        {
            Scheduled.Clear();
        }
    }
}
