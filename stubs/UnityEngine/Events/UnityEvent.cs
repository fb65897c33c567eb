// Stand-in for UnityEngine.Events.UnityEventBase / UnityEvent / UnityEvent<T0> (Unity engine): real runtime listener lists.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        // Runtime listeners are not serialized in Unity, so a cloned event starts without them.
        [NonSerialized]
        private List<Delegate> mCalls;

        internal void AddCall(Delegate call)
        {
            if (call == null)
            {
                return;
            }
            if (mCalls == null)
            {
                mCalls = new List<Delegate>();
            }
            mCalls.Add(call);
        }

        internal void RemoveCall(Delegate call)
        {
            if (call == null || mCalls == null)
            {
                return;
            }
            mCalls.RemoveAll(c => c.Equals(call));
        }

        // A copy, so that listeners added or removed while the event runs take effect from the next Invoke, as in Unity.
        internal Delegate[] Calls()
        {
            return mCalls == null ? new Delegate[0] : mCalls.ToArray();
        }

        public void RemoveAllListeners()
        {
            if (mCalls != null)
            {
                mCalls.Clear();
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddCall(call);
        }

        public void RemoveListener(UnityAction call)
        {
            RemoveCall(call);
        }

        public void Invoke()
        {
            foreach (Delegate call in Calls())
            {
                ((UnityAction)call)();
            }
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddCall(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            RemoveCall(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate call in Calls())
            {
                ((UnityAction<T0>)call)(arg0);
            }
        }
    }
}
