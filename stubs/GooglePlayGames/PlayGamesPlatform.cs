// A sign-in and leaderboard stand-in for Google Play Games: sign-in succeeds for a local player,
// and scores are kept in memory per leaderboard while signed in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
        public static bool DebugLogEnabled;
        public readonly Dictionary<string, List<long>> Scores = new Dictionary<string, List<long>>();

        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get; private set; }

        /// <summary>Makes a platform the one Social goes to.</summary>
        public static PlayGamesPlatform Activate() {
            PlayGamesPlatform platform = new PlayGamesPlatform();
            Social.Active = platform;
            return platform;
        }

        public void Authenticate(Action<bool> callback) {
            authenticated = true;
            callback(true);
        }

        public void SignOut() { authenticated = false; }

        public void ReportScore(long score, string board, Action<bool> callback) {
            if (authenticated) {
                if (!Scores.ContainsKey(board)) {
                    Scores[board] = new List<long>();
                }
                Scores[board].Add(score);
            }
            callback(authenticated);
        }

        public void ShowLeaderboardUI() {
            foreach (string board in Scores.Keys) {
                ShowLeaderboardUI(board);
            }
        }

        /// <summary>
        /// Writes the board's stored scores, highest first, to the log, whereas Play Games opens
        /// its leaderboard screen; an unknown board logs an empty list.
        /// </summary>
        public void ShowLeaderboardUI(string board) {
            List<long> scores;
            Scores.TryGetValue(board, out scores);
            Debug.Log("Leaderboard " + board + ": " + string.Join(", ", (scores ?? new List<long>()).OrderByDescending(s => s)));
        }
    }
}
