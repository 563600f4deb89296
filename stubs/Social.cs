// Stand-in for Google Play Games behind the Unity engine's social API: a sign-in service not reached here.
// It logs each report and sends nothing.
using System;

namespace UnityEngine
{
    public static class Social
    {
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Achievement reported: " + achievementID);
            callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Score reported: " + board + " " + score);
            callback(true);
        }
    }
}
