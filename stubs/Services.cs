// Stand-ins for the outside services the scripts call: Unity's Social API (a sign-in service: it
// prints what it would send), Unity Ads (prints that an ad would show) and the Android
// notifications plug-in (a device: prints the notification and its delay).
using System;
using UnityEngine;

namespace UnityEngine
{
    public static class Social
    {
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine($"Social: achievement {achievementID} progress {progress}");
            callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine($"Social: leaderboard {board} score {score}");
            callback(true);
        }

        public static void ShowAchievementsUI() => Console.WriteLine("Social: achievements screen shown");
        public static void ShowLeaderboardUI() => Console.WriteLine("Social: leaderboards screen shown");
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show(string placementId) => Console.WriteLine($"Ads: a {placementId} ad would show");
    }
}

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell }

    public static class NotificationManager
    {
        static int lastId;

        public static int Send(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell)
        {
            Console.WriteLine($"Notification: \"{title}\" - \"{message}\" ({smallIcon}, {smallIconColor}) in {delay.TotalSeconds} s");
            return ++lastId;
        }
    }
}
