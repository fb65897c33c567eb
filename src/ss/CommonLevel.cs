/*
 * Holds a scene until every task in _WaitPool reports done. It then unloads the loading scene,
 * raises OnBgSoundStartedEvent and activates _ActivateObjectList once. Update polls each
 * CheckStatus._Done every frame, and the first frame in which all are set ends the wait. The first
 * CommonLevel to wake becomes pInstance, and Start makes the physics scene active when
 * _LoadMatchScene is set.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

namespace ss
{
    public class CommonLevel : MonoBehaviour
    {
        public delegate void OnBgSoundStart();

        static CommonLevel mInstance;
        public static CommonLevel pInstance
        {
            get { return mInstance; }
        }

        public string _NextSceneToLoad;
        [Tooltip("List of task to wait for before Load scene is considered done")]
        public CheckStatus[] _WaitPool;
        bool mWaitCompleted = false;
        public bool pWaitOver
        {
            get { return mWaitCompleted; }
        }

        [Tooltip("List of object that will get activated after all the Tasks are finished")]
        public GameObject[] _ActivateObjectList;
        //this flag is here so that _ActivateObjectList is toggled only once (otherwise you would want this collection to be always enabled )
        public bool mObjectActivationDone = false;
        public static event OnBgSoundStart OnBgSoundStartedEvent;

        void Awake()
        {
            // Only the first instance is kept in pInstance; a later one still runs its own wait,
            // but the static reference keeps pointing at the first.
            if (mInstance == null)
            {
                mInstance = this;
            }
            else
            {
                mObjectActivationDone = false;
            }
        }
        public CharacterLoader _CharacterLoader;
        public IGamePlay _GamePlayInstance;
        public bool _LoadMatchScene;
        public MatchInfo _MatchInfo;
        public GameManager _RefGameManager;


        void CopyFromLastInstance(CommonLevel lastInstance)
        {
            _MatchInfo = lastInstance._MatchInfo;
            _CharacterLoader = lastInstance._CharacterLoader;
        }

        // Update is called once per frame
        void Update()
        {
            // With a null or empty pool, mWaitCompleted is never set, so pWaitOver stays false and
            // the objects below are never activated.
            if (_WaitPool != null && _WaitPool.Length > 0 && mWaitCompleted == false)
            {
                bool waitOver = true;
                for (int i = 0; i < _WaitPool.Length; i++)
                {
                    if (_WaitPool[i]._Done == false)
                        waitOver = false;
                }
                // Once this is true the block stops running, so a task that clears its flag later
                // has no effect.
                mWaitCompleted = waitOver;
                if (mWaitCompleted)
                    OnWaitComplete();
            }
            if (mWaitCompleted == true && mObjectActivationDone == false)
            {
                for (int j = 0; j < _ActivateObjectList.Length; j++)
                {
                    _ActivateObjectList[j].SetActive(true);
                }
                mObjectActivationDone = true;
            }
        }
        private void OnWaitComplete()
        {
            // A scene named LoadingScene must be loaded. Listeners get the event as soon as the
            // unload starts, not when it finishes.
            SceneManager.UnloadSceneAsync("LoadingScene");
            if (OnBgSoundStartedEvent != null)
            {
                OnBgSoundStartedEvent();
            }
        }


        // Start is called before the first frame update
        void Start()
        {
            if (_LoadMatchScene)
            {
                // The scene named ballphysics must already be loaded when this Start runs.
                SceneManager.SetActiveScene(SceneManager.GetSceneByName("ballphysics"));
            }
        }
    }
}
