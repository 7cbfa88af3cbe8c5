// Stand-in for Unity's engine: the social API. Before a platform is activated, sign-in fails.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
    public interface ILocalUser {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine {
    public static class Social {
        static ISocialPlatform active;

        /// <summary>
        /// With no platform set, this gives one whose sign-in always fails. Unity's default local
        /// platform lets sign-in succeed.
        /// </summary>
        public static ISocialPlatform Active { get { return active ?? (active = new None()); } set { active = value; } }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }

        class None : ISocialPlatform, ILocalUser {
            public ILocalUser localUser { get { return this; } }
            public bool authenticated { get { return false; } }
            public void Authenticate(Action<bool> callback) { callback(false); }
            public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
            public void ShowLeaderboardUI() { }
        }
    }
}
