// Stand-in for Prime31 Play Game Services: signs in a local player and keeps achievements in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public class GPGPlayerInfo
    {
        public string avatarUri = "";
        public string avatarUrl = "";
        public string avatarUriHiRes = "";
        public string avatarUrlHiRes = "";
        public string title = "";
        /// <summary>
        /// Fixed values in this stub, where the real plugin fills them from the signed-in account.
        /// </summary>
        public string playerId = "local_player";
        public string name = "Player";
    }

    public static class PlayGameServices
    {
        static GPGPlayerInfo player;
        /// <summary>
        /// Kept only in memory, so after a restart every achievement counts as newly unlocked
        /// again, unlike Play Game Services, which keeps them per player.
        /// </summary>
        static readonly HashSet<string> achievements = new HashSet<string>();

        // Signs in the local player at once; like the SDK, the result event arrives later (end of this frame),
        // so handlers added right after the call still get it.
        public static void authenticate()
        {
            Debug.Log("PlayGameServices: authenticate");
            player = player ?? new GPGPlayerInfo();
            Runtime.AtEndOfFrame(() => GPGManager.RaiseAuthenticationSucceeded(player.playerId));
        }

        public static bool isSignedIn() { return player != null; }

        public static void signOut() { player = null; }

        public static GPGPlayerInfo getLocalPlayerInfo() { return player; }

        public static void showAchievements() { Debug.Log("PlayGameServices: showAchievements " + string.Join(",", achievements)); }

        public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
        {
            Debug.Log("PlayGameServices: unlockAchievement " + achievementId);
            if (player == null)
            {
                Runtime.AtEndOfFrame(() => GPGManager.RaiseUnlockAchievementFailed(achievementId, "not signed in"));
                return;
            }
            bool newlyUnlocked = achievements.Add(achievementId);
            Runtime.AtEndOfFrame(() => GPGManager.RaiseUnlockAchievementSucceeded(achievementId, newlyUnlocked));
        }
    }

    public static class GPGManager
    {
        public static event Action<string> authenticationSucceededEvent;
        public static event Action<string> authenticationFailedEvent;
        public static event Action<string, bool> unlockAchievementSucceededEvent;
        public static event Action<string, string> unlockAchievementFailedEvent;

        internal static void RaiseAuthenticationSucceeded(string playerId) { authenticationSucceededEvent?.Invoke(playerId); }

        internal static void RaiseUnlockAchievementSucceeded(string id, bool newlyUnlocked) { unlockAchievementSucceededEvent?.Invoke(id, newlyUnlocked); }

        internal static void RaiseUnlockAchievementFailed(string id, string error) { unlockAchievementFailedEvent?.Invoke(id, error); }
    }
}
