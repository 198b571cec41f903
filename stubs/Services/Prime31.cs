// Stand-in for the game sign-in and leaderboard service (no network here): signing in always
// succeeds, submitted scores are kept in memory per board, and a board shows its best score.
using System;
using System.Collections.Generic;

namespace Prime31
{
    public static class GPGManager
    {
        public static event Action<string> authenticationSucceededEvent;
        // Signing in and submitting never fail here, so the failure events are never raised.
#pragma warning disable CS0067
        public static event Action<string> authenticationFailedEvent;
        public static event Action<string, string> submitScoreFailedEvent;
#pragma warning restore CS0067
        public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;

        internal static void SignedIn(string playerId) => authenticationSucceededEvent?.Invoke(playerId);
        internal static void ScoreSubmitted(string board, Dictionary<string, object> report) => submitScoreSucceededEvent?.Invoke(board, report);
    }

    public static class PlayGameServices
    {
        static bool signedIn;
        static Dictionary<string, long> boards;
        static string lastBoard;

        public static void authenticate()
        {
            signedIn = true;
            GPGManager.SignedIn("player");
        }

        public static bool isSignedIn() => signedIn;

        public static void submitScore(string leaderboardId, long score, string tag)
        {
            boards ??= new Dictionary<string, long>();
            lastBoard = leaderboardId ?? "";
            boards.TryGetValue(lastBoard, out long best);
            boards[lastBoard] = Math.Max(best, score);
            GPGManager.ScoreSubmitted(leaderboardId, new Dictionary<string, object> { { "score", score } });
        }

        // Shows the board that scores were last submitted to.
        public static void showLeaderboards()
        {
            long best = 0;
            if (boards != null && lastBoard != null) boards.TryGetValue(lastBoard, out best);
            UnityEngine.Engine.Log("Leaderboard " + lastBoard + " best " + best);
        }
    }
}
