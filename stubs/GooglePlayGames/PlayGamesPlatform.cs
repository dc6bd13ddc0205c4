// Stand-in for the Google Play Games plug-in: a sign-in service is not rebuilt.
// Activate makes it Social.Active; sign-in succeeds; reports succeed; each call is logged.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }
            public void Authenticate(Action<bool> callback)
            {
                Debug.Log("[PlayGames] signed in");
                authenticated = true;
                callback(true);
            }
        }

        public ILocalUser localUser { get; } = new LocalUser();

        public static PlayGamesPlatform Activate()
        {
            var platform = new PlayGamesPlatform();
            Social.Active = platform;
            return platform;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("[PlayGames] ReportScore " + score + " to " + board);
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("[PlayGames] ReportProgress " + achievementID + " " + progress);
            callback(true);
        }

        public void ShowLeaderboardUI() => Debug.Log("[PlayGames] ShowLeaderboardUI");
        public void ShowAchievementsUI() => Debug.Log("[PlayGames] ShowAchievementsUI");
    }
}
