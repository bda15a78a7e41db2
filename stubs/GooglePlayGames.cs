// Stand-in for the Google Play Games plug-in: a plain local sign-in that keeps the scores reported
// per leaderboard and prints them when the leaderboard is shown. No server is reached.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
        /// <summary>Best score kept per leaderboard.</summary>
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static void Activate() { Social.Active = Instance; }

        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Console.WriteLine("[play games] signed in");
            callback(true);
        }

        public void SignOut()
        {
            authenticated = false;
            Console.WriteLine("[play games] signed out");
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!authenticated)
            {
                callback(false);
                return;
            }
            scores[board] = scores.TryGetValue(board, out long best) ? Math.Max(best, score) : score;
            Console.WriteLine("[play games] score " + score + " reported to " + board);
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("[play games] leaderboards: " + (scores.Count == 0 ? "no scores" : string.Join(", ", scores.Select(s => s.Key + " " + s.Value))));
        }
    }
}
