// Stand-in for UnityEngine.MonoBehaviour (Unity engine): lifecycle state, coroutines, Invoke/InvokeRepeating.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken;
        internal bool mStarted;
        internal bool mEnabledCalled;
        internal readonly List<Coroutine> mCoroutines = new List<Coroutine>();
        internal readonly List<Engine.Invocation> mInvokes = new List<Engine.Invocation>();

        public bool useGUILayout = true;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)m.Invoke(this, value == null ? new object[0] : new[] { value });
            if (!gameObject.activeInHierarchy)
            {
                return null;
            }
            return Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.mStopped = true;
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in mCoroutines)
            {
                if (c.mRoutine == routine)
                {
                    c.mStopped = true;
                }
            }
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in mCoroutines)
            {
                if (c.mMethodName == methodName)
                {
                    c.mStopped = true;
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in mCoroutines)
            {
                c.mStopped = true;
            }
        }

        public void Invoke(string methodName, float time)
        {
            mInvokes.Add(new Engine.Invocation(methodName, Time.time + time, -1f));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            mInvokes.Add(new Engine.Invocation(methodName, Time.time + time, repeatRate));
        }

        public void CancelInvoke()
        {
            mInvokes.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            mInvokes.RemoveAll(i => i.Method == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return mInvokes.Exists(i => i.Method == methodName);
        }

        public bool IsInvoking()
        {
            return mInvokes.Count > 0;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            Engine.Message(so, "Awake", null);
            Engine.Message(so, "OnEnable", null);
            return so;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour mOwner;
        internal readonly string mMethodName;
        internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        internal readonly IEnumerator mRoutine;
        internal object mWaitingOn;
        internal bool mStopped;
        internal bool mDone;
        internal int mFrameStarted = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            mOwner = owner;
            mRoutine = routine;
            mMethodName = methodName;
            mStack.Push(routine);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float seconds)
        {
            mSeconds = seconds;
        }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float mUntil;

        public WaitForSecondsRealtime(float time)
        {
            mUntil = Time.realtimeSinceStartup + time;
        }

        public override bool keepWaiting
        {
            get { return Time.realtimeSinceStartup < mUntil; }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> mPredicate;

        public WaitUntil(Func<bool> predicate)
        {
            mPredicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !mPredicate(); }
        }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> mPredicate;

        public WaitWhile(Func<bool> predicate)
        {
            mPredicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return mPredicate(); }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> mIsDone;
        internal Action mOnDone;
        private bool mDone;

        public bool allowSceneActivation = true;
        public int priority;

        public bool isDone
        {
            get
            {
                if (!mDone && (mIsDone == null || mIsDone()))
                {
                    mDone = true;
                    if (mOnDone != null)
                    {
                        mOnDone();
                    }
                    Action<AsyncOperation> handler = completedHandler;
                    completedHandler = null;
                    if (handler != null)
                    {
                        handler(this);
                    }
                }
                return mDone;
            }
        }

        public float progress
        {
            // Progress is only ever 0 or 1 here. Unity reports fractional load progress, and holds
            // at 0.9 while allowSceneActivation is false.
            get { return isDone ? 1f : 0f; }
        }

        private Action<AsyncOperation> completedHandler;

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (mDone)
                {
                    value(this);
                }
                else
                {
                    completedHandler += value;
                }
            }
            remove { completedHandler -= value; }
        }
    }
}
