/*
 * Decides what scene follows app launch. It waits for the game-launch CMS files, requests the
 * launch data and adds a ProfileManager. It marks the profile offline when the connection is not
 * verified, and otherwise waits for the profile to initialize. Once I2 localization is ready, it
 * loads Home, or first loads the legendary data and cut scenes and starts the tutorial match.
 * Start, Update and the two coroutines are sequenced through the counter field i.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// This script is to handle all the pre requisites for the home scene
/// </summary>
namespace ss
{
    public class LoadHome : MonoBehaviour
    {
        /// <summary>
        /// Start raises this from 0 to 1, and Update does its launch work only while it is 1, then
        /// raises it to 2, so that work runs once for this component.
        /// </summary>
        private int i = 0;

        [SerializeField]
        private bool mSyncCompleted = false;
        [SerializeField]
        private bool isLoginError = false;
        private bool mLoadLegendaryData = false;
        /// <summary>
        /// Cleared right after the first request, so FetchInitiaLaunchData is called at most once
        /// per instance even while Update keeps polling.
        /// </summary>
        [Tooltip("Disable the flag in one of the homescreen to prevent the game from loading data everytime the home screen is loaded")]
        public bool mLoadInitialData = true;

        [SerializeField]
        private bool loginCheck = false;

        private void Awake()
        {
        }

        void OnEnable()
        {
            isLoginError = false;
            // If the launch checkpoint has already finished downloading, the handler runs at once;
            // otherwise FileManager calls it later.
            if (FileManager.Instance.GetDownloadStatus(CMSUtility.FileDownloadCheckPoint.eGameLaunchCheckPoint) == false)
            {
                FileManager.Instance.RegisterFileEvents(HandleFileDownloadSuccess);
            }
            else
                HandleFileDownloadSuccess(CMSUtility.FileDownloadCheckPoint.eGameLaunchCheckPoint);
        }

        void OnDisable()
        {

        }

        //Cms file download responce  
        void HandleFileDownloadSuccess(CMSUtility.FileDownloadCheckPoint aCheckPoint )
        {
            Debug.Log("CMS file downloaded " + aCheckPoint.ToString());
            // Only the game-launch checkpoint unregisters the handler and sets the flag; any other
            // checkpoint is just logged and the handler stays registered.
            if (aCheckPoint==CMSUtility.FileDownloadCheckPoint.eGameLaunchCheckPoint)
            {
                FileManager.Instance.UnRegisterFileEvents(HandleFileDownloadSuccess);
                mSyncCompleted = true;
            }
            
           
        }

        void Start()
        {
            i++;
        }

        private void CheckForBlockedApps()
        {
            // _MaliciousApps is a comma-separated list of package names; a null or empty list
            // skips the check, and the app quits if any listed package is installed.
            if (!string.IsNullOrEmpty( StaticGameData.Instance.pGlobalDataInstance._MaliciousApps))
            {
                string[] packages = StaticGameData.Instance.pGlobalDataInstance._MaliciousApps.Split(',');
                for (int i=0;i< packages.Length; i++)
                {
                    if (AndroidNativeFunctions.isInstalledApp(packages[i]))
                        Application.Quit();
                }
            }
        }

        void Update()
        {
            // Later frames with i still 1 only poll FetchInitiaLaunchDataSuccess below until it
            // turns true.
            if (i == 1  && mLoadInitialData)
            {
                StaticGameData.Instance.FetchInitiaLaunchData();

                mLoadInitialData = false;
            }
            // Without a verified connection the profile starts offline and Home opens at once;
            // online, Home waits for the profile.
            if (i == 1 && StaticGameData.Instance.FetchInitiaLaunchDataSuccess() && InternetReachabilityVerifier.Instance.status != InternetReachabilityVerifier.Status.NetVerified)
            {
                CheckForBlockedApps();

                // Raising i in the same frame keeps a second ProfileManager from being added on
                // the next Update.
                StaticGameData.Instance.gameObject.AddComponent<ProfileManager>();
                ProfileManager.Instance.IsGameOffline = true;
                i++;
                StartCoroutine(CheckForFtue());

            }
            else if (i == 1 && StaticGameData.Instance.FetchInitiaLaunchDataSuccess() )
            {
                CheckForBlockedApps();

                // Online path: IsGameOffline is left untouched and CheckForFtue waits for the
                // profile to initialize.
                StaticGameData.Instance.gameObject.AddComponent<ProfileManager>();
                i++;
                StartCoroutine(CheckForFtue(true));
            }
        }


        IEnumerator CheckForFtue(bool waitForLogin=false)
        {
            Debug.Log("das test debug check is online " + waitForLogin);

            // Both paths then wait for I2 localization before reading the profile's tutorial
            // state.
            if (waitForLogin)
            {
                yield return new WaitUntil(() => {
                    bool success = true;
                    return ProfileManager.Instance.IsInitizlized() == success;
                });
            }
            yield return new WaitUntil(() => {
                bool success = true;
                return I2Utility.Instance._I2Initialized == success;
            });
            // A profile that has not finished the legendary tutorial plays it first.
            if (!ProfileManager.Instance.IsLegendaryFtueCompleted())
            {
                StartCoroutine(LoadFTUE(waitForLogin));
                yield break;
            }
            // Reached only when the legendary tutorial is already recorded as completed.
            MainContoller.pInstance.SwitchScene("Home");
        }

        public void GiveFTUEReward()
        {
            // Grants XP, reputation points and premium currency from the global data, the last two
            // saved to the server, then records the legendary tutorial as done and passes 0 to
            // StackCountOnEscap.
            ProfileManager.Instance.AddXp(StaticGameData.Instance.pGlobalDataInstance._FtueRewardXP);
            ProfileManager.Instance.AddReputationPoint(StaticGameData.Instance.pGlobalDataInstance._FtueRewardRP, aSaveToServer: true);
            ProfileManager.Instance.AddPremiumCurrency(StaticGameData.Instance.pGlobalDataInstance._FtueRewardPremiumCurrency, aSaveToServer: true);
            ProfileManager.Instance.SaveFtue(ProfileData.FTUEMode.LEGENDARY);// Purposely hard coded , as navigation only depends on the destination scene
            UiScreenManager.pInstance.StackCountOnEscap(0);
        }

        IEnumerator LoadFTUE(bool waitForLogin=false)
        {
            // Legendary data is requested only if it has not already loaded, once the legend's files
            // are downloaded at their checkpoint (as the legend screen does).
            if (!StaticGameData.Instance.FetchLegendaryRelatedDataSuccess())
            {
                // Order matters: start the checkpoint download, wait for its status, then fetch
                // the data and wait until the fetch reports success.
                CMSUtility.DownloadManager.Instance.StartRequireFilesDownload(CMSUtility.FileDownloadCheckPoint.eLegendaryModeCheckPoint);
                yield return new WaitUntil(() => FileManager.Instance.GetDownloadStatus(CMSUtility.FileDownloadCheckPoint.eLegendaryModeCheckPoint));
                StaticGameData.Instance.FetchLegendaryRelatedData();
            
                yield return new WaitUntil(() => StaticGameData.Instance.FetchLegendaryRelatedDataSuccess());
            }
          
            // The cut scenes load as Home loads them; the tutorial comes before Home.
            if (StaticGameData.Instance.pCutSceneDBRef == null)
            {
                // LoadCutSceneDB runs as its own coroutine; the waits below poll until the
                // reference is set.
                StartCoroutine(StaticGameData.Instance.LoadCutSceneDB());
            }
            if (waitForLogin)
            {
                yield return new WaitUntil(() => StaticGameData.Instance.pCutSceneDBRef != null);
            }
            else
            {
                yield return new WaitUntil(() => StaticGameData.Instance.pCutSceneDBRef != null);
            }

            //pick last match
            LegendaryModeSetOfMatchData lastSet  = StaticGameData.Instance.GetLegendarySetOfMatchesInfo(StaticGameData.Instance.GetLegendarySetOfMatchesCount()-1);

            int indexOfLastMatch = -1;
            List<LegendaryModeSetOfMatchData.Item> setContentList = lastSet.GetContentIdArray();
            // Scans the last set's items from the end for the first one whose _Prefix is 'M'; for
            // prefixes [M, C, M, X] it stops at index 2. The loop's i shadows the field i. When no
            // item has prefix 'M', the coroutine ends without switching scenes.
            for (int i = setContentList.Count - 1; i >= 0; i--)
            {
                if(setContentList[i]._Prefix=='M')
                {
                    indexOfLastMatch = i;
                    if (indexOfLastMatch!=-1)
                    {
                        ProfileManager.Instance.SetCurrGameMode(GameMode.LEGEND);
                        ProfileManager.Instance.SetIndex(0, 0);
                        // After SetIndex(0, 0), the match data is read back through the profile's
                        // current set and item indices and then the physics scene loads.
                        ProfileManager.Instance.SetCurrPlayingMatchData(StaticGameData.Instance.GetLegendaryMatchInfo(ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSet, ProfileManager.Instance.pUserData.pIndexOf_CurrentLegendaryModeSetItem));
                        MainContoller.pInstance.SwitchScene("ballphysics");
                        break;
                    }
                }
            }
        }
    }
}
