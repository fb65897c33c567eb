/*
 * A persistent singleton that moves between scenes by way of a loading scene. SwitchScene records
 * the active scene as the last one and the requested scene as the next, then starts a fade-out.
 * When heading Home, it also detaches the VR player. It then loads LoadingScene, which reads
 * pNextSceneName and pLastSceneName to finish the switch. Each later sceneLoaded event starts a
 * fade-in on the child SceneTransitionHandler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Prime31.MessageKit;

namespace ss
{
    public class MainContoller : MonoBehaviour
    {
        public enum State
        {
            Preload,
            Loading,
            Postloading,
            Count
        }

        public delegate void StateDelegate();

        private static MainContoller mInstance = null;
        private SceneTransitionHandler mHandler;
        private StateDelegate[] mDelegateArray;
        private StateDelegate mUpdateDelagate = null;


        private LoadSceneMode mNextSceneLoadMode;
        private string mNextSceneName;
        private string mLastSceneName;

        public const string LoadingSceneName = "LoadingScene";
        public bool _ShowLoadingTips = false;
        public bool _LoadLefthanded = false;
        public static MainContoller pInstance
        {
            get
            {
                return mInstance;
            }
        }

        private void Awake()
        {
            // The first instance becomes pInstance and survives scene loads. A later instance does
            // not replace it.
            if (null == mInstance) //if doesn't exist..
            {
                mInstance = this; //...make this THE instance...
                DontDestroyOnLoad(gameObject);
            }

        }

        public LoadSceneMode pNextSceneLoadMode
        {
            get
            {
                return mNextSceneLoadMode;
            }
        }

        public string pNextSceneName
        {
            get
            {
                return mNextSceneName;
            }
        }
        
        
        public string pLastSceneName
        {
            get
            {
                return mLastSceneName;
            }
        }
        // Use this for initialization
        void Start()
        {
            mHandler = GetComponentInChildren<SceneTransitionHandler>();
            SceneManager.sceneLoaded += SceneManager_sceneLoaded;
        }

        void OnDestroy()
        {
            SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
        }

        void SceneManager_sceneLoaded(Scene arg0, LoadSceneMode arg1)
        {
            if (null != mHandler)
            {
                mHandler.FadeIn();
            }
        }

        /// <summary>
        /// nextSceneLoadMode is only stored and exposed through pNextSceneLoadMode. LoadingScene
        /// itself is loaded in Single mode, which replaces the scenes that are open.
        /// </summary>
        public void SwitchScene(string aSceneName, LoadSceneMode nextSceneLoadMode = LoadSceneMode.Single)
        {
            mLastSceneName = SceneManager.GetActiveScene().name;
            mNextSceneName = aSceneName;
            if (null != mHandler)
            {
                mHandler.FadeOut();
            }
            mNextSceneLoadMode = nextSceneLoadMode;
            print("<color=red> Switch to loading scene</color>");
            if (aSceneName == "Home")
            {
                VRManager.pVRManagerInstance.pCameraHandlerInstance.vrMainCamera.clearFlags = CameraClearFlags.Skybox;
                // Tracing the two checks: a parented player is first moved under VRManager, so the
                // parent is non-null and the second check detaches it. The player ends at the root
                // either way.
                if(VRManager.pVRManagerInstance.playerTrns.parent != null)
                {
                    VRManager.pVRManagerInstance.playerTrns.SetParent(VRManager.pVRManagerInstance.transform);
                }

                if (VRManager.pVRManagerInstance.playerTrns.parent != null)
                {
                    VRManager.pVRManagerInstance.playerTrns.SetParent(null);
                }
            }
            // The requested scene is not loaded here; the loading scene loads it additively
            // afterwards.
            SceneManager.LoadSceneAsync(LoadingSceneName);
        }
    }

}
