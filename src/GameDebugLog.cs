/*
 * Filters messages sent to Unity's console by a numeric level held in static fields, so every
 * caller shares one setting. Log and Warning apply the same test. With _CurrentLevelOnly set, only
 * a message whose level equals _CurrentLevel passes. Otherwise any level at or above it passes.
 */
using UnityEngine;

public class GameDebugLog
{
		//GamePlay Log levels
		public static int CORE_ENGINE = 100;
		public static int GAMEPLAY = 200;

		// Current Debug level
		public static int _CurrentLevel = 100;
        public static bool _CurrentLevelOnly = true;

        public GameDebugLog()
        {
        }

        public static void SetLevel(int level)
        {
            _CurrentLevel = level;
        }

        public static void Log(object message, int logLevel = 100)
        {
            // Example: with _CurrentLevel 100 and exact mode off, a GAMEPLAY (200) message prints,
            // but with exact mode on it is dropped.
            if(!_CurrentLevelOnly)
            {
                if (logLevel >= _CurrentLevel)
                {
                    Debug.Log(message.ToString());
                }
            }
            else
            {
                if(logLevel == _CurrentLevel)
                {
                    Debug.Log(message.ToString());
                }
            }
        }

        public static void Warning(object message, int logLevel = 100)
        {
            if (!_CurrentLevelOnly)
            {
                if (logLevel >= _CurrentLevel)
                {
                    Debug.LogWarning(message.ToString());
                }
            }
            else
            {
                if (logLevel == _CurrentLevel)
                {
                    Debug.LogWarning(message.ToString());
                }
            }
        }
}
