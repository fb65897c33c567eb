using System;
using UnityEngine;

namespace TimeWork
{
    /// <summary>
    /// A countdown registered under an id. Init starts it for a number of seconds (real time, as
    /// the game's frames pass); its value is 0 while it runs and turns to 1 when the time is up,
    /// which ValueChanged reports once. A second Init under the same id replaces the first timer.
    /// ClearTimerIds stops it and frees its id.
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
            mEndTime = Time.realtimeSinceStartup + aDurationInSec;
            TimedPropertyClock.pInstance.Register(aId, this);
        }

        public void ClearTimerIds()
        {
            if (mId != null)
            {
                TimedPropertyClock.pInstance.Unregister(mId, this);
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
