// Stand-in for the Google Play Games plugin (sign-in, leaderboards, achievements): a local player signs in,
// scores and achievement progress are kept on this machine and shown in the log; nothing leaves the machine.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
        readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public static PlayGamesPlatform Activate()
        {
            PlayGamesPlatform platform = new PlayGamesPlatform();
            Social.Active = platform;
            return platform;
        }

        public ILocalUser localUser { get { return user; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (!bestScores.TryGetValue(board, out best) || score > best)
                bestScores[board] = score;
            // In this stub a report never fails and the callback runs before ReportScore returns,
            // unlike the real plugin.
            callback(true);
        }

        public void ReportProgress(string achievementID, double progressDone, Action<bool> callback)
        {
            progress[achievementID] = progressDone;
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboard: " + bestScores.Count + " board(s)");
            foreach (KeyValuePair<string, long> entry in bestScores)
                Debug.Log("Leaderboard " + entry.Key + ": best score " + entry.Value);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Achievements: " + progress.Count + " reported");
            foreach (KeyValuePair<string, double> entry in progress)
                Debug.Log("Achievement " + entry.Key + ": " + entry.Value + "%");
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesLocalUser : ILocalUser
    {
        bool signedIn;

        /// <summary>
        /// In this stub sign-in always succeeds and the callback runs at once; the real plugin can
        /// fail and answers later.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            callback(signedIn);
        }

        public bool authenticated { get { return signedIn; } }
        public string userName { get { return Environment.UserName; } }
        public string id { get { return "local"; } }
    }
}
