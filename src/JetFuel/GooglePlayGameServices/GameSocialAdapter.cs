using UnityEngine;
using Common;

namespace JetFuel.GooglePlayGameServices
{
    /// <summary>
    /// The game's wrapper of Google Play Games (sign-in and achievements). No sign-in service is
    /// reachable here: the player stays signed out, Login fails, and achievement calls are dropped
    /// as the service would drop them for a signed-out player.
    /// </summary>
    public class GameSocialAdapter : MonoBehaviourSingleton<GameSocialAdapter>
    {
        /// <summary>Whether the player is signed in: never, without a sign-in service.</summary>
        public bool Authenicated
        {
            get { return false; }
        }

        public void Login()
        {
            Debug.Log("GameSocialAdapter: sign-in failed: Google Play Games is not available.");
        }

        public void UnlockAchievement(string aAchievementId)
        {
            if (!Authenicated)
            {
                Debug.Log("GameSocialAdapter: not signed in; achievement " + aAchievementId + " not unlocked.");
            }
        }

        public void IncrementalAchievement(string aAchievementId, int aSteps, int aTotalSteps)
        {
            if (!Authenicated)
            {
                Debug.Log("GameSocialAdapter: not signed in; achievement " + aAchievementId + " not advanced to " + aSteps + "/" + aTotalSteps + ".");
            }
        }

        public void ShowAchievementsUI()
        {
            if (!Authenicated)
            {
                Debug.Log("GameSocialAdapter: not signed in; no achievements to show.");
            }
        }
    }
}
