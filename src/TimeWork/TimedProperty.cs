using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace TimeWork
{
    /// <summary>
    /// A countdown registered under an id. Init starts it for a number of seconds (real time, as
    /// the game's frames pass); its value is 0 while it runs and turns to 1 when the time is up,
    /// which ValueChanged reports once. A second Init under the same id replaces the first timer.
    /// ClearTimerIds stops it and frees its id. The first start of an id is kept under the id plus
    /// "TIME" (the device clock's ticks), so a later Init of that id, also after a restart, goes on
    /// from that start.
    /// </summary>
    public class TimedProperty
    {
        public event Action<int> ValueChanged;

        private string mId;
        private float mEndTime;
        private int mValue;

        public void Init(string aId, long aDurationInSec)
        {
            ClearTimerIds();
            mId = aId;
            mValue = 0;
            long lStart;
            if (!long.TryParse(ObscuredPrefs.GetString(aId + "TIME"), out lStart))
            {
                lStart = DateTime.Now.Ticks;
                ObscuredPrefs.SetString(aId + "TIME", lStart.ToString());
            }
            mEndTime = Time.realtimeSinceStartup + aDurationInSec - (float)TimeSpan.FromTicks(DateTime.Now.Ticks - lStart).TotalSeconds;
            TimedPropertyClock.pInstance.Register(aId, this);
        }

        public void ClearTimerIds()
        {
            if (mId != null)
            {
                TimedPropertyClock.Unregister(mId, this);
                mId = null;
            }
        }

        /// <summary>Called by the clock each frame while registered.</summary>
        internal void Tick()
        {
            if (mValue == 0 && Time.realtimeSinceStartup >= mEndTime)
            {
                mValue = 1;
                if (ValueChanged != null)
                {
                    ValueChanged(mValue);
                }
            }
        }
    }
}
