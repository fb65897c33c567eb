using UnityEngine;

namespace Common
{
    /// <summary>
    /// Base of the game's one-per-game components (DownloadManager, FileManager...). Instance is the
    /// first one that woke, or else the live one found in the loaded scenes; null when none exists.
    /// A later copy does not replace it.
    /// </summary>
    public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T sInstance;

        public static T Instance
        {
            get
            {
                // A destroyed instance compares equal to null, so the next live one is looked up.
                if (sInstance == null)
                {
                    sInstance = FindObjectOfType<T>();
                }
                return sInstance;
            }
        }

        private void Awake()
        {
            if (sInstance == null)
            {
                sInstance = this as T;
            }
        }
    }
}
