/*
 * Runs the loading scene that sits between scenes switched by MainContoller. On enable, it shows
 * tips if the controller's one-shot flag asks for them, starts a looping spinner, and listens for
 * scene loads. Start loads the next scene at once, or on the first run shows a permission popup.
 * The popup's OK, or a 3-second timeout, starts a chain asking for storage, then audio, then
 * location permission, and the chain ends by loading the next scene. LoadingNext waits for ball
 * physics files before loading "ballphysics". The sceneLoaded handler makes the target scene
 * active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Prime31.MessageKit;
using CMSUtility;
using Common;

namespace ss
{
public class Loading : MonoBehaviour {
    public Image _ImageLoading;
    public GameObject _ImageTitle; 
    public GameObject _LoadingAnimation;
    public GameObject _LoadingTips;
    public Canvas _Canvas;
    public Sprite _StadiumDayModeImg;
    public Sprite _StadiumNightModeImg;
    float speed= 0.5f;
    float angle = 180f;
    private GameObject _GameManager;
    private bool mNextLoadInit;
    /// <summary>
    /// Polled by the WaitUntil in LoadingNext and set only by HandleFileDownloadSuccess.
    /// </summary>
    private bool mFileDownloadSuccess;
    private PermissionPopup refPermissionPopup = null;
    private void OnEnable() { 
        MatchDataBase mInitialMatchData = null;
        if(ProfileManager.Instance != null)
        {
            mInitialMatchData = ProfileManager.Instance.GetCurrPlayingMatchData();
        }
        
        if(MainContoller.pInstance._ShowLoadingTips){
            _LoadingTips.SetActive(true);
        }else{
            _LoadingTips.SetActive(false);
        }
        // Clearing the flag means tips appear only for the one load that asked for them.
        MainContoller.pInstance._ShowLoadingTips = false;
        StartCoroutine(LoadingAnimation());
        // Paired with the removal in OnDisable, so the handler does not outlive this object.
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
        Debug.Log("destoyed loading");
    }
    void SceneManager_sceneLoaded(Scene arg0,LoadSceneMode arg1){
        // The title is shown only when Home is loaded straight after Bootstrapper.
        if(string.CompareOrdinal(MainContoller.pInstance.pNextSceneName, "Home") == 0 && string.CompareOrdinal(MainContoller.pInstance.pLastSceneName, "Bootstrapper") == 0){
            _ImageTitle.SetActive(true);
         }else {
            _ImageTitle.SetActive(false);
        }
        // Only the scene being switched to becomes active. Other scenes loaded meanwhile are
        // ignored here.
        if(string.CompareOrdinal(MainContoller.pInstance.pNextSceneName, arg0.name) == 0)
        {
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(MainContoller.pInstance.pNextSceneName));
        }
    }
    IEnumerator LoadingNext()
    {        
        yield return new WaitForEndOfFrame();        

        if(string.CompareOrdinal(MainContoller.pInstance.pNextSceneName, "ballphysics") == 0)
        {
            // Reset before the request, so the wait below depends on this download's callback.
            mFileDownloadSuccess = false;
            DownloadBallphysicsRelatedFiles();
            yield return new WaitUntil(() => mFileDownloadSuccess == true);
        }
        
        mNextLoadInit = true;
        // Loaded additively, so this loading scene stays up while the next one loads.
        SceneManager.LoadSceneAsync(MainContoller.pInstance.pNextSceneName, LoadSceneMode.Additive);
    }

    void DownloadBallphysicsRelatedFiles()
    {
        // The handler is registered before the download starts. If the checkpoint is already
        // downloaded, success is signalled directly, and the WaitUntil passes on its next check.
        if(!FileManager.Instance.GetDownloadStatus(FileDownloadCheckPoint.eBallPhysicsCheckPoint))
        {
            FileManager.Instance.RegisterFileEvents(HandleFileDownloadSuccess);
            MonoBehaviourSingleton<DownloadManager>.Instance.StartRequireFilesDownload(FileDownloadCheckPoint.eBallPhysicsCheckPoint);
        }
        else
        {
            HandleFileDownloadSuccess(FileDownloadCheckPoint.eBallPhysicsCheckPoint);
        }
    }

    void HandleFileDownloadSuccess(FileDownloadCheckPoint aCheckPoint)
    {
        // Other checkpoints are ignored. Unregistering here makes the handler fire once per
        // download.
        if(aCheckPoint == FileDownloadCheckPoint.eBallPhysicsCheckPoint)
        {
            FileManager.Instance.UnRegisterFileEvents(HandleFileDownloadSuccess);
            mFileDownloadSuccess = true;
        }
    }

   

    // Use this for initialization
    void Start () 
    {
        UiScreenManager.pInstance.ClearStack(false);
        // Gives the canvas the VR main camera when none is assigned in the scene.
        if(UiScreenManager.pInstance != null && _Canvas.worldCamera == null)
        {
            _Canvas.worldCamera = VRManager.pVRManagerInstance.pCameraHandlerInstance.vrMainCamera;
        }        
        // On the first start the permission notice comes first; its OK, or its timeout, starts the permission chain,
        // which then loads the next scene.
        if (PlayerPrefsPlus.GetBool("KEY_PERMISSION", false))
        {
            StartCoroutine(LoadingNext());
        }
        else
        {
            refPermissionPopup = UiScreenManager.pInstance.ShowPopup("PfPermissionPopup", ResultPermissionPopup) as PermissionPopup;
            // Started by name so that ResultPermissionPopup can stop it with StopCoroutine using
            // the same string. That overload stops only coroutines started by name.
            StartCoroutine("WaitAndHidePopup");
        }
    }
    
    IEnumerator WaitAndHidePopup()
    {
        yield return new WaitForSeconds(3f);
        // Saving the key skips the popup on later runs. This timeout path repeats what result 1
        // does.
        PlayerPrefsPlus.SetBool("KEY_PERMISSION",true);
        refPermissionPopup._BgPanel.SetActive(false);
        refPermissionPopup.Hide();
        StartCoroutine(OnPermissions());
    }
    // Update is called once per frame
    void Update () {
    }

    IEnumerator LoadingAnimation()
    {              
        // Turns to 180 degrees and then 360, each over speed seconds (0.5 s, so one full turn per
        // second). It then starts a fresh copy of itself, and this loop runs until the object is
        // disabled.
        LeanTween.rotateZ(_LoadingAnimation,angle,speed);
        yield return new WaitForSeconds(speed);
        LeanTween.rotateZ(_LoadingAnimation,angle*2,speed);
        yield return new WaitForSeconds(speed);
        StartCoroutine(LoadingAnimation());
    }

    void ResultPermissionPopup(int aResult)
    {
        // Only result 1 continues at once (the timeout is then stopped). Any other result leaves the popup up until the
        // timeout in WaitAndHidePopup.
        if(aResult == 1)
        {
            StopCoroutine("WaitAndHidePopup");
            PlayerPrefsPlus.SetBool("KEY_PERMISSION",true);
            refPermissionPopup._BgPanel.SetActive(false);
            refPermissionPopup.Hide();
            StartCoroutine(OnPermissions());
        }
    }

    IEnumerator OnPermissions()
    {              
        // Half a second passes after the popup hides before the first system permission request.
        yield return new WaitForSeconds(0.5f);
        RequestPermissionStorage(); 
    }

    void RequestPermissionStorage() 
    {
        // Granted, newly granted and denied all move on to the audio step, so a denial never stops
        // the chain.
        if (UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
        {
            Debug.Log("WRITE_EXTERNAL_STORAGE is already permitted!!");
            StartCoroutine(RequestPermissionAudio());
            return;
        }

        UniAndroidPermission.RequestPremission(AndroidPermission.WRITE_EXTERNAL_STORAGE,
            () => {
                    Debug.Log("WRITE_EXTERNAL_STORAGE is permitted NOW!!");
                    StartCoroutine(RequestPermissionAudio());
                    return;
                },
            () => {
                StartCoroutine(RequestPermissionAudio());
                Debug.Log("WRITE_EXTERNAL_STORAGE id NOT permitted...");
                    return;
                }
        );
    }

    IEnumerator RequestPermissionAudio() 
    {
        // Waits until the end of the frame before the next request.
        yield return new WaitForEndOfFrame();
        CallAudioPermission();
    }

    void CallAudioPermission()
    { 
        // Same pattern as the storage step: every outcome continues to the location step.
        if (UniAndroidPermission.IsPermitted(AndroidPermission.RECORD_AUDIO))
        {
            Debug.Log("ACCESS_FINE_LOCATION is already permitted!!");
            StartCoroutine(RequestPermissionLocation());
            return;
        }
        
        UniAndroidPermission.RequestPremission(AndroidPermission.RECORD_AUDIO,
            () => {
                    Debug.Log("ACCESS_FINE_LOCATION is permitted NOW!!");
                    StartCoroutine(RequestPermissionLocation());
                    return;
                },
            () => {
                Debug.Log("ACCESS_FINE_LOCATION id NOT permitted...");
                StartCoroutine(RequestPermissionLocation());
                    return;
                }
        );

    }

    IEnumerator RequestPermissionLocation() 
    {
        yield return new WaitForEndOfFrame();
        CallLocationPermission();
    }

    /// <summary>
    /// Last step of the chain: every outcome starts LoadingNext.
    /// </summary>
    void CallLocationPermission()
    {
        if (UniAndroidPermission.IsPermitted(AndroidPermission.ACCESS_FINE_LOCATION))
        {
            Debug.Log("ACCESS_FINE_LOCATION is already permitted!!");
            StartCoroutine(LoadingNext());
            return;
        }
        
        UniAndroidPermission.RequestPremission(AndroidPermission.ACCESS_FINE_LOCATION,
            () => {
                    Debug.Log("ACCESS_FINE_LOCATION is permitted NOW!!");

                    StartCoroutine(LoadingNext());
                    return;
                },
            () => {
                Debug.Log("ACCESS_FINE_LOCATION id NOT permitted...");
                StartCoroutine(LoadingNext());
                    return;
                }
        );

    }

   

}
}
