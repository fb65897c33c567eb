using System.Collections.Generic;
using UnityEngine;

namespace TimeWork
{
    /// <summary>
    /// Drives the registered TimedProperty timers each frame. It lives on a GameObject of its own
    /// that survives scene loads, made when the first timer starts.
    /// </summary>
    internal class TimedPropertyClock : MonoBehaviour
    {
        private static TimedPropertyClock sInstance;
        private readonly Dictionary<string, TimedProperty> mTimers = new Dictionary<string, TimedProperty>();

        internal static TimedPropertyClock pInstance
        {
            get
            {
                if (sInstance == null)
                {
                    GameObject clockObject = new GameObject("TimedPropertyClock");
                    DontDestroyOnLoad(clockObject);
                    sInstance = clockObject.AddComponent<TimedPropertyClock>();
                }
                return sInstance;
            }
        }

        internal void Register(string aId, TimedProperty aTimer)
        {
            mTimers[aId] = aTimer;
        }

        /// <summary>Takes the timer off the clock, if there is one (a clock gone with the game is not made again).</summary>
        internal static void Unregister(string aId, TimedProperty aTimer)
        {
            TimedProperty registered;
            if (sInstance != null && sInstance.mTimers.TryGetValue(aId, out registered) && registered == aTimer)
            {
                sInstance.mTimers.Remove(aId);
            }
        }

        void Update()
        {
            foreach (TimedProperty timer in new List<TimedProperty>(mTimers.Values))
            {
                timer.Tick();
            }
        }
    }
}
