/*
 * Loads the current match's stadium scene, whose name replaces the inspector value in Awake. When
 * _FromAssetBundle is set, Start also requests the scene from a bundle and observes MessageKit
 * message 1. In every case it runs an async SceneManager load. LoadSceneDone marks CheckStatus
 * done, removes the observer and makes the scene active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

namespace ss
{
    public class LoadScene : MonoBehaviour
    {
        public string _SceneName;
        public LoadSceneMode _LoadMode = LoadSceneMode.Additive;
        public bool _SetActiveScene;
        public bool _FromAssetBundle;

        private AsyncOperation mOperation;

        void Awake()
        {
            // This runs before Start, so the inspector value of _SceneName is always replaced by
            // the match data.
            _SceneName = ProfileManager.Instance.GetCurrPlayingMatchData()._StadiumSceneName;
        }

        void Start()
        {
            if (_FromAssetBundle)
            {
                ResourceManager.pInstance.AsyncLoadSceneFromBundle(_SceneName, _SceneName, true);
                Prime31.MessageKit.MessageKit.addObserver(1, LoadSceneDone);
            }
            

            StartCoroutine(InitLoadScene());
        }

        void LoadSceneDone()
        {
            CheckStatus aCheckStatus = GetComponent<CheckStatus>();
            if(null != aCheckStatus)
            {
                aCheckStatus._Done = true;
            }

            if (_FromAssetBundle)
            {
                Prime31.MessageKit.MessageKit.removeObserver(1, LoadSceneDone);
            }
            // GetSceneByName only finds a scene that is loaded, so this step relies on the load
            // having completed.
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(_SceneName));
        }

        IEnumerator InitLoadScene()
        {                  
            AsyncOperation operation = SceneManager.LoadSceneAsync(_SceneName, _LoadMode);              
            // Polls once per frame until the additive load reports done.
            while (!operation.isDone)
            {                                         
                yield return null;
            }
            LoadSceneDone();
        }
    }
}
