// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes are built by the builders the host registers with Engine.RegisterScene.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        private readonly int mHandle;

        internal Scene(SceneData data)
        {
            mHandle = data == null ? 0 : data.Handle;
        }

        private SceneData Data
        {
            get { return Engine.SceneByHandle(mHandle); }
        }

        public int handle
        {
            get { return mHandle; }
        }

        public string name
        {
            get { return Data == null ? null : Data.Name; }
        }

        public int buildIndex
        {
            get { return Data == null ? -1 : Data.BuildIndex; }
        }

        public bool isLoaded
        {
            get { return Data != null && Data.IsLoaded; }
        }

        public bool IsValid()
        {
            return Data != null;
        }

        public GameObject[] GetRootGameObjects()
        {
            return Data == null ? new GameObject[0] : Data.Roots.ToArray();
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a.mHandle == b.mHandle;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.mHandle != b.mHandle;
        }

        public override bool Equals(object other)
        {
            return other is Scene && ((Scene)other).mHandle == mHandle;
        }

        public override int GetHashCode()
        {
            return mHandle;
        }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;

        internal static void RaiseLoaded(Scene scene, LoadSceneMode mode)
        {
            if (sceneLoaded != null)
            {
                foreach (Delegate d in sceneLoaded.GetInvocationList())
                {
                    try
                    {
                        ((Action<Scene, LoadSceneMode>)d)(scene, mode);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }

        internal static void RaiseUnloaded(Scene scene)
        {
            if (sceneUnloaded != null)
            {
                sceneUnloaded(scene);
            }
        }

        public static int sceneCount
        {
            get { return Engine.Scenes.Count(s => s.BuildIndex >= 0 || s.Name != "DontDestroyOnLoad"); }
        }

        public static Scene GetActiveScene()
        {
            return new Scene(Engine.ActiveScene);
        }

        public static bool SetActiveScene(Scene scene)
        {
            SceneData data = Engine.SceneByHandle(scene.handle);
            if (data == null || !data.IsLoaded)
            {
                Debug.LogError("SceneManager.SetActiveScene failed; scene is not loaded and therefore cannot be set active");
                return false;
            }
            Engine.ActiveScene = data;
            return true;
        }

        public static Scene GetSceneByName(string name)
        {
            return new Scene(Engine.Scenes.FirstOrDefault(s => s.Name == name && s.IsLoaded));
        }

        public static Scene GetSceneAt(int index)
        {
            return new Scene(Engine.Scenes[index]);
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.QueueLoad(sceneName, mode, 0);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            Engine.QueueLoad(Engine.SceneNameAt(sceneBuildIndex), mode, 0);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return Engine.QueueLoad(sceneName, mode, 1);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            return Engine.QueueLoad(Engine.SceneNameAt(sceneBuildIndex), mode, 1);
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            return Engine.QueueUnload(sceneName);
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            // Only the scene's name is passed on, not its handle. Unity unloads exactly the scene
            // it is given.
            return Engine.QueueUnload(scene.name);
        }
    }
}
