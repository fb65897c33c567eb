/*
 * A singleton that persists across scenes and links them. On each sceneLoaded it records the scene
 * name, finds that scene's UI and gameplay objects, moves the main camera and toggles the Gvr
 * event system, then passes the name to the camera handler. Other scripts reach the cached objects
 * through the p-prefixed properties, and debug panels write tuning values such as multiplierValue
 * and yValue. LoadVR switches to Daydream through a coroutine when XR is off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using ss;
using UnityEngine.XR;
using UnityEngine.UI;

// Class description
// VR Manager singleton, will always get activated with the App.
// Manages Several VR Functionalities, Logs, Score and GameProcessing, IEnumerator (LoadDevice) for loading Daydream during the
// app starting and changes the scene according to other app 

public class VRManager : MonoBehaviour
{
    /// <summary>
    /// Backing field of pVRManagerInstance. Only the first Awake sets it.
    /// </summary>
    private static VRManager mVRManagerInstance;

    public bool isTipsOn;
    public bool isCientDisconnected;
    public bool isMyGameOver;
    /// <summary>
    /// WaitingTimer sets this, together with multiplayerGameOver, when its countdown reaches zero.
    /// It also passes this flag and whoAmIBelongTo in its finish event.
    /// </summary>
    public bool isTimeOut;
    public bool multiplayerGameOver;
    public string whoAmIBelongTo;
    public bool isQuickPlayRestart;
    public int oldMaskQuickplayCamera;
    /// <summary>
    /// Set by the disconnect handler just before it switches to Home.
    /// </summary>
    public bool connectionLost;
    public string[] del;
    public bool isMultiplayer;

    /// <summary>
    /// Name of the last loaded scene. Only OnSceneLoaded writes it, and pCurrentActiveScene exposes
    /// it read-only.
    /// </summary>
    [SerializeField]
    private string mCurrentActiveScene;
    //  Private Variables

    [SerializeField]
    private ss.UIPreMatchInfo mUIpreMatchInfo;
    /// <summary>
    /// These references start with their Inspector values. OnSceneLoaded replaces the ones for the
    /// Loading, Startup and ballphysics scenes, and the rest can be replaced through the property
    /// setters.
    /// </summary>
    [SerializeField]
    private ss.UIQuickPlayModeBatsmanSelection mUISeasonModeBatsmanSelection;
    [SerializeField]
    private ss.Loading mLoadingSceneManager;
    [SerializeField]
    private ss.UiScreenManager mUIScreenManager;
    [SerializeField]
    private CoreCameraScript mCoreCamScript;
    [SerializeField]
    private CoreBattingScript mCoreBattingScript;
    [SerializeField]
    private CoreEngineInterfaceScript mCoreEngineInterfaceScript;
    [SerializeField]
    private ss.UiGame mUIGameScript;
    [SerializeField]
    private UiTopBar mUiTopBar;
    [SerializeField]
    private ss.UIGameQPM mUIGameSMScript;
    [SerializeField]
    private ss.UiHome mUIHome;
    [SerializeField]
    private ss.UiLegendaryTimeline mUiLegendaryTimeline;
    [SerializeField]
    private UILegendaryModeHUD mUILegendaryModeHUD;
    [SerializeField]
    private InterCommunication mInterCommunication;
    [SerializeField]
    private UIQuickPlayModeHud mUISeasonModeHud;
    [SerializeField]
    private ss.UIQuickPlayModeScoreBoard mUIQuickPlayModeScoreBoard;
    [SerializeField]
    private GameManager mGameManager;
    public bool _isGameStarted;
    // Public Declared Variable

    // List
    public List<string> MatchRunsList = new List<string>();
    
    public bool CanInteract = true;
    public GameObject Log;
    /// <summary>
    /// While the legendary HUD is assigned, Update copies this into its log text every frame.
    /// </summary>
    public string logString;
    /// <summary>
    /// Null until the first VRManager's Awake runs, so callers in Start or later get the persistent
    /// instance.
    /// </summary>
    public static VRManager pVRManagerInstance
    {
        get
        {
            return mVRManagerInstance;
        }
    }

    public string pCurrentActiveScene
    {
        get
        {
            return mCurrentActiveScene;
        }
    }

    /// <summary>
    /// YFactorMultiplier changes this in steps of 1 and 0.1.
    /// </summary>
    public float yValue;

    public ss.UIPreMatchInfo pUIpreMatchInfo
    {
        get
        {
            return mUIpreMatchInfo;
        }
    }
    
    public ss.UiHome pUIHome
    {
        get
        {
            return mUIHome;
        }
        set
        {
            mUIHome = value;
        }
    }

    public ss.UIQuickPlayModeBatsmanSelection pUISeasonModeBatsmanSelection
    {
        get
        {
            return mUISeasonModeBatsmanSelection;
        }
        set
        {
            mUISeasonModeBatsmanSelection = value;
        }
    }

    public ss.Loading pLoadingSceneManager
    {
        get
        {
            return mLoadingSceneManager;
        }
    }


    public ss.UiScreenManager pUIScreenManager
    {
        get
        {
            return mUIScreenManager;
        }
    }

    public CoreCameraScript pCoreCamScript
    {
        get
        {
            return mCoreCamScript;
        }
    }

    public CoreBattingScript pCoreBattingScript
    {
        get
        {
            return mCoreBattingScript;
        }
    }

    public CoreEngineInterfaceScript pCoreEngineInterfaceScript
    {
        get
        {
            return mCoreEngineInterfaceScript;
        }
    }

    public ss.UiGame pUIGame
    {
        get
        {
            return mUIGameScript;
        }
    }

    public ss.UIGameQPM pUIGameSM
    {
        get
        {
            return mUIGameSMScript;
        }
    }

    public ss.UiLegendaryTimeline pUiLegendaryTimeline
    {
        get
        {
            return mUiLegendaryTimeline;
        }
        set
        {
            mUiLegendaryTimeline = value;
        }
    }

    public UILegendaryModeHUD pUILegendaryModeHUD
    {
        get
        {
            return mUILegendaryModeHUD;
        }
        set
        {
            mUILegendaryModeHUD = value;
        }
    }

    public UIQuickPlayModeHud pUISeasonModeHud
    {
        get
        {
            return mUISeasonModeHud;
        }
        set
        {
            mUISeasonModeHud = value;
        }
    }

    public ss.UIQuickPlayModeScoreBoard pUIQuickPlayModeScoreBoard
    {
        get
        {
            return mUIQuickPlayModeScoreBoard;
        }
        set
        {
            mUIQuickPlayModeScoreBoard = value;
        }
    }

    public InterCommunication pInterCommunication
    {
        get
        {
            return mInterCommunication;
        }
        set
        {
            mInterCommunication = value;
        }
    }

    public UiTopBar pUiTopBar
    {
        get
        {
            return mUiTopBar;
        }
        set
        {
            mUiTopBar = value;
        }
    }

    public GameManager pGameManager
    {
        get
        {
            return mGameManager;
        }
    }

    /// <summary>
    /// Only the first instance registers and survives scene loads, but the two lines after the if
    /// run for every instance. The Gvr event system is on at startup; Bootstrapper turns it off and
    /// Home turns it back on.
    /// </summary>
    void Awake()
    {
        if (null == mVRManagerInstance)
        {
            mVRManagerInstance = this;
            DontDestroyOnLoad(mVRManagerInstance.gameObject);
        }
        // The 2D convert button stays off until Home loads while XR is off.
        vrConvertText.enabled = false;
        pCameraHandlerInstance.vrMainCamera.GetComponent<VRMainCamera>().gvrEventSystem.enabled = true;
        
    }

    void OnEnable()
    {
        //Delegates, Events subscribed
        SceneManager.sceneLoaded += OnSceneLoaded;
        // Only the sceneLoaded and cut-scene handlers are removed in OnDisable; the disconnect
        // handler stays subscribed.
        UICutScene.OnEventModeCutSceneOverEvent += OnEventCutSceneOver;
        onClientDisconnected += OnClientGetDisConnected;

        // When the controller pointer is active, the gaze reticle is hidden so only one pointer
        // shows.
        if (gvrControllerPointer.activeSelf)
        {
            gvrRecticlePointer.SetActive(false);
        }

    }

    // called when client got disconnected while playing multiplayer
    void OnClientGetDisConnected()
    {
        connectionLost = true;
        // connectionLost is set before the switch, so it is already true when Home loads.
        ss.MainContoller.pInstance.SwitchScene("Home", LoadSceneMode.Single);
    }

    /// <summary>
    /// XRSettings.LoadDeviceByName takes effect at the end of the frame. The coroutine therefore
    /// yields once before it restores the title colour, hides the 2D canvas for Daydream and
    /// enables XR.
    /// </summary>
    IEnumerator LoadDevice(string newDevice)
    {
        XRSettings.LoadDeviceByName(newDevice);
        yield return null;
        if (newDevice == "Daydream")
        {
            titileImage.color = Color.white;
            canvas.gameObject.SetActive(false);
        }
        XRSettings.enabled = true;
    }

    // Called when a scene has been loaded
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Recorded first, so pCurrentActiveScene already names the new scene while the lookups
        // below run.
        mCurrentActiveScene = scene.name;
        switch (mCurrentActiveScene)
        {
            case "Bootstrapper":
                // Detaches the main camera to the scene root. Loading Home parents it back under
                // playerTrns.
                mainCam.SetParent(null);
                pCameraHandlerInstance.vrMainCamera.GetComponent<VRMainCamera>().gvrEventSystem.enabled = false;
                break;
            case "LoadingScene":
                // With the saved permission flag, the loading scene's canvas switches to world
                // space. Without it, the 2D canvas is hidden.
                if (PlayerPrefsPlus.GetBool("KEY_PERMISSION", false))
                {
                    mLoadingSceneManager = FindObjectOfType<ss.Loading>();

                    mLoadingSceneManager._Canvas.renderMode = RenderMode.WorldSpace;
                }
                else
                {
                    canvas.gameObject.SetActive(false);
                }
                if (helmet.gameObject.activeSelf)
                {
                    helmet.gameObject.SetActive(false);
                }
                break;
            case "Startup":
                mUIScreenManager = FindObjectOfType<ss.UiScreenManager>();
                break;
            case "Home":
                // Reparents the camera under the player as its first child and turns the Gvr event
                // system back on, reversing the Bootstrapper step.
                mainCam.SetParent(playerTrns);
                mainCam.SetAsFirstSibling();
                pCameraHandlerInstance.vrMainCamera.GetComponent<VRMainCamera>().gvrEventSystem.enabled = true;
                // Cached by tag for ActivateMiddlePanel and DeActivateMiddlePanel, so those two
                // work only after Home has loaded.
                _middlePanel = GameObject.FindGameObjectWithTag("MiddlePanel");
                // Outside the headset the 2D canvas comes back with its button now enabled; the button loads
                // Daydream (LoadVR), which hides the canvas again.
                if (!XRSettings.enabled)
                {
                    canvas.gameObject.SetActive(true);
                    vrConvertText.enabled = true;
                }
                break;
            case "ballphysics":
                // Every ballphysics load refreshes all these references, replacing any from an
                // earlier load.
                mCoreCamScript = FindObjectOfType<CoreCameraScript>();
                mCoreEngineInterfaceScript = FindObjectOfType<CoreEngineInterfaceScript>();
                mCoreBattingScript = FindObjectOfType<CoreBattingScript>();
                mUIpreMatchInfo = FindObjectOfType<ss.UIPreMatchInfo>();
                mUIGameScript = FindObjectOfType<ss.UiGame>();
                mUIGameSMScript = FindObjectOfType<ss.UIGameQPM>();
                mGameManager = FindObjectOfType<GameManager>();
                // These tagged and named objects must exist in ballphysics, because .transform is
                // read straight from each lookup result.
                ball_transform = GameObject.FindGameObjectWithTag("ball").transform;
                charectorParent = GameObject.Find("pfCharacterVariation").transform;
                redBall = GameObject.FindGameObjectWithTag("BallRed");
                zoneHit = GameObject.FindGameObjectWithTag("ZoneHit").transform;
                break;
        }
        // Runs for every scene, including scenes the switch does not match, after this manager's
        // own lookups.
        pCameraHandlerInstance.OnSceneLoaded(mCurrentActiveScene);
    }

    public void ActivateMiddlePanel()
    {
        mUiTopBar.gameObject.SetActive(true);
        _middlePanel.SetActive(true);
    }

    public void DeActivateMiddlePanel()
    {
        mUiTopBar.gameObject.SetActive(false);
        _middlePanel.SetActive(false);
    }

    /// <summary>
    /// Returns without starting another device load once XR is on. LoadDevice enables XR one frame
    /// after requesting the device.
    /// </summary>
    public void LoadVR()
    {
        Debug.LogError("VRSettings.enabled::::" + UnityEngine.XR.XRSettings.enabled);
        if (UnityEngine.XR.XRSettings.enabled)
        {
            return;
        }
        StartCoroutine(LoadDevice("Daydream"));
    }

    //VR Process

    private void OnEventCutSceneOver()
    {
        // Raised through UICutScene's static event, which OnEnable subscribes and OnDisable
        // removes.
        eventModeCutSceneOver = true;
        pCameraHandlerInstance.CameraSettingUsingGameMode(GameMode.EVENT);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Unity's object test treats a destroyed HUD as false, so the copy stops once the HUD is
        // gone.
        if (pUILegendaryModeHUD)
            pUILegendaryModeHUD._LogText.text = logString;
    }

    void OnDisable()
    {
        Debug.Log("OnDisable");
        SceneManager.sceneLoaded -= OnSceneLoaded;
        UICutScene.OnEventModeCutSceneOverEvent -= OnEventCutSceneOver;
    }

    #region public variables

    public bool isController;
    public bool isHelmet;

    public GameObject _middlePanel;

    //VR COntroller
    public GameObject gvrControllerPointer = null;
    public GameObject gvrRecticlePointer;

    public GameObject vrHelpMessage;
    /// <summary>
    /// PwerValue changes this in steps of 10 and 1.
    /// </summary>
    public float multiplierValue;
    public float multiplierForCB;
    public bool UnlockAll;
    public GameObject redBall;

    /// <summary>
    /// Must be assigned in the Inspector, because Awake, OnSceneLoaded and the cut-scene handler
    /// call it directly.
    /// </summary>
    public CamerasHandler pCameraHandlerInstance;
    public InputControllerHandler pInputHandlerInstance;
    public GameObject canvas;

    public Image titileImage;
    public Button vrConvertText;

    // for VR...here ball transform is the cam position
    public Transform ball_transform;
    /// <summary>
    /// These are public delegate fields, so any script may add handlers or invoke them. OnEnable
    /// adds OnClientGetDisConnected to onClientDisconnected.
    /// </summary>
    public Action ballHitBat;
    public Action nextRun;
    public Action onClientDisconnected;

    public Transform helmet;
    public Transform helmetTelrelia;
    public Transform mainCam;
    public Transform playerTrns;
    public Transform charectorParent;
    public Transform telreliaParentTransform;
    public Transform telreliaTransform;
    public Transform batTransform;
    public Transform zoneHit;

    public GameObject lbManager;
    public bool eventModeCutSceneOver;
    #endregion public variables
}
