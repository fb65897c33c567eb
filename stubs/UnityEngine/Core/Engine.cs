// Stand-in for the Unity player loop (Unity engine): scenes, lifecycle in Unity's order, coroutines, Invoke, destroy queue, frame steps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal sealed class SceneData
    {
        public string Name;
        public int BuildIndex;
        public int Handle;
        public bool IsLoaded = true;
        public readonly List<GameObject> Roots = new List<GameObject>();
    }

    public static class Engine
    {
        internal sealed class Invocation
        {
            public readonly string Method;
            public float Due;
            public readonly float Repeat;

            public Invocation(string method, float due, float repeat)
            {
                Method = method;
                Due = due;
                Repeat = repeat;
            }
        }

        private sealed class PendingLoad
        {
            public string Name;
            public LoadSceneMode Mode;
            public AsyncOperation Operation;
            public bool Unload;
            public int FramesLeft;
            // The scene an unload names, as it is loaded when the unload is asked for (Unity finds it by name then).
            public SceneData Target;
        }

        /// <summary>Seconds of game time one frame lasts (the fixed step of the stand-in's loop).</summary>
        public const float FrameTime = 0.02f;

        internal static event Action FixedStepHook;
        internal static event Action FrameEndHook;
        internal static event Action ResetHook;

        private static readonly Dictionary<string, Action> sBuilders = new Dictionary<string, Action>();
        private static readonly List<string> sBuildOrder = new List<string>();
        internal static readonly List<SceneData> Scenes = new List<SceneData>();
        internal static SceneData ActiveScene;
        private static SceneData sDontDestroy;
        private static SceneData sBuildTarget;
        private static int sBuildDepth;
        private static bool sBuildingAsset;
        private static int sNextHandle = 1;
        private static readonly List<Component> sPendingAwake = new List<Component>();
        private static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> sDestroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly List<PendingLoad> sLoads = new List<PendingLoad>();
        private static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();
        private static bool sEndOfFramePhase;

        /// <summary>True once Application.Quit was called.</summary>
        public static bool QuitRequested { get; internal set; }

        internal static bool IsBuilding
        {
            get { return sBuildDepth > 0; }
        }

        /// <summary>Registers the builder of a scene (the host's part that Unity's scene files would do); build index = order.</summary>
        public static void RegisterScene(string name, Action builder)
        {
            if (!sBuilders.ContainsKey(name))
            {
                sBuildOrder.Add(name);
            }
            sBuilders[name] = builder;
        }

        /// <summary>Creates a prefab or other asset GameObject: not in any scene, no lifecycle, filled like a scene object.</summary>
        public static GameObject BuildAsset(string name, Action<GameObject> build)
        {
            bool wasAsset = sBuildingAsset;
            sBuildingAsset = true;
            sBuildDepth++;
            try
            {
                GameObject go = new GameObject(name);
                if (build != null)
                {
                    build(go);
                }
                return go;
            }
            finally
            {
                sBuildDepth--;
                sBuildingAsset = wasAsset;
            }
        }

        /// <summary>Loads a scene at once (the host's first scene).</summary>
        public static void LoadSceneNow(string name, LoadSceneMode mode)
        {
            PerformLoad(name, mode);
        }

        /// <summary>Destroys every object and scene, resets time and input (the registered scene builders stay).</summary>
        public static void Reset()
        {
            foreach (SceneData s in Scenes.ToArray())
            {
                foreach (GameObject root in s.Roots.ToArray())
                {
                    DestroyNow(root);
                }
            }
            Scenes.Clear();
            ActiveScene = null;
            sDontDestroy = null;
            sPendingAwake.Clear();
            sBehaviours.Clear();
            sCoroutines.Clear();
            sDestroyQueue.Clear();
            sLoads.Clear();
            QuitRequested = false;
            Time.ResetClock();
            if (ResetHook != null)
            {
                ResetHook();
            }
        }

        /// <summary>Runs frames until the given seconds of unscaled game time have passed or the game quits.</summary>
        public static void Run(float seconds)
        {
            float end = Time.unscaledTime + seconds - FrameTime * 0.5f;
            while (Time.unscaledTime < end && !QuitRequested)
            {
                Step();
            }
        }

        /// <summary>Runs one frame: Start, FixedUpdate + physics, Update, Invoke, coroutines, LateUpdate, end of frame.</summary>
        public static void Step()
        {
            // Every frame lasts exactly FrameTime (0.02 s, so 50 frames per game second), however
            // long it really took. Unity measures deltaTime.
            Time.Advance(FrameTime);
            foreach (MonoBehaviour mb in sBehaviours.ToArray())
            {
                if (!mb.mStarted && IsLive(mb) && mb.enabled)
                {
                    mb.mStarted = true;
                    Message(mb, "Start", null);
                }
            }
            // Unity runs FixedUpdate as many times as fixedDeltaTime fits into the scaled frame
            // time. Here it runs exactly once a frame whenever time moves, at any timeScale, and
            // never at timeScale 0.
            if (Time.deltaTime > 0f)
            {
                Call("FixedUpdate");
                if (FixedStepHook != null)
                {
                    FixedStepHook();
                }
            }
            Call("Update");
            RunInvokes();
            RunCoroutines(false);
            Call("LateUpdate");
            sEndOfFramePhase = true;
            RunCoroutines(true);
            sEndOfFramePhase = false;
            if (FrameEndHook != null)
            {
                FrameEndHook();
            }
            RunDestroyQueue();
            RunLoads();
            sBehaviours.RemoveAll(b => b.mDestroyed);
            sCoroutines.RemoveAll(c => c.mDone || c.mStopped);
        }

        private static void Call(string message)
        {
            foreach (MonoBehaviour mb in sBehaviours.ToArray())
            {
                if (mb.mStarted && mb.enabled && IsLive(mb))
                {
                    Message(mb, message, null);
                }
            }
        }

        /// <summary>
        /// What the device tells the game, as Unity does: the message (OnApplicationFocus, OnApplicationPause,
        /// OnApplicationQuit) to every behaviour on an active object.
        /// </summary>
        public static void SendToAll(string message, object arg)
        {
            foreach (MonoBehaviour mb in sBehaviours.ToArray())
            {
                if (IsLive(mb))
                {
                    Message(mb, message, arg);
                }
            }
        }

        internal static bool IsLive(Component c)
        {
            GameObject go = c.gameObject;
            return !c.mDestroyed && go != null && !go.mIsAsset && go.activeInHierarchy;
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.FullName + ":" + name + ":" + argCount;
            MethodInfo found;
            if (sMethods.TryGetValue(key, out found))
            {
                return found;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argCount)
                    {
                        found = m;
                        break;
                    }
                }
            }
            sMethods[key] = found;
            return found;
        }

        /// <summary>Calls a message method by name, as Unity does; returns whether a receiver existed.</summary>
        internal static bool Message(Object target, string name, object arg)
        {
            MethodInfo m = FindMethod(target.GetType(), name, arg == null ? 0 : 1);
            object[] args = new object[0];
            if (m == null && arg != null)
            {
                m = FindMethod(target.GetType(), name, 0);
            }
            else if (arg != null)
            {
                args = new[] { arg };
            }
            if (m == null)
            {
                return false;
            }
            try
            {
                object result = m.Invoke(target, args);
                IEnumerator routine = result as IEnumerator;
                MonoBehaviour mb = target as MonoBehaviour;
                if (routine != null && mb != null && IsLive(mb))
                {
                    StartCoroutine(mb, routine, name);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return true;
        }

        // ---- object registry and lifecycle ----

        internal static int DetachDepth;

        internal static void AttachClone(GameObject root, Transform parent, bool worldPositionStays)
        {
            bool asAsset = sBuildingAsset || (parent != null && parent.gameObject.mIsAsset);
            List<Component> all = SubtreeComponents(root);
            foreach (Component c in all)
            {
                c.gameObject.mIsAsset = asAsset;
            }
            if (!asAsset)
            {
                RegisterNew(root);
            }
            if (parent != null)
            {
                root.transform.SetParent(parent, worldPositionStays);
            }
            if (asAsset)
            {
                return;
            }
            if (IsBuilding)
            {
                sPendingAwake.AddRange(all);
            }
            else if (root.activeInHierarchy)
            {
                OnHierarchyActiveChanged(root, true);
            }
        }

        internal static void RegisterNew(GameObject go)
        {
            if (sBuildingAsset || DetachDepth > 0)
            {
                go.mIsAsset = true;
                return;
            }
            SceneData scene = sBuildTarget ?? ActiveScene;
            if (scene == null)
            {
                // Unity always has a scene loaded. Here an object made before any load gets a new
                // active scene named Untitled, with build index -1.
                scene = NewScene("Untitled", -1);
                ActiveScene = scene;
            }
            go.mScene = scene;
            scene.Roots.Add(go);
        }

        internal static void MarkAsset(GameObject go)
        {
            if (go.mScene != null)
            {
                go.mScene.Roots.Remove(go);
            }
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.mIsAsset = true;
            }
        }

        internal static void OnParentChanged(GameObject go, bool wasRoot)
        {
            Transform parent = go.transform.parent;
            if (parent != null)
            {
                if (wasRoot && go.mScene != null)
                {
                    go.mScene.Roots.Remove(go);
                }
                SetSceneOfTree(go, parent.root.gameObject.mScene);
            }
            else if (!wasRoot && !go.mIsAsset)
            {
                if (go.mScene == null)
                {
                    go.mScene = ActiveScene;
                }
                go.mScene.Roots.Add(go);
            }
        }

        private static void SetSceneOfTree(GameObject go, SceneData scene)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.mScene = scene;
            }
        }

        internal static void MoveToDontDestroy(GameObject root)
        {
            if (root.mIsAsset)
            {
                return;
            }
            if (sDontDestroy == null)
            {
                sDontDestroy = NewScene("DontDestroyOnLoad", -1);
            }
            if (root.mScene != null)
            {
                root.mScene.Roots.Remove(root);
            }
            SetSceneOfTree(root, sDontDestroy);
            sDontDestroy.Roots.Add(root);
        }

        internal static void OnComponentAdded(Component c)
        {
            if (c.gameObject.mIsAsset)
            {
                return;
            }
            if (IsBuilding)
            {
                sPendingAwake.Add(c);
                return;
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && IsLive(mb))
            {
                Awaken(mb);
            }
        }

        private static void Awaken(MonoBehaviour mb)
        {
            if (!mb.mAwoken)
            {
                mb.mAwoken = true;
                sBehaviours.Add(mb);
                Message(mb, "Awake", null);
            }
            if (mb.enabled && !mb.mEnabledCalled && IsLive(mb))
            {
                mb.mEnabledCalled = true;
                Message(mb, "OnEnable", null);
            }
        }

        private static void Disable(MonoBehaviour mb)
        {
            if (mb.mEnabledCalled)
            {
                mb.mEnabledCalled = false;
                Message(mb, "OnDisable", null);
            }
        }

        internal static void OnHierarchyActiveChanged(GameObject go, bool active)
        {
            if (go.mIsAsset || IsBuilding)
            {
                return;
            }
            foreach (Component c in SubtreeComponents(go))
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.mDestroyed)
                {
                    continue;
                }
                if (active)
                {
                    if (mb.gameObject.activeInHierarchy)
                    {
                        Awaken(mb);
                    }
                }
                else
                {
                    Disable(mb);
                    StopCoroutinesOf(mb);
                }
            }
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.mAwoken || !IsLive(mb))
            {
                return;
            }
            if (b.enabled)
            {
                Awaken(mb);
            }
            else
            {
                Disable(mb);
            }
        }

        private static List<Component> SubtreeComponents(GameObject go)
        {
            List<Component> result = new List<Component>();
            Collect(go, result);
            return result;
        }

        private static void Collect(GameObject go, List<Component> result)
        {
            result.AddRange(go.mComponents);
            foreach (Transform child in go.transform.Children.ToArray())
            {
                Collect(child.gameObject, result);
            }
        }

        internal static IEnumerable<GameObject> AllRoots()
        {
            return Scenes.Where(s => s.IsLoaded).SelectMany(s => s.Roots.ToArray());
        }

        internal static IEnumerable<GameObject> AllSceneObjects()
        {
            foreach (GameObject root in AllRoots())
            {
                foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
                {
                    yield return t.gameObject;
                }
            }
        }

        // Scene order (roots, then each object before its children); an inactive or destroyed object's subtree is skipped whole,
        // as none of it is active in the hierarchy.
        internal static IEnumerable<Object> FindObjects(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject root in AllRoots().ToArray())
            {
                CollectActive(root, type, found);
            }
            return found;
        }

        private static void CollectActive(GameObject go, Type type, List<Object> found)
        {
            if (go.mDestroyed || !go.mActiveSelf)
            {
                return;
            }
            if (type.IsInstanceOfType(go))
            {
                found.Add(go);
            }
            foreach (Component c in go.mComponents)
            {
                if (type.IsInstanceOfType(c) && !c.mDestroyed)
                {
                    found.Add(c);
                }
            }
            foreach (Transform child in go.transform.Children)
            {
                CollectActive(child.gameObject, type, found);
            }
        }

        /// <summary>Live components of the given type on active GameObjects in loaded scenes.</summary>
        internal static IEnumerable<T> Live<T>() where T : Component
        {
            return FindObjects(typeof(T)).Cast<T>();
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            sDestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        private static void RunDestroyQueue()
        {
            foreach (KeyValuePair<Object, float> entry in sDestroyQueue.ToArray())
            {
                if (entry.Value <= Time.time + 1e-5f)
                {
                    sDestroyQueue.Remove(entry);
                    if (!Object.IsNull(entry.Key))
                    {
                        DestroyNow(entry.Key);
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                List<Component> all = SubtreeComponents(go);
                foreach (Component c in all)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.mDestroyed)
                    {
                        Disable(mb);
                    }
                }
                foreach (Component c in all)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.mAwoken && !mb.mDestroyed)
                    {
                        Message(mb, "OnDestroy", null);
                    }
                }
                foreach (Component c in all)
                {
                    c.mDestroyed = true;
                    c.gameObject.mDestroyed = true;
                }
                Transform parent = go.transform.parent;
                if (parent != null)
                {
                    parent.Children.Remove(go.transform);
                }
                else if (go.mScene != null)
                {
                    go.mScene.Roots.Remove(go);
                }
            }
            else if (comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted.");
                    return;
                }
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null)
                {
                    Disable(mb);
                    if (mb.mAwoken)
                    {
                        Message(mb, "OnDestroy", null);
                    }
                }
                comp.mDestroyed = true;
                comp.gameObject.mComponents.Remove(comp);
            }
            else
            {
                // Other objects are only marked destroyed, with no OnDisable or OnDestroy, which
                // Unity sends to a ScriptableObject it destroys.
                obj.mDestroyed = true;
            }
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine(owner, routine, methodName);
            owner.mCoroutines.RemoveAll(x => x.mDone || x.mStopped);
            owner.mCoroutines.Add(c);
            sCoroutines.Add(c);
            Resume(c);
            return c;
        }

        private static void StopCoroutinesOf(MonoBehaviour mb)
        {
            foreach (Coroutine c in mb.mCoroutines)
            {
                c.mStopped = true;
            }
            mb.mInvokes.Clear();
        }

        private static bool IsWaiting(Coroutine c, bool endOfFrame)
        {
            object w = c.mWaitingOn;
            if (w is WaitForEndOfFrame)
            {
                return !endOfFrame;
            }
            if (endOfFrame)
            {
                return true;
            }
            if (w == null)
            {
                return false;
            }
            float until;
            if (w is float)
            {
                until = (float)w;
                return Time.time + 1e-5f < until;
            }
            CustomYieldInstruction custom = w as CustomYieldInstruction;
            if (custom != null)
            {
                return custom.keepWaiting;
            }
            Coroutine nested = w as Coroutine;
            if (nested != null)
            {
                return !(nested.mDone || nested.mStopped);
            }
            AsyncOperation op = w as AsyncOperation;
            if (op != null)
            {
                return !op.isDone;
            }
            return false;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in sCoroutines.ToArray())
            {
                if (c.mDone || c.mStopped)
                {
                    continue;
                }
                if (c.mOwner.mDestroyed || !IsLive(c.mOwner))
                {
                    c.mStopped = true;
                    continue;
                }
                if (c.mFrameStarted == Time.frameCount && !endOfFrame && !(c.mWaitingOn is WaitForEndOfFrame))
                {
                    continue;
                }
                if (!IsWaiting(c, endOfFrame))
                {
                    Resume(c);
                }
            }
        }

        private static void Resume(Coroutine c)
        {
            c.mFrameStarted = Time.frameCount;
            c.mWaitingOn = null;
            int guard = 0;
            while (!c.mStopped)
            {
                IEnumerator top = c.mStack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.mDone = true;
                    return;
                }
                if (!moved)
                {
                    c.mStack.Pop();
                    if (c.mStack.Count == 0)
                    {
                        c.mDone = true;
                        return;
                    }
                    // A cap Unity lacks: after 1000 finished nested routines in one resume, the
                    // coroutine stops for this frame with nothing to wait on and goes on next
                    // frame.
                    if (++guard > 1000)
                    {
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator && !(y is CustomYieldInstruction))
                {
                    c.mStack.Push((IEnumerator)y);
                    continue;
                }
                WaitForSeconds wait = y as WaitForSeconds;
                c.mWaitingOn = wait != null ? (object)(Time.time + wait.mSeconds) : y;
                if (sEndOfFramePhase && y is WaitForEndOfFrame)
                {
                    c.mWaitingOn = null;
                }
                return;
            }
        }

        private static void RunInvokes()
        {
            foreach (MonoBehaviour mb in sBehaviours.ToArray())
            {
                if (mb.mInvokes.Count == 0 || !IsLive(mb))
                {
                    continue;
                }
                foreach (Invocation inv in mb.mInvokes.ToArray())
                {
                    if (inv.Due > Time.time + 1e-5f || !mb.mInvokes.Contains(inv))
                    {
                        continue;
                    }
                    if (inv.Repeat > 0f)
                    {
                        inv.Due += inv.Repeat;
                    }
                    else
                    {
                        mb.mInvokes.Remove(inv);
                    }
                    if (!Message(mb, inv.Method, null))
                    {
                        Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.Method + " couldn't be called.");
                    }
                }
            }
        }

        // ---- scenes ----

        private static SceneData NewScene(string name, int buildIndex)
        {
            SceneData s = new SceneData { Name = name, BuildIndex = buildIndex, Handle = sNextHandle++ };
            Scenes.Add(s);
            return s;
        }

        internal static int BuildIndexOf(string name)
        {
            return sBuildOrder.IndexOf(name);
        }

        internal static string SceneNameAt(int buildIndex)
        {
            return buildIndex >= 0 && buildIndex < sBuildOrder.Count ? sBuildOrder[buildIndex] : null;
        }

        internal static AsyncOperation QueueLoad(string name, LoadSceneMode mode, int frames)
        {
            AsyncOperation op = new AsyncOperation();
            PendingLoad load = new PendingLoad { Name = name, Mode = mode, Operation = op, FramesLeft = frames };
            op.mIsDone = () => load.Operation == null;
            sLoads.Add(load);
            return op;
        }

        internal static AsyncOperation QueueUnload(string name)
        {
            AsyncOperation op = new AsyncOperation();
            PendingLoad load = new PendingLoad { Name = name, Unload = true, Operation = op, Target = Scenes.FirstOrDefault(x => x.Name == name && x.IsLoaded) };
            op.mIsDone = () => load.Operation == null;
            sLoads.Add(load);
            return op;
        }

        private static void RunLoads()
        {
            foreach (PendingLoad load in sLoads.ToArray())
            {
                if (load.FramesLeft-- > 0)
                {
                    continue;
                }
                sLoads.Remove(load);
                if (load.Unload)
                {
                    SceneData s = load.Target;
                    if (s != null && s.IsLoaded)
                    {
                        UnloadScene(s);
                    }
                }
                else
                {
                    PerformLoad(load.Name, load.Mode);
                }
                load.Operation = null;
            }
        }

        private static void UnloadScene(SceneData s)
        {
            foreach (GameObject root in s.Roots.ToArray())
            {
                DestroyNow(root);
            }
            s.IsLoaded = false;
            Scenes.Remove(s);
            if (ActiveScene == s)
            {
                ActiveScene = Scenes.FirstOrDefault(x => x != sDontDestroy);
            }
            SceneManager.RaiseUnloaded(new Scene(s));
        }

        private static void PerformLoad(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData s in Scenes.ToArray())
                {
                    if (s != sDontDestroy)
                    {
                        UnloadScene(s);
                    }
                }
            }
            SceneData scene = NewScene(name, BuildIndexOf(name));
            if (mode == LoadSceneMode.Single || ActiveScene == null)
            {
                ActiveScene = scene;
            }
            Action builder;
            // Unity refuses a scene missing from the build list with an error. Here it loads empty
            // after a warning, with build index -1.
            if (!sBuilders.TryGetValue(name, out builder))
            {
                Debug.LogWarning("Scene '" + name + "' has no builder: it loads empty.");
            }
            SceneData previousTarget = sBuildTarget;
            sBuildTarget = scene;
            sBuildDepth++;
            int pendingFrom = sPendingAwake.Count;
            try
            {
                if (builder != null)
                {
                    builder();
                }
            }
            finally
            {
                sBuildDepth--;
                sBuildTarget = previousTarget;
            }
            if (!IsBuilding)
            {
                List<Component> pending = sPendingAwake.ToList();
                sPendingAwake.Clear();
                foreach (Component c in pending)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && IsLive(mb))
                    {
                        Awaken(mb);
                    }
                }
            }
            SceneManager.RaiseLoaded(new Scene(scene), mode);
        }

        /// <summary>Names of the loaded scenes, in load order (the host's screen shows them).</summary>
        public static string[] LoadedSceneNames()
        {
            return Scenes.Where(s => s.IsLoaded).Select(s => s.Name).ToArray();
        }

        internal static SceneData SceneByHandle(int handle)
        {
            return Scenes.FirstOrDefault(s => s.Handle == handle);
        }
    }
}
