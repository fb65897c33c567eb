// Stand-in for UnityEngine.Events.UnityEventBase / UnityEvent / UnityEvent<T0> (Unity engine): real runtime listener lists, and
// the persistent calls a scene or prefab holds (invoked first, kept by Instantiate with their targets remapped to the clone).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        // Runtime listeners are not serialized in Unity, so a cloned event starts without them.
        [NonSerialized]
        private List<Delegate> mCalls;

        // A call set in the editor (UnityEditor.Events.UnityEventTools): target, method, and either the event's own argument
        // (dynamic) or a fixed one.
        private sealed class PersistentCall
        {
            public Object Target;
            public MethodInfo Method;
            public bool Dynamic;
            public object Argument;
        }

        [NonSerialized]
        private List<PersistentCall> mPersistentCalls;

        internal void AddPersistentCall(Delegate call, bool dynamic, object argument)
        {
            Object target = call.Target as Object;
            if (target == null)
            {
                throw new ArgumentException("A persistent call needs a UnityEngine.Object target.");
            }
            if (mPersistentCalls == null)
            {
                mPersistentCalls = new List<PersistentCall>();
            }
            mPersistentCalls.Add(new PersistentCall { Target = target, Method = call.Method, Dynamic = dynamic, Argument = argument });
        }

        /// <summary>A new event of the same type holding the persistent calls, their targets mapped (Instantiate).</summary>
        internal UnityEventBase CloneWithPersistentCalls(Func<Object, Object> map)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            if (mPersistentCalls != null)
            {
                copy.mPersistentCalls = new List<PersistentCall>();
                foreach (PersistentCall call in mPersistentCalls)
                {
                    copy.mPersistentCalls.Add(new PersistentCall { Target = map(call.Target), Method = call.Method, Dynamic = call.Dynamic, Argument = call.Argument });
                }
            }
            return copy;
        }

        // Persistent calls run first, as in Unity; a call whose target was destroyed is skipped.
        internal void InvokePersistent(object eventArgument)
        {
            if (mPersistentCalls == null)
            {
                return;
            }
            foreach (PersistentCall call in mPersistentCalls.ToArray())
            {
                if (Object.IsNull(call.Target))
                {
                    continue;
                }
                object[] args = call.Method.GetParameters().Length == 0 ? null : new[] { call.Dynamic ? eventArgument : call.Argument };
                try
                {
                    call.Method.Invoke(call.Target, args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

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
            InvokePersistent(null);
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
            InvokePersistent(arg0);
            foreach (Delegate call in Calls())
            {
                ((UnityAction<T0>)call)(arg0);
            }
        }
    }
}
