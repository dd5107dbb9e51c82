// Stand-in for Unity's Social API and the sign-in and leaderboards platform behind it (UnityEngine.Social, UnityEngine.SocialPlatforms).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser
        {
            get { return StandInSocial.user; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = StandInSocial.user.authenticated;
            if (ok)
            {
                StandInSocial.scores.Add((board, score));
            }
            StandInSocial.Answer(callback, ok);
        }

        // Progress only rises, as on the platform; 100 or more completes the achievement.
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = StandInSocial.user.authenticated;
            if (ok)
            {
                StandInSocial.Achievement achievement;
                if (!StandInSocial.achievements.TryGetValue(achievementID, out achievement))
                {
                    achievement = new StandInSocial.Achievement { id = achievementID };
                    StandInSocial.achievements[achievementID] = achievement;
                }
                achievement.percentCompleted = Math.Max(achievement.percentCompleted, progress);
                achievement.lastReportedDate = DateTime.Now;
            }
            StandInSocial.Answer(callback, ok);
        }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            IAchievement[] list = StandInSocial.user.authenticated
                ? new List<IAchievement>(StandInSocial.achievements.Values).ToArray()
                : new IAchievement[0];
            Engine.NextFrame(() => callback(list));
        }

        public static void ShowLeaderboardUI()
        {
            if (StandInSocial.user.authenticated)
            {
                // Unity's ShowLeaderboardUI asks the active social platform to show its
                // leaderboard screen. Here nothing is shown and the call is only counted.
                StandInSocial.leaderboardUIOpened++;
            }
            else
            {
                Debug.Log("ShowLeaderboardUI: not signed in");
            }
        }

        public static void ShowAchievementsUI()
        {
            if (StandInSocial.user.authenticated)
            {
                // As with the leaderboard, this stub shows no achievements screen and only counts
                // the call.
                StandInSocial.achievementsUIOpened++;
            }
            else
            {
                Debug.Log("ShowAchievementsUI: not signed in");
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
        bool completed { get; }
        DateTime lastReportedDate { get; }
    }

    // Host side of the platform: the player's name, a refusal switch, and what was reported or opened.
    public static class StandInSocial
    {
        public static string userName;
        public static bool refuses;
        public static List<(string board, long score)> scores;
        public static Dictionary<string, Achievement> achievements;
        public static int leaderboardUIOpened;
        public static int achievementsUIOpened;
        internal static LocalUser user;

        static StandInSocial()
        {
            Clear();
            Engine.Resetting += Clear;
        }

        static void Clear()
        {
            userName = "StandInUser";
            refuses = false;
            scores = new List<(string, long)>();
            achievements = new Dictionary<string, Achievement>();
            leaderboardUIOpened = 0;
            achievementsUIOpened = 0;
            user = new LocalUser();
        }

        internal static void Answer(Action<bool> callback, bool ok)
        {
            if (callback != null)
            {
                Engine.NextFrame(() => callback(ok));
            }
        }

        public class Achievement : IAchievement
        {
            public string id { get; internal set; }
            public double percentCompleted { get; internal set; }
            public bool completed
            {
                get { return percentCompleted >= 100; }
            }
            public DateTime lastReportedDate { get; internal set; }
        }

        internal class LocalUser : ILocalUser
        {
            string name = string.Empty;

            public bool authenticated { get; private set; }

            public string userName
            {
                get { return name; }
            }

            // The signed-in player's avatar picture (96 pixels square).
            public Texture2D image
            {
                get { return authenticated ? new Texture2D(96, 96) : null; }
            }

            // The platform answers on the next frame; the name is taken at sign-in.
            public void Authenticate(Action<bool> callback)
            {
                Engine.NextFrame(() =>
                {
                    if (!refuses)
                    {
                        authenticated = true;
                        name = StandInSocial.userName;
                    }
                    if (callback != null)
                    {
                        callback(authenticated);
                    }
                });
            }
        }
    }
}
