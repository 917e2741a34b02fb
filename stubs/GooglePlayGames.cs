// Stand-in for the Google Play Games plugin (GooglePlayGames), a sign-in and leaderboard service that is
// not rebuilt: the local player signs in, and each leaderboard keeps the player's score in
// leaderboards.txt in the data folder, one id=value a line, read at each load and written at each
// report. Callbacks run before the call returns.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled;
        private static PlayGamesPlatform instance;
        private LocalPlayer player = new LocalPlayer();

        public static PlayGamesPlatform Instance {
            get {
                if (instance == null) {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        /// <summary>
        /// Makes this platform the one that Social routes to.
        /// </summary>
        public static void Activate() {
            Social.Active = Instance;
        }

        public ILocalUser localUser {
            get { return player; }
        }

        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount,
            LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback) {
            long score;
            ReadScores().TryGetValue(leaderboardId, out score);
            if (DebugLogEnabled) {
                Debug.Log("Play Games: " + leaderboardId + " loaded " + score);
            }
            callback(new LeaderboardScoreData(new PlayerScore(score)));
        }

        public void ReportScore(long score, string board, Action<bool> callback) {
            Dictionary<string, long> scores = ReadScores();
            scores[board] = score;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, long> pair in scores) {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(ScoresFile(), lines);
            if (DebugLogEnabled) {
                Debug.Log("Play Games: " + board + " reported " + score);
            }
            callback(true);
        }

        private static string ScoresFile() {
            return Path.Combine(Application.persistentDataPath, "leaderboards.txt");
        }

        private static Dictionary<string, long> ReadScores() {
            Dictionary<string, long> scores = new Dictionary<string, long>();
            if (File.Exists(ScoresFile())) {
                foreach (string line in File.ReadAllLines(ScoresFile())) {
                    int split = line.IndexOf('=');
                    scores[line.Substring(0, split)] = long.Parse(line.Substring(split + 1));
                }
            }
            return scores;
        }

        private class LocalPlayer : ILocalUser
        {
            public void Authenticate(Action<bool> callback) {
                callback(true);
            }
        }

        private class PlayerScore : IScore
        {
            public PlayerScore(long value) {
                this.value = value;
            }

            public long value { get; private set; }

            public string formattedValue {
                get { return value.ToString(); }
            }
        }
    }

    // Named by IClientImpl only; nothing calls them.
    public class TokenClient
    {
    }
}

namespace GooglePlayGames.BasicApi
{
    public class LeaderboardScoreData
    {
        public LeaderboardScoreData(IScore playerScore) {
            PlayerScore = playerScore;
        }

        public IScore PlayerScore { get; private set; }
    }

    // Named by IClientImpl only; nothing calls them.
    public class PlayerStats
    {
    }

    public class CommonStatusCodes
    {
    }

    public class PlayGamesClientConfiguration
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    // Named by InvitationReceivedDelegate only.
    public class Invitation
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    // Named by IClientImpl only.
    public class PlatformConfiguration
    {
    }
}
