// Stand-in for UnityMegaIntegration's Google Play Games sign-in and leaderboard: the local player is the
// one that PLAYGAMES_PLAYER names (unset, sign-in fails), and the leaderboard is kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityMegaIntegration
{
    public class PlayGamesManager : MonoBehaviour
    {
        public delegate void SignedInCallBack(bool success, string playerName, Sprite playerIcon);

        public delegate void LoadingScoreCallBack(int scoreValue);

        public static event SignedInCallBack signedInCallBack;

        public static event LoadingScoreCallBack loadingScoreCallBack;

        public static PlayGamesManager Instance;

        static readonly Dictionary<string, int> leaderboard = new Dictionary<string, int>();
        string player;
        //-------------------------------------------------------
        void Awake()
        {
            Instance = this;
        }
        //-------------------------------------------------------
        public void SignIn()
        {
            player = Environment.GetEnvironmentVariable("PLAYGAMES_PLAYER");
            if (string.IsNullOrEmpty(player))
            {
                player = null;
                signedInCallBack?.Invoke(false, null, null);
                return;
            }
            signedInCallBack?.Invoke(true, player, new Sprite { name = player + "Icon" });
            loadingScoreCallBack?.Invoke(leaderboard.GetValueOrDefault(player));
        }
        //-------------------------------------------------------
        public bool isAuthenticated()
        {
            return player != null;
        }
        //-------------------------------------------------------
        // The leaderboard keeps the player's best.
        public void UpdateScore(int score)
        {
            leaderboard[player] = Math.Max(score, leaderboard.GetValueOrDefault(player));
        }
        //-------------------------------------------------------
        public void ShowSpecificLeaderboardUI()
        {
            Console.WriteLine(player == null ? "Leaderboard: not signed in" : "Leaderboard: " + player + " " + leaderboard.GetValueOrDefault(player));
        }
    }
}
